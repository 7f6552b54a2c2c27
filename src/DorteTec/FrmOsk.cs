/*
 * Shows an on-screen keyboard: it lists the .osk layout files in the resource folder, reads the
 * chosen one into two grids (key text and per-key settings), and paints the visible part of that
 * grid into a bitmap shown in the picture box. redopanel is the one full repaint path: it works
 * out how many cells fit, decides whether scroll-arrow strips are needed, maps each screen cell to
 * a logical cell through topx/topy and the locked rows and columns, and merges runs of equal
 * labels into wider buttons. pictureBox1_MouseUp applies the same mapping to a click and then
 * edits the header text, scrolls, jumps to a row, or sends the key out. Until a layout is loaded,
 * GetData returns empty strings and every cell is drawn as an empty gray slot.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace DorteTec
{
    public partial class FrmOsk : Form
    {
        /// <summary>
        /// OskKeyPressed receives a key whose text parses as a Keys name. OskKeyPressedString
        /// receives the raw text otherwise. With neither subscribed, the text is appended to
        /// mytext.
        /// </summary>
        public delegate void OskKeyPressedStringEvent(string lin);
        public event KeyEventHandler OskKeyPressed = null;
        public event OskKeyPressedStringEvent OskKeyPressedString = null;

        public FrmOsk()
        {
            InitializeComponent();

            // This runs before any layout is loaded, so ButArray is null and only empty cells are
            // painted.
            redopanel();

            foreach (string sf in Directory.GetFiles(FilePaths.PathFix(AppCore.respath + FilePaths.slash + "osk"), "*.osk"))
            {
                // Removes the extension, the folder prefix and a leading "./" to leave the bare
                // layout name; LoadKeyboard rebuilds the path from that name.
                string shortfn = sf.Replace(".osk", "").Replace(AppCore.respath + FilePaths.slash + "osk" + FilePaths.slash, "").Replace("./", "");
                cboOsk.Items.Add(shortfn);
            }
            // If an item named Default exists, setting Text on this drop-down list selects it,
            // which raises SelectedIndexChanged and loads that layout.
            cboOsk.Text = "Default";
            // The leading number of each render entry ("0 - Auto") is parsed as the FontRender
            // mode passed to QuickBlit.
            cboRender.Text = cboRender.Items[0].ToString();
            // Selecting "32" raises cboButtonSize_SelectedIndexChanged, which sets the cell size
            // and font size.
            cboButtonSize.Text = "32";
            ThemeUtil.ThemeUi(this);
        }

        /// <summary>
        /// Indexed [column, row] in logical cells. A key that repeats over several cells is stored
        /// once per cell, and the settings string sits at the same index.
        /// </summary>
        string[,] ButArray;
        string[,] ButArraySettings;
        int maxx = 0, maxy = 0;
        int topx = 0, topy = 0;
        /// <summary>
        /// Counts of leading columns and rows that stay fixed while the rest scrolls by topx/topy.
        /// </summary>
        int lockedx = 2, lockedy = 1;
        /// <summary>
        /// When true, a cell scrolls only if it is past both the locked columns and the locked
        /// rows, so locked-row cells stay put horizontally and locked-column cells stay put
        /// vertically.
        /// </summary>
        bool doublelock = false;
        int xoffset = 0;
        int iconspace = 2;
        int xscale = 32, yscale = 32;
        int fontsize = 16;
        /// <summary>
        /// Height of the header band holding the typed text and its icons. It is 0 when the header
        /// is hidden.
        /// </summary>
        int yoffset = 32;
        /// <summary>
        /// Largest 1-based item index and largest 0-based row that hold a non-empty key. redopanel
        /// uses them to decide whether scroll strips are needed.
        /// </summary>
        int TotalButtonsX = 0;
        int TotalButtonsY = 0;
        bool hasLR = true, hasUD = true;
        string OskIniHeader = "OskConfig_";
        public string mytext = "";

        void LoadKeyboard(string filen)
        {
            topx = 0;
            topy = 0;

            // Reset before reading so the reads don't pick up values left by a previously loaded
            // layout. The sizes go back to their defaults, since an empty size would read as 0.
            AppCore.SetIniVal(OskIniHeader + "SizeX", "64", true);
            AppCore.SetIniVal(OskIniHeader + "SizeY", "128", true);
            AppCore.SetIniVal(OskIniHeader + "LockedX", "", true);
            AppCore.SetIniVal(OskIniHeader + "LockedY", "", true);
            AppCore.SetIniVal(OskIniHeader + "DoubleLock", "", true);

            string path = AppCore.respath + FilePaths.slash + "osk" + FilePaths.slash + filen + ".osk";

            // A missing file returns here before the arrays are cleared, so the previously loaded
            // grid stays in use.
            if (!FilePaths.exists(path)) return;

            ButArray = null;
            ButArraySettings = null;
            int row = 0;
            TotalButtonsX = 0;
            TotalButtonsY = 0;

            StreamReader fil = new StreamReader(FilePaths.PathFix(path));

            while (fil.Peek() >= 0)
            {
                string lin = fil.ReadLine();
                string splitter = AppCore.GetSplitter(lin);
                string id = StringSplitter.GetItem(lin, splitter, 1);

                if (id.Equals("OSK-V1"))
                {
                    // The arrays are sized when the first OSK-V1 row arrives, so only the
                    // SizeX/SizeY values in effect at that point count. The locals maxx/maxy
                    // shadow the fields, which stay unchanged.
                    if (ButArray == null)
                    {
                        int maxx = VisualBasicCompat.CInt(AppCore.GetIniVal(OskIniHeader + "SizeX", "64"));
                        int maxy = VisualBasicCompat.CInt(AppCore.GetIniVal(OskIniHeader + "SizeY", "128"));
                        ButArraySettings = new string[maxx, maxy];
                        ButArray = new string[maxx, maxy];
                    }

                    string keys = AppCore.GetVar(lin, "Keys");
                    string settings = AppCore.GetVar(lin, "settings");
                    // A row with no Keys list takes its item count from settings instead, giving a
                    // row of empty-labelled cells.
                    int lastx = StringSplitter.CountItems(keys);
                    if (lastx == 0)
                        lastx = StringSplitter.CountItems(settings);

                    int arrpos = 0;

                    for (int i = 1; i <= lastx; i++)
                    {
                        string key = StringSplitter.GetItem(keys, i);
                        string bset = StringSplitter.GetItem(settings, i);

                        if (key.Length > 0)
                        {
                            if (i > TotalButtonsX) TotalButtonsX = i;
                            if (row > TotalButtonsY) TotalButtonsY = row;
                        }

                        // Settings item 0 (split on "-") is a repeat count. With "3", this loop
                        // writes two copies and the lines after it write the third, so the key
                        // fills three adjacent cells, which redopanel later merges into one wide
                        // button. A count of 1 or less writes a single cell.
                        for (int rept = VisualBasicCompat.CInt(StringSplitter.GetItem(bset, "-", 0)); rept > 1; rept--)
                        {
                            ButArray[arrpos, row] = key;
                            ButArraySettings[arrpos, row] = bset;
                            arrpos++;
                        }
                        ButArray[arrpos, row] = key;
                        ButArraySettings[arrpos, row] = bset;
                        arrpos++;

                    }

                    row++;
                }
                else
                {
                    AppCore.ReadWordLine(lin, -1, true, ref fil);
                }


            }
            fil.Close();

            // These are read after the whole file, so the values in effect at its end apply.
            // DoubleLock is on only when it reads as 1.
            lockedx = VisualBasicCompat.CInt(AppCore.GetIniVal(OskIniHeader + "LockedX", "0"));
            lockedy = VisualBasicCompat.CInt(AppCore.GetIniVal(OskIniHeader + "LockedY", "0"));
            doublelock = VisualBasicCompat.CInt(AppCore.GetIniVal(OskIniHeader + "DoubleLock", "0")) == 1;

        }

        /// <summary>
        /// m selects what is returned. With 1, settings item 1 is used as the display label when it
        /// is non-empty, else the key text. With 2, the key text itself is returned. With 3,
        /// settings item 2 is returned, which is a jump target row. Out-of-range cells and a null
        /// grid give "".
        /// </summary>
        string GetData(int x, int y, int m)
        {
            if (ButArray == null) return "";

            if (x > ButArray.GetUpperBound(0)) return "";
            if (y > ButArray.GetUpperBound(1)) return "";

            string bn = ButArray[x, y];

            if (m == 1)
            {
                if (StringSplitter.GetItem(ButArraySettings[x, y], "-", 1) != "") bn = StringSplitter.GetItem(ButArraySettings[x, y], "-", 1);
            }
            if (m == 3)
                bn = StringSplitter.GetItem(ButArraySettings[x, y], "-", 2);

            if (bn == null) return "";

            return bn;

        }

        void RecalcButtons()
        {
            // Cells that fit, minus two per axis for the arrow strips. For example, 590x338 with
            // yoffset 32 and size 32 gives 18 and 9 cells, then 16 and 7 with both strips.
            maxx = (pictureBox1.Width - xoffset) / xscale;
            maxy = (pictureBox1.Height - yoffset) / yscale;

            maxx = maxx - 2 * B2I(hasLR);
            maxy = maxy - 2 * B2I(hasUD);
        }

        void redopanel()
        {

            Bitmap b = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            int FontRender = VisualBasicCompat.CInt(StringSplitter.GetItem(cboRender.Text, " ", 0));
            Graphics g1 = Graphics.FromImage(b);
            g1.Clear(ThemeUtil.ColorNum(0));

            // Both strips are assumed first and dropped once the layout fits without them. With no
            // layout loaded, both totals are 0, so neither strip is drawn.
            hasLR = true;
            hasUD = true;
            RecalcButtons();

            if (maxx >= TotalButtonsX - 1)
            {
                hasLR = false;
                RecalcButtons();
            }
            if (maxy >= TotalButtonsY - 1)
            {
                hasUD = false;
                RecalcButtons();
            }



            for (int y = 0; y < (maxy); y++)
            {
                // The row moves down one cell when the up-arrow strip is present, and below the
                // header band.
                int drawy = (y + B2I(hasUD)) * yscale + yoffset;
                int logicalY = 0;

                logicalY = y;
                if (y >= lockedy) logicalY += topy;

                for (int x = 0; x < (maxx); x++)
                {

                    int drawx = (x + B2I(hasLR)) * xscale;
                    Color butcol = ThemeUtil.ColorNum(-1);

                    int LogicalX = 0;
                    LogicalX = x;
                    // Columns past the locked ones shift by topx. Under doublelock this happens
                    // only in rows that also scroll.
                    if (x >= lockedx)
                    {
                        if (!doublelock)
                            LogicalX += topx;
                        else if (y >= lockedy)
                            LogicalX += topx;
                    }


                    // Recomputed per cell because under doublelock the vertical shift also depends
                    // on the column.
                    logicalY = y;
                    if (!doublelock)
                    {
                        if (y >= lockedy) logicalY += topy;
                    }
                    else
                    {
                        if (x >= lockedx) if (y >= lockedy) logicalY += topy;
                    }

                    string bn = GetData(LogicalX, logicalY, 1);
                    int stretchx = xscale;
                    int stretchctr = 1;

                    // An empty cell gets a dark gray outline and draws no label.
                    if (bn == "")
                    {
                        butcol = Color.DarkGray;
                    }
                    else
                    {
                        // Looks ahead through the cells to the right, which are mapped the same
                        // way. Each neighbour with the same display label widens the button by one
                        // cell, up to 30 extra cells and short of the array's upper bound.
                        LogicalX = x + stretchctr;
                        if (x >= lockedx)
                        {
                            if (!doublelock)
                                LogicalX += topx;
                            else if (y >= lockedy)
                                LogicalX += topx;
                        }

                        while (GetData(LogicalX, logicalY, 1) == bn && stretchctr < 30 && x + topx + stretchctr + 1 < ButArray.GetUpperBound(0))
                        {
                            stretchctr++;
                            stretchx += xscale;
                            LogicalX = x + stretchctr;
                            if (x >= lockedx)
                            {
                                if (!doublelock)
                                    LogicalX += topx;
                                else if (y >= lockedy)
                                    LogicalX += topx;
                            }
                        }
                    }


                    g1.DrawRectangle(new Pen(butcol), new Rectangle(drawx + iconspace, drawy + iconspace, stretchx - iconspace * 2, yscale - iconspace * 2));

                    Cfunc.QuickBlit(bn, drawx + 1 + 3, drawy + 1 + 3, fontsize, butcol, Color.DarkGray, b, FontRender, false);
                    // Skips the cells the widened button covered. For example, a label spanning 3
                    // cells gives stretchx 96, so x advances by 2 here plus 1 in the loop.
                    x = x + (stretchx / xscale) - 1;

                }
                // In developer mode the logical row number of each screen row is printed at its
                // left edge.
                if (AppCore.DeveloperMode != 0)
                    Cfunc.QuickBlit(logicalY + "", 0, drawy, 12, Color.White, Color.DarkBlue, b, FontRender, false);

            }

            // The left strip occupies column 0 and the right strip column maxx+1, each as tall as
            // the key rows. The arrows sit at roughly half the panel height.
            if (hasLR)
            {
                g1.DrawRectangle(new Pen(ThemeUtil.ColorNum(-1)),
                    new Rectangle(Xpxl(0) + 1, Ypxl(B2I(hasUD)) + 1, xscale - 2, yscale * maxy - 2));
                g1.DrawRectangle(new Pen(ThemeUtil.ColorNum(-1)),
                    new Rectangle(Xpxl(maxx + 1) + 1, Ypxl(B2I(hasUD)) + 1, xscale - 2, yscale * maxy - 2));

                Cfunc.QuickBlit("←", Xpxl(0), (Ypxl(maxy + B2I(hasUD))) / 2, fontsize, ThemeUtil.ColorNum(-1), Color.DarkGray, b, FontRender, false);
                Cfunc.QuickBlit("→", Xpxl(maxx + 1), (Ypxl(maxy + B2I(hasUD))) / 2, fontsize, ThemeUtil.ColorNum(-1), Color.DarkGray, b, FontRender, false);
            }

            // The top strip is row 0 and the bottom strip row maxy+1, spanning the key columns.
            if (hasUD)
            {
                g1.DrawRectangle(new Pen(ThemeUtil.ColorNum(-1)),
                    new Rectangle(Xpxl(B2I(hasLR)) + 1, Ypxl(0) + 1, maxx * xscale - 2, yscale - 2));
                g1.DrawRectangle(new Pen(ThemeUtil.ColorNum(-1)),
                    new Rectangle(Xpxl(B2I(hasLR)) + 1, Ypxl(maxy + 1) + 1, maxx * xscale - 2, yscale - 2));

                Cfunc.QuickBlit("↑", (Xpxl(maxx + B2I(hasLR))) / 2, Ypxl(0), fontsize, ThemeUtil.ColorNum(-1), Color.DarkGray, b, FontRender, false);
                Cfunc.QuickBlit("↓", (Xpxl(maxx + B2I(hasLR))) / 2, Ypxl(maxy + 1), fontsize, ThemeUtil.ColorNum(-1), Color.DarkGray, b, FontRender, false);
            }


            // The header is drawn onto the same new bitmap. The old image is disposed only after
            // the new one is assigned, so the picture box never shows a disposed bitmap.
            DrawText(b);
            g1.Dispose();
            Image old = pictureBox1.Image;
            pictureBox1.Image = b;
            if (old != null) old.Dispose();
        }

        int Xpxl(int i)
        {
            // Maps a cell index to pixels. With yoffset 32 and size 32, Ypxl(-1) is 0, which is
            // the header row.
            return i * xscale + xoffset;
        }

        int Ypxl(int i)
        {
            return i * yscale + yoffset;
        }

        void DrawText()
        {
            if (yoffset == 0) return;
            // Copies the current panel so that only the header band is redrawn, without a full
            // redopanel.
            Bitmap b = new Bitmap(pictureBox1.Image);

            DrawText(b);

            pictureBox1.Image = b;
        }

        void DrawText(Bitmap b)
        {
            int FontRender = VisualBasicCompat.CInt(StringSplitter.GetItem(cboRender.Text, " ", 0));
            if (yoffset == 0) return;


            Graphics g1 = Graphics.FromImage(b);


            g1.FillRectangle(new SolidBrush(ThemeUtil.ColorNum(0)), new Rectangle(0, 0, b.Width, yoffset));

            // QuickBlit's return value is used as the text's width, so the "|" cursor lands just
            // after the typed text.
            int TxX = Cfunc.QuickBlit(mytext, 4, 4, fontsize, ThemeUtil.ColorNum(-1), Color.Gray, b, FontRender, false);
            Cfunc.QuickBlit("|", 4 + TxX, 4, fontsize, ThemeUtil.ColorNum(-1), Color.Gray, b, FontRender, false);

            Color drawcolor = ThemeUtil.ColorNum(-1);

            // Icon columns count back from the right edge. With maxx 16 and a left/right strip, xx
            // is 17, giving the scissors at column 16, back at 15 and clear at 14.
            // pictureBox1_MouseUp tests the same xx-1, xx-2 and xx-3.
            int xx = maxx - 3 + B2I(hasLR) * 4;
            int yy = Ypxl(-1) + iconspace;

            g1.DrawRectangle(new Pen(drawcolor), new Rectangle(Xpxl(xx - 1) + iconspace, yy, xscale - iconspace * 2, yscale - iconspace * 2));
            Cfunc.QuickBlit("✂", Xpxl(xx - 1) + 1 + fontsize / 4, yy + fontsize / 4, fontsize, drawcolor, Color.DarkGray, b, FontRender, false);

            drawcolor = ThemeUtil.ColorNum(-1);
            g1.DrawRectangle(new Pen(drawcolor), new Rectangle(Xpxl(xx - 2) + iconspace, yy, xscale - iconspace * 2, yscale - iconspace * 2));
            Cfunc.QuickBlit("◁", Xpxl(xx - 2) + 1 + fontsize / 4, yy + fontsize / 4, fontsize, drawcolor, Color.DarkGray, b, FontRender, false);

            g1.DrawRectangle(new Pen(drawcolor), new Rectangle(Xpxl(xx - 2) + iconspace, yy, xscale - iconspace * 2, yscale - iconspace * 2));
            Cfunc.QuickBlit("✕", Xpxl(xx - 3) + 1 + fontsize / 4, yy + fontsize / 4, fontsize, drawcolor, Color.DarkGray, b, FontRender, false);
            g1.DrawRectangle(new Pen(drawcolor), new Rectangle(Xpxl(xx - 3) + iconspace, yy, xscale - iconspace * 2, yscale - iconspace * 2));



        }


        private void FrmOsk_SizeChanged(object sender, EventArgs e)
        {
            redopanel();
        }

        int ShiftCap(int i)
        {
            // For layouts under 20 by 20 cells, one scroll click moves at most 10 cells. For
            // example, maxx 16 with lockedx 2 would step 14, but it is capped to 10.
            if (TotalButtonsX < 20 && TotalButtonsY < 20 && i > 10)
                i = 10;

            return i;
        }

        int B2I(bool i)
        {
            if (i) return 1; else return 0;
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            int x, y;
            // Converts pixels to screen cells, counting strips. Any click in the header band gives
            // y = -1.
            x = e.X / xscale - xoffset / xscale;
            y = e.Y / yscale - yoffset / yscale;


            if (x < 0 || y < 0)
            {
                int xx = maxx - 3 + B2I(hasLR) * 4;
                if (y == -1)
                {
                    if (x == xx - 2)
                    {
                        mytext = VisualBasicCompat.SafeSub(mytext, 0, mytext.Length - 1);
                        DrawText();
                    }
                    if (x == xx - 1)
                    {
                        if (mytext.Length == 0) return;

                        FilePaths.SetClipboard(mytext);

                    }
                    if (x == xx - 3)
                    {
                        mytext = "";
                        DrawText();


                    }
                }
                return;
            }


            if (hasLR)
            {
                if (x == 0 || x > (maxx))
                {
                    if (x == 0)
                    {
                        // The left or up arrow moves back by one page of scrolling cells and stops
                        // at 0. Clicks past the far strip fall through to the return without
                        // scrolling.
                        topx = topx - ShiftCap(maxx - lockedx);
                        if (topx < 0) topx = 0;
                        redopanel();
                    }
                    if (x == maxx + 1)
                    {
                        topx = topx + ShiftCap(maxx - lockedx);
                        redopanel();
                    }
                    return;
                }
            }
            if (hasUD)
            {
                if (y == 0 || y > (maxy))
                {

                    if (y == 0)
                    {
                        topy = topy - ShiftCap(maxy - lockedy);
                        if (topy < 0) topy = 0;
                        redopanel();
                    }
                    if (y == maxy + 1)
                    {
                        topy = topy + ShiftCap(maxy - lockedy);
                        redopanel();
                    }
                    return;
                }
            }

            // Removes the strip column and row so that x and y match the screen-cell loop in
            // redopanel, then applies the same locked/doublelock mapping.
            x = x - B2I(hasLR);
            y = y - B2I(hasUD);

            int LogicalX = 0, LogicalY = 0;

            LogicalX = x;
            LogicalY = y;

            if (!doublelock || x >= lockedx)
            {
                if (y >= lockedy)
                    LogicalY = y + topy;
            }
            if (x >= lockedx)
            {
                if (!doublelock || LogicalY >= lockedy)
                    LogicalX = x + topx;
            }

            // A cell with a jump row resets horizontal scroll and sets topy so that the target
            // appears in the first scrolling row. For example, a jump to 12 with lockedy 1 gives
            // topy 11, and screen row 1 then shows logical row 12.
            string bn1 = GetData(LogicalX, LogicalY, 3);
            if (bn1.Trim().Length > 0)
            {
                topx = 0;
                topy = VisualBasicCompat.CInt(bn1) - lockedy;
                redopanel();
                return;

            }
            bn1 = GetData(LogicalX, LogicalY, 2);
           
            if (OskKeyPressed != null && bn1.Length > 0) 
            {
                bool KeyOk = false;             
                
                try
                {
                    // The key name is parsed case-insensitively as a Keys value. If parsing or the
                    // handler throws, the same text goes to the string event instead. Key names
                    // start with a letter; Enum.Parse would take a digit ("8") as a value (Back).
                    string bnKey = (bn1);
                    // A key text that does not start with a letter is treated as plain text by the
                    // string event instead.
                    if (!char.IsLetter(bnKey, 0)) throw new FormatException(bnKey);
                    KeysConverter kc = new KeysConverter();
                    System.Windows.Forms.Keys kcresult = (Keys)Enum.Parse(typeof(System.Windows.Forms.Keys), bnKey, true);
                    KeyEventArgs kce = new KeyEventArgs(kcresult);
                    OskKeyPressed(this, kce);
                    KeyOk = true; 

                }
                catch (Exception)
                {
                }
                if (!KeyOk)
                {
                    if (OskKeyPressedString != null)
                    {
                        OskKeyPressedString(bn1);                        
                        
                    }
                }

            }else if (OskKeyPressedString != null)
            {
                OskKeyPressedString(bn1);
            }
            else
            {
                // With no subscriber, the form keeps the typed text itself in mytext, which the
                // header shows.
                mytext = mytext + bn1;

            }
            DrawText();

        }

        private void FrmOsk_Shown(object sender, EventArgs e)
        {
            // A host that subscribed to key events before the form was shown gets no header band.
            // DrawText then returns early, and no click can land in the header row.
            if (OskKeyPressed != null)
            {
                yoffset = 0;
                redopanel();

            }
        }

        private void cboRender_SelectedIndexChanged(object sender, EventArgs e)
        {
            redopanel();

        }

        private void cboButtonSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cells are square and the font is 8 pixels smaller, so 32 gives a font size of 24.
            // The header height follows the cell size unless the header is hidden.
            xscale = VisualBasicCompat.CInt(cboButtonSize.Text);
            yscale = xscale;
            fontsize = xscale - 8;
            if (yoffset > 0) yoffset = yscale;
            redopanel();
        }

        private void cboOsk_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadKeyboard(cboOsk.Text);
            redopanel();
        }

        private void btnJump_Click(object sender, EventArgs e)
        {
            // Returns both scroll offsets to the start of the layout.
            topx = 0;
            topy = 0;
            redopanel();
        }


    }



}
