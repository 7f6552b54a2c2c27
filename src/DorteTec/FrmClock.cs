/*
 * Shows the current time in a list of up to 30 time zones, with the next 23 hours of each coloured
 * by time of day, and lets the user add, remove, reorder and retitle entries. The parallel arrays
 * timezones and timezonesTitle, with tzonecount, hold the list, and every change to them is
 * followed by DoRefresh. DoRefresh redraws the whole chart into one bitmap that pictureBox1 shows
 * stretched. Clicks on that bitmap are mapped back to bitmap pixels to find a row and one of its
 * four drawn buttons. The list is read from ini settings in the constructor and written back when
 * the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorteTec
{
    public class FrmClock : Form
        {
            /// <summary>
            /// Fills the combo with every system zone as display name, padding, a backtick and the
            /// Id. Backticks are stripped from the name so the only backtick left is the separator
            /// that button1_Click splits on.
            /// </summary>
            public FrmClock()
            {
                InitializeComponent();
                ThemeUtil.ThemeUi(this);
                var systemTimeZones = TimeZoneInfo.GetSystemTimeZones();
                foreach (TimeZoneInfo timeZoneInfo in systemTimeZones)
                {
                    comboBox1.Items.Add(timeZoneInfo.DisplayName.Replace("`", "").PadRight(180) + "`" + timeZoneInfo.Id);
                }
                // The stored value is the index of the last entry, not a count, and is passed to
                // rangelimitI with -1 and 30 as bounds. -1 means nothing was saved, so the local
                // zone becomes the single entry and tzonecount goes to 0.
                tzonecount = AppCore.rangelimitI(AppCore.GetIniVal("ClockTimeZoneCount", "-1"), -1.0, 30.0, 1.0);
                if (tzonecount == -1)
                {
                    timezones[0] = TimeZoneInfo.Local.Id;
                    timezonesTitle[0] = "";
                    tzonecount++;
                }
                else
                {
                    for (int j = 0; j <= tzonecount; j++)
                    {
                        timezonesTitle[j] = AppCore.GetIniVal("ClockTimeZoneTitle" + j, "");
                        timezones[j] = AppCore.GetIniVal("ClockTimeZone" + j, "");
                    }
                }
                // This first refresh sets pictureBox1.Image, which the Resize and MouseDown
                // handlers read.
                DoRefresh();
                comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            }

            private void FrmClock_Load(object sender, EventArgs e)
            {
            }

            private void DoRefresh()
            {
                // Recording the hour and minute drawn lets timer1_Tick redraw only when the clock
                // moves on to a new minute.
                lasthr = DateTime.Now.Hour;
                lastmin = DateTime.Now.Minute;
                // Keeps at least one 64 px row, so the bitmap is never zero pixels high when the
                // list is empty (tzonecount -1).
                int height = tzonecount + 1;
                if (height < 1)
                {
                    height = 1;
                }
                // The width fits the hour strip: the cells at hourx = 48 + 50j run from 98 for j =
                // 1 to 1198 for j = 23, and the last one, 48 px wide, ends at 1246.
                Bitmap bitmap = new Bitmap(1246, height * 64);
                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.Clear(Color.Black);
                DateTime datetoday = DateTime.Now.Date;
                for (int i = 0; i <= tzonecount; i++)
                {
                    bool found = false;
                    var systemTimeZones = TimeZoneInfo.GetSystemTimeZones();
                    foreach (TimeZoneInfo timeZoneInfo in systemTimeZones)
                    {
                        if (timeZoneInfo.Id == timezones[i])
                        {
                            found = true;
                            int rowy = i * 64;
                            string title = timezonesTitle[i];
                            // An empty title falls back to the zone's display name, so clearing a
                            // title in the edit box brings the default back.
                            if (title == "")
                            {
                                title = timeZoneInfo.DisplayName;
                            }
                            DateTime date = TimeZoneInfo.ConvertTime(DateTime.Now, timeZoneInfo).Date;
                            DateTime time = TimeZoneInfo.ConvertTime(DateTime.Now, timeZoneInfo);
                            string id = time.ToShortTimeString();
                            // The cell from x 0 to 96 holds the zone's current short time, in
                            // front of the 23 following hour cells.
                            graphics.FillRectangle(new SolidBrush(colortime(time.Hour, time.DayOfWeek)), new Rectangle(0, rowy + 28, 97, 36));
                            Cfunc.QuickBlit(id, 24, rowy + 32, 24, Color.White, Color.DarkCyan, bitmap);
                            for (int j = 1; j < 24; j++)
                            {
                                int hourx = 16 + j * 50 + 32;
                                DateTime time2 = TimeZoneInfo.ConvertTime(DateTime.Now, timeZoneInfo).AddHours(j);
                                graphics.FillRectangle(new SolidBrush(colortime(time2.Hour, time2.DayOfWeek)), new Rectangle(hourx, rowy + 28, 48, 36));
                                string hourtext = time2.Hour.ToString();
                                int hourshift = 0;
                                // Two-digit hours are moved 6 px left so they sit centred in the
                                // cell like single digits.
                                if (hourtext.Length >= 2)
                                {
                                    hourshift = -6;
                                }
                                Cfunc.QuickBlit(hourtext, hourx + 16 + hourshift, rowy + 32, 24, Color.White, Color.DarkCyan, bitmap);
                            }
                            string d = TimeZoneInfo.ConvertTime(DateTime.Now, timeZoneInfo).Date.ToLongDateString();
                            Color foreColor = Color.White;
                            // Compares the zone's calendar date with the local date. For example,
                            // at local 23:30 on Monday, a zone two hours ahead is already on
                            // Tuesday, so its row gets the ahead note and a yellow title.
                            if (date.Subtract(datetoday.Date).TotalDays < 0.0)
                            {
                                Cfunc.QuickBlit("1 Day Behind: " + d, 640, rowy + 2, 24, Color.Yellow, Color.Gray, bitmap);
                                foreColor = Color.Yellow;
                            }
                            if (date.Subtract(datetoday.Date).TotalDays > 0.0)
                            {
                                Cfunc.QuickBlit("1 Day Ahead: " + d, 640, rowy + 2, 24, Color.Yellow, Color.Gray, bitmap);
                                foreColor = Color.Yellow;
                            }
                            Cfunc.QuickBlit(title, 2, rowy + 2, 24, foreColor, Color.Gray, bitmap);
                            // The buttons at buttonsx, +30, +60 and +90 are matched by the same
                            // offsets in pictureBox1_MouseDown. The last one ends at 1244, inside
                            // the bitmap.
                            DrawButton("✕", buttonsx, rowy + 1, graphics, bitmap, Color.FromArgb(byte.MaxValue, 120, 120, 120));
                            DrawButton("↑", buttonsx + 30, rowy + 1, graphics, bitmap, Color.FromArgb(byte.MaxValue, 120, 120, 120));
                            DrawButton("↓", buttonsx + 60, rowy + 1, graphics, bitmap, Color.FromArgb(byte.MaxValue, 120, 120, 120));
                            DrawButton("E", buttonsx + 90, rowy + 1, graphics, bitmap, Color.FromArgb(byte.MaxValue, 120, 120, 120));
                        }
                    }
                    // An Id no longer among the system zones is replaced by the local zone. The
                    // row stays blank on this pass and is drawn on the next redraw.
                    if (!found)
                    {
                        timezones[i] = TimeZoneInfo.Local.Id;
                        timezonesTitle[i] = "";
                    }
                }
                graphics.Dispose();
                // The previous image is disposed only after the new one is assigned, so the box
                // never shows a disposed bitmap.
                Image old = pictureBox1.Image;
                pictureBox1.Image = bitmap;
                if (old != null) old.Dispose();
                // Lets the picture height follow the new number of rows.
                FrmClock_Resize(null, null);
            }

            /// <summary>
            /// Reads six hex digits from the ini key var, or def when it is unset, as RR GG BB
            /// pairs; "A08000" gives 160, 128, 0. A pair that is not hex makes Convert.ToInt32
            /// throw FormatException.
            /// </summary>
            private Color ColorFromString(string var, string def)
            {
                string iniVal = AppCore.GetIniVal(var, def);
                int red = AppCore.rangelimitI(Convert.ToInt32(VisualBasicCompat.SafeSub(iniVal, 0, 2), 16).ToString(), 0.0, 255.0, 1.0);
                int green = AppCore.rangelimitI(Convert.ToInt32(VisualBasicCompat.SafeSub(iniVal, 2, 2), 16).ToString(), 0.0, 255.0, 1.0);
                int blue = AppCore.rangelimitI(Convert.ToInt32(VisualBasicCompat.SafeSub(iniVal, 4, 2), 16).ToString(), 0.0, 255.0, 1.0);
                return Color.FromArgb(byte.MaxValue, red, green, blue);
            }

            /// <summary>
            /// Outlines a 24 px square and draws the glyph at size 16, inset 2 px, in the same
            /// colour.
            /// </summary>
            private void DrawButton(string cha, int x, int y, Graphics g, Bitmap b, Color c)
            {
                g.DrawRectangle(new Pen(c, 1f), new Rectangle(x, y, 24, 24));
                Cfunc.QuickBlit(cha, x + 2, y + 2, 16, c, Color.Gray, b);
            }

            /// <summary>
            /// Hours 0 to 8 get one colour on every day; after that, weekends and weekdays use
            /// separate daytime bands. For example, a Tuesday at 14 gives A08000, a Sunday at 14
            /// gives 608000, and any day at 20 gives 000080.
            /// </summary>
            private Color colortime(int hr, DayOfWeek dayofweek)
            {
                if (hr >= 0 && hr < 9)
                {
                    return ColorFromString("ClockMorningCol", "004080");
                }
                else if (dayofweek == DayOfWeek.Saturday || dayofweek == DayOfWeek.Sunday)
                {
                    if (hr >= 9 && hr < 13)
                    {
                        return ColorFromString("ClockMorningCol", "208000");
                    }
                    else if (hr >= 13 && hr < 17)
                    {
                        return ColorFromString("ClockMorningCol", "608000");
                    }
                    else
                    {
                        return ColorFromString("ClockMorningCol", "000080");
                    }
                }
                else if (hr >= 9 && hr < 13)
                {
                    return ColorFromString("ClockMorningCol", "808000");
                }
                else if (hr >= 13 && hr <= 17)
                {
                    return ColorFromString("ClockMorningCol", "A08000");
                }
                else
                {
                    return ColorFromString("ClockMorningCol", "000080");
                }
            }

            private void button1_Click(object sender, EventArgs e)
            {
                if (comboBox1.Text != "")
                {
                    // tzonecount is the last index, so 29 already means 30 entries, which fills
                    // the arrays.
                    if (tzonecount >= 29)
                    {
                        VisualBasicCompat.MsgBox("Cannot have more than 30 time zones");
                    }
                    else
                    {
                        string item = StringSplitter.GetItem(comboBox1.Text, "`", 1);
                        // Only an entry with the same Id and an empty title counts as a duplicate,
                        // so a zone can be added again next to a retitled copy.
                        for (int i = 0; i <= tzonecount; i++)
                        {
                            if (item == timezones[i] && timezonesTitle[i] == "")
                            {
                                VisualBasicCompat.MsgBox("This Timezone is already in the list");

                                return;
                            }
                        }
                        tzonecount++;
                        timezones[tzonecount] = item;
                        timezonesTitle[tzonecount] = "";
                        DoRefresh();
                    }
                }
            }

            private void pictureBox1_Click(object sender, EventArgs e)
            {
            }

            private void FrmClock_Resize(object sender, EventArgs e)
            {
                if (pictureBox1.Image != null)
                {
                    // Keeps the bitmap's aspect ratio. For example, a width of 813 and a 1246x128
                    // image give 813*128/1246 = 83 px; taller charts scroll inside panel1.
                    pictureBox1.Height = pictureBox1.Width * pictureBox1.Image.Height / pictureBox1.Image.Width;
                }
            }

            /// <summary>
            /// Tests an inclusive 25 by 25 px box whose top left corner is at xpos, ypos.
            /// </summary>
            private bool inrange(int xpos, int ypos, int xclick, int yclick)
            {
                return xclick >= xpos && xclick <= xpos + 24 && yclick >= ypos && yclick <= ypos + 24;
            }

            private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
            {
                // The image is stretched, so the click is mapped back to bitmap pixels. It is then
                // split into a row and a y offset inside that row.
                int x = e.X * pictureBox1.Image.Width / pictureBox1.Width;
                int y = e.Y * pictureBox1.Image.Height / pictureBox1.Height;
                int row = y / 64;
                y %= 64;
                // The buttons are tested with y from 0 to 24 inside the row. For example, a click
                // at e.X 800 in an 813 px box maps to x 1226, which falls on the edit button's
                // span of 1220 to 1244.
                if (inrange(buttonsx, 0, x, y) && row <= tzonecount)
                {
                    // Removes the row by shifting every later entry down one slot. The blank row
                    // of an empty list has nothing to remove.
                    for (int i = row; i < tzonecount; i++)
                    {
                        timezones[i] = timezones[i + 1];
                        timezonesTitle[i] = timezonesTitle[i + 1];
                    }
                    tzonecount--;
                    DoRefresh();
                }
                // Swaps the row with the one above it; clicks on row 0 are ignored.
                if (inrange(buttonsx + 30, 0, x, y) && row > 0)
                {
                    string swap = timezones[row];
                    timezones[row] = timezones[row - 1];
                    timezones[row - 1] = swap;
                    swap = timezonesTitle[row];
                    timezonesTitle[row] = timezonesTitle[row - 1];
                    timezonesTitle[row - 1] = swap;
                    DoRefresh();
                }
                // Swaps the row with the one below it; clicks on the last row are ignored.
                if (inrange(buttonsx + 60, 0, x, y) && row < tzonecount)
                {
                    string swap = timezones[row];
                    timezones[row] = timezones[row + 1];
                    timezones[row + 1] = swap;
                    swap = timezonesTitle[row];
                    timezonesTitle[row] = timezonesTitle[row + 1];
                    timezonesTitle[row + 1] = swap;
                    DoRefresh();
                }
                // The input box's answer becomes the title, and an empty answer makes DoRefresh
                // show the display name again.
                if (inrange(buttonsx + 90, 0, x, y))
                {
                    timezonesTitle[row] = VisualBasicCompat.InputBox(AppCore.version, "Enter a new title for the timezone", "");
                    DoRefresh();
                }
            }

            /// <summary>
            /// Saves the last index and each entry's Id and title under numbered keys. Keys above
            /// the saved index, left from an earlier and longer list, stay in place, but the
            /// constructor reads only up to the index.
            /// </summary>
            private void FrmClock_FormClosing(object sender, FormClosingEventArgs e)
            {
                AppCore.SetIniVal("ClockTimeZoneCount", tzonecount.ToString());
                for (int i = 0; i <= tzonecount; i++)
                {
                    AppCore.SetIniVal("ClockTimeZone" + i, timezones[i]);
                    AppCore.SetIniVal("ClockTimeZoneTitle" + i, timezonesTitle[i]);
                }
            }

            /// <summary>
            /// The timer fires every 1000 ms, and the chart is rebuilt only when the hour or minute
            /// differs from the last draw.
            /// </summary>
            private void timer1_Tick(object sender, EventArgs e)
            {
                if (DateTime.Now.Hour != lasthr || DateTime.Now.Minute != lastmin)
                {
                    DoRefresh();
                }
            }

            private void btnHelp_Click(object sender, EventArgs e)
            {
                ThemeUtil.OpenHelpPage("TimeChart");
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }

            /// <summary>
            /// The picture box is stretched and anchored left and right inside an auto-scroll panel
            /// below the combo, so its width follows the form and the Resize handler sets its
            /// height.
            /// </summary>
            private void InitializeComponent()
            {
                components = new System.ComponentModel.Container();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmClock));
                comboBox1 = new ComboBox();
                button1 = new Button();
                pictureBox1 = new PictureBox();
                panel1 = new Panel();
                timer1 = new Timer(components);
                btnHelp = new Button();
                ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
                panel1.SuspendLayout();
                SuspendLayout();
                comboBox1.FormattingEnabled = true;
                comboBox1.Location = new Point(0, 0);
                comboBox1.Name = "comboBox1";
                comboBox1.Size = new Size(456, 21);
                comboBox1.TabIndex = 1;
                button1.Location = new Point(462, 0);
                button1.Name = "button1";
                button1.Size = new Size(56, 24);
                button1.TabIndex = 2;
                button1.Text = "Add";
                button1.UseVisualStyleBackColor = true;
                button1.Click += button1_Click;
                pictureBox1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                pictureBox1.Location = new Point(0, 0);
                pictureBox1.Name = "pictureBox1";
                pictureBox1.Size = new Size(813, 144);
                pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
                pictureBox1.TabIndex = 3;
                pictureBox1.TabStop = false;
                pictureBox1.Click += pictureBox1_Click;
                pictureBox1.MouseDown += pictureBox1_MouseDown;
                panel1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                panel1.AutoScroll = true;
                panel1.Controls.Add(pictureBox1);
                panel1.Location = new Point(0, 24);
                panel1.Name = "panel1";
                panel1.Size = new Size(814, 147);
                panel1.TabIndex = 4;
                timer1.Enabled = true;
                timer1.Interval = 1000;
                timer1.Tick += timer1_Tick;
                btnHelp.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
                btnHelp.FlatAppearance.BorderColor = SystemColors.Control;
                btnHelp.FlatAppearance.BorderSize = 0;
                btnHelp.FlatStyle = FlatStyle.Flat;
                btnHelp.Location = new Point(743, 0);
                btnHelp.Name = "btnHelp";
                btnHelp.Size = new Size(70, 28);
                btnHelp.TabIndex = 5;
                btnHelp.Text = "help";
                btnHelp.TextAlign = ContentAlignment.TopRight;
                btnHelp.UseVisualStyleBackColor = true;
                btnHelp.Click += btnHelp_Click;
                AutoScaleDimensions = new SizeF(6f, 13f);
                AutoScaleMode = AutoScaleMode.Font;
                ClientSize = new Size(813, 174);
                Controls.Add(panel1);
                Controls.Add(button1);
                Controls.Add(comboBox1);
                Controls.Add(btnHelp);
                Icon = (Icon)resources.GetObject("$this.Icon");
                Name = "FrmClock";
                Text = "Intenational Time Chart";
                Load += FrmClock_Load;
                FormClosing += FrmClock_FormClosing;
                Resize += FrmClock_Resize;
                ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
                panel1.ResumeLayout(false);
                ResumeLayout(false);
            }

            private Button btnHelp;
            private Button button1;
            private ComboBox comboBox1;
            private PictureBox pictureBox1;
            private Panel panel1;

            private Timer timer1;
            private System.ComponentModel.IContainer components = null;
            /// <summary>
            /// These two arrays run in parallel and are used at indices 0 to tzonecount; slot i of
            /// each belongs to the same row.
            /// </summary>
            private string[] timezones = new string[30];
            private string[] timezonesTitle = new string[30];
            /// <summary>
            /// Index of the last entry; -1 means the list is empty.
            /// </summary>
            private int tzonecount = -1;
            /// <summary>
            /// X position, in bitmap pixels, of the first of the four buttons on each row.
            /// </summary>
            private int buttonsx = 1130;
            /// <summary>
            /// 999 never equals a real hour or minute.
            /// </summary>
            private int lasthr = 999;
            private int lastmin = 999;
        }
}
