/*
 * Implements a small line-based text editor that paints its own text into a picture box rather
 * than using a text control. The document is an array of strings, one per line, with a cursor
 * (cursorx, cursory) and a view origin (xorigin, yorigin) counted in columns and lines. Key
 * presses from the form or the on-screen keyboard change the array or the cursor. Then checkscroll
 * moves the origin to keep the cursor in view, and its result decides between a full RedrawText
 * and a cheaper repaint of only the touched lines. RedrawText must run before any partial repaint,
 * because it sets the visible size and the image that RedrawLine copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace DorteTec
{
    public class frmTextEditor : Form
    {
        /// <summary>
        /// Holds one string per line, without line breaks. It starts with one empty line and must
        /// never be empty, since the cursor line is read as linearray[cursory] without a bounds
        /// check. Split in the load handler always yields at least one element, even for an empty
        /// file.
        /// </summary>
        private String[] linearray = { "" };

        /// <summary>
        /// Row height in pixels, and the base for the column width in fontwidth; only the font size
        /// menu items set it.
        /// </summary>
        int fontsz = 24;
        /// <summary>
        /// Cursor column and line in document coordinates, not screen cells; RedrawLine may pull
        /// cursorx back to the end of the cursor line.
        /// </summary>
        int cursorx = 0;
        int cursory = 0;
        /// <summary>
        /// First document column and line shown at the left and top of the picture box. They are
        /// changed by checkscroll and by the PageUp, PageDown, Home and End keys, and reset on
        /// load.
        /// </summary>
        int xorigin = 0;
        int yorigin = 0;
        /// <summary>
        /// Visible columns and rows minus one, recomputed on each RedrawText from the image size.
        /// checkscroll reads them, so they hold the values from the last full redraw.
        /// </summary>
        int xwidth = 0;
        int yheight = 0;
        /// <summary>
        /// Render mode passed through to Cfunc.QuickBlit; the menu sets 0, 1 or 2.
        /// </summary>
        int FontMode = 1;
        /// <summary>
        /// When true, fontwidth gives a full fontsz per column instead of half.
        /// </summary>
        private bool FixedWid = false;

        private Color textcolor = ThemeUtil.ColorNum(-1);
        private Color cursorcolor = ThemeUtil.ColorNum(-1);


        /// <summary>
        /// Kept so the OSK menu item shows the same keyboard window again while it is not disposed.
        /// </summary>
        private FrmOsk osk = null;
        public frmTextEditor()
        {
            // Controls are created before ThemeUi runs so that theming finds them.
            InitializeComponent();

            ThemeUtil.ThemeUi(this);
        }

        private void frmTextEditor_Load(object sender, EventArgs e)
        {
            pictureBox1.Focus();
        }

        /// <summary>
        /// Repaints the whole view into a new bitmap the size of the picture box, then swaps it in
        /// and disposes the previous image. Example: a 285 by 155 box with fontsz 24 and
        /// proportional width gives yheight 155/24-1 = 5 and xwidth 285/12-1 = 22. Rows yorigin to
        /// yorigin+5 are drawn, stopping early at the last line.
        /// </summary>
        private void RedrawText()
        {

            if (linearray == null) return;
            Bitmap b = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            Graphics g = Graphics.FromImage(b);


            // RedrawLine uses the same background colour to clear a row, so partial repaints
            // match.
            g.Clear(ThemeUtil.ColorNum(0));

            yheight = b.Height / fontsz - 1;
            xwidth = (b.Width / fontwidth()) - 1;

            for (int a = yorigin; a <= linearray.GetUpperBound(0) && a <= yorigin + yheight; a++)
            {
                RedrawLine(b, g, a, false);
            }

            g.Dispose();
            Image old = pictureBox1.Image;
            pictureBox1.Image = b;
            if (old != null) old.Dispose();

        }

        /// <summary>
        /// Repaints lines from through to on a copy of the current image and swaps it in. It needs
        /// pictureBox1.Image to be set already, which RedrawText does. Each row is cleared first
        /// because the copy still shows the old text and cursor.
        /// </summary>
        private void RedrawLine(int from, int to)
        {

            Bitmap b = new Bitmap(pictureBox1.Image);
            Graphics g = Graphics.FromImage(b);

            if (from > to) return;

            for (int a = from; a <= to; a++)
            {
                RedrawLine(b,g, a, true);
            }


            g.Dispose();
            Image old = pictureBox1.Image;
            pictureBox1.Image = b;
            old.Dispose();



        }
        /// <summary>
        /// Draws one document line into its screen row c = linnum - yorigin, starting at column
        /// xorigin. On the cursor line it splits the visible text at the cursor: the left part is
        /// drawn from x 0, the cursor glyph where that part ends, and the right part after both.
        /// The value Cfunc.QuickBlit returns gives the x at which the next piece starts.
        /// </summary>
        private void RedrawLine(Bitmap b, Graphics g, int linnum, bool clear)
        {

            
            int c = linnum - yorigin;
            // Only partial repaints clear the stripe; RedrawText already cleared the whole bitmap.
            if(clear) g.FillRectangle(new SolidBrush(ThemeUtil.ColorNum(0)), new Rectangle(0, fontsz * c, b.Width, fontsz));


                // A line scrolled wholly out to the left draws nothing, which also keeps a
                // negative length from reaching SafeSub below.
                if (linearray[linnum].Length < xorigin) return;
                String s = VisualBasicCompat.SafeSub(linearray[linnum], xorigin, linearray[linnum].Length - xorigin);
                // Cursor position relative to the view; negative when the cursor is scrolled off
                // to the left.
                int z = cursorx - xorigin;


                if (cursory == linnum)
                {
                    // Pulls the cursor back to the line end, for example after Up or Down lands on
                    // a shorter line. z was taken from the value before this.
                    if (cursorx > linearray[cursory].Length) cursorx = linearray[cursory].Length;
                    String l = VisualBasicCompat.SafeSub(s, 0, z);
                    if (z < 0) z = 0;

                    String r = VisualBasicCompat.SafeSub(s, z, s.Length - z);
                    int leftwidth = 0;
                    int corr = 0;
                    int post = 0;




                    // When the cursor is left of the view, no cursor is drawn and leftwidth and
                    // post stay 0. The right part, which is then all of s because z became 0,
                    // starts at x 0.
                    if (cursorx >= xorigin)
                    {
                        if (l.Length > 0)
                        {
                            leftwidth = Cfunc.QuickBlit(l, leftwidth, fontsz * c, fontsz, textcolor, Color.DarkGray, b, FontMode, FixedWid);
                            // Pulls the cursor glyph back by half a cell so the bar of " |" sits
                            // at the join between the left text and the rest. For example, fontsz
                            // 24 and a left width of 120 give corr 108. When nothing was drawn, it
                            // stays at 0.
                            corr = leftwidth - fontsz / 2;
                            if (leftwidth == 0) corr = 0;
                        }


                        post = Cfunc.QuickBlit(" |", corr, fontsz * c, fontsz, cursorcolor, cursorcolor, b, FontMode, FixedWid);
                        // Caps the gap the cursor glyph adds: with fontsz 24 the right text starts
                        // at most 12 pixels after the left text.
                        if (post > fontsz / 2) post = fontsz / 2;



                    }
                    Cfunc.QuickBlit(r, leftwidth + post, fontsz * c, fontsz, textcolor, Color.DarkGray, b, FontMode, FixedWid);

                }
                else
                {
                    Cfunc.QuickBlit(s, 0, fontsz * c, fontsz, textcolor, Color.DarkGray, b, FontMode, FixedWid);


                }



            



        }

        /// <summary>
        /// Resizing recomputes xwidth and yheight along with the image.
        /// </summary>
        private void frmTextEditor_SizeChanged(object sender, EventArgs e)
        {
            RedrawText();
        }

        /// <summary>
        /// Text of the cursor line before cursorx; CursorRight gives the rest, so the two rejoin
        /// into the whole line.
        /// </summary>
        private String CursorLeft()
        {
            return VisualBasicCompat.SafeSub(linearray[cursory], 0, cursorx);
        }
        private String CursorRight()
        {
            return VisualBasicCompat.SafeSub(linearray[cursory], cursorx, linearray[cursory].Length - cursorx);
        }

        private void pictureBox1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            VisualBasicCompat.MsgBox(e.KeyCode.ToString());
        }

        /// <summary>
        /// Handles keys from the form, which gets them first through KeyPreview, and from the
        /// on-screen keyboard's OskKeyPressed event. Each cursor move calls checkscroll. If it
        /// moved the origin, the whole view is redrawn; otherwise only the lines whose cursor state
        /// changed are repainted.
        /// </summary>
        private void frmTextEditor_KeyDown(object sender, KeyEventArgs e)
        {

            

            switch (e.KeyCode)
            {
                case Keys.Up:
                    if (cursory > 0)
                    {
                        cursory--;

                        if (checkscroll())
                        {
                            RedrawText();
                        }
                        else
                        {
                            // The line below lost the cursor and the new line gained it, so both
                            // rows are repainted.
                            RedrawLine(cursory, cursory + 1);
                        }



                    }
                    break;
                case Keys.Down:
                    if (cursory < linearray.GetUpperBound(0)) { cursory++; 

                        
                        if (checkscroll())
                        {
                            RedrawText();
                        }
                        else
                        {
                            RedrawLine(cursory -1, cursory);
                        }
                    
                    
                    }
                    break;
                case Keys.PageUp:
                    // PageUp and PageDown scroll the view one line without moving the cursor,
                    // which can leave the cursor off-screen until the next checkscroll.
                    if (yorigin > 0)
                    {
                        yorigin--;




                        RedrawText();
                    }
                    break;
                case Keys.PageDown:
                    if (yorigin < linearray.GetUpperBound(0))
                    {
                        yorigin++;
                        RedrawText();

                        
                    }
                    break;
                case Keys.Left:


                    if (cursorx > 0)
                    {
                        cursorx--;
                        if (checkscroll())
                        {
                            RedrawText();
                        }
                        else
                        {
                            RedrawLine(cursory, cursory);
                        }

                    }
                    break;
                case Keys.Right:
                    if (cursorx < linearray[cursory].Length)
                    {

                        cursorx++;
                        if (checkscroll())
                        {
                            RedrawText();
                        }
                        else
                        {
                            RedrawLine(cursory, cursory);
                        }


                    }
                    break;
                // Home and End scroll the view one column; End stops at the length of the cursor
                // line.
                case Keys.Home:
                    if (xorigin > 0)
                    {
                        xorigin--;
                        RedrawText();
                    }
                    break;
                case Keys.End:
                    if (xorigin < linearray[cursory].Length)
                    {
                        xorigin++;
                        RedrawText();
                    }
                    break;
                case Keys.Back:

                    // Backspace deletes the character before the cursor. At column 0 it does
                    // nothing, so lines are never joined.
                    int z = CursorLeft().Length;

                    if (z > 0)
                    {
                        linearray[cursory] = CursorLeft().Substring(0, z - 1) +  CursorRight();
                        cursorx--;
                        RedrawLine(cursory, cursory);
                    }
                    break;
                case Keys.Space:

                    TypeChar(" ");
                    
                    break;
                case Keys.Return:
                    // Splits the cursor line and moves the cursor to the start of the new line;
                    // every row below shifts, so the whole view is redrawn.
                    insertline(0, cursory);
                    checkscroll();
                    RedrawText();
                    break;

            }

            // Only keys whose name is one character are typed. Keys.A gives "A", but a digit key
            // gives "D1" and a key with Shift held gives "A, Shift", so neither is typed here.
            // Caps Lock alone picks the case.
            if(e.KeyData.ToString().Length == 1)
            {
                String x = e.KeyData.ToString();
                if (Control.IsKeyLocked(Keys.CapsLock)) x = x.ToUpper();
                else x = x.ToLower();
                
                TypeChar(x);

            }



        }


        private void insertline(int Xpos, int Ypos)
        {
            String[] newarray = new String[linearray.GetUpperBound(0) + 2];

            for (int t = 0; t < Ypos; t++)
            {
                newarray[t] = linearray[t];

            }

            newarray[Ypos] = CursorLeft();
            newarray[Ypos + 1] = CursorRight();
            
            for (int t = Ypos+1; t <= linearray.GetUpperBound(0); t++)
            {
                newarray[t + 1] = linearray[t];

            }

            linearray = newarray;
            cursory++;
            cursorx = 0;

        }

        /// <summary>
        /// Inserts the text at the cursor and moves the cursor one column right. It then repaints
        /// the line, or everything if the view scrolled. Strings from the on-screen keyboard also
        /// arrive here.
        /// </summary>
        private void TypeChar(String newchar)
        {
            linearray[cursory] = CursorLeft() + newchar + CursorRight();

            cursorx++;
            if (checkscroll())
            {
                RedrawText();
            }
            else
            {
                RedrawLine(cursory, cursory);
            }
        
        
        }

        private void oSKToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // Reuses a keyboard window that still exists; once it is disposed, a new one is made
            // and wired up.
            if (osk != null) if (!osk.IsDisposed) 
                {
                    osk.Show();
                    return;
                }



            osk = new FrmOsk();
            // OSK key events run through the same handler as real keys, so they share its key
            // mapping.
            osk.OskKeyPressed += frmTextEditor_KeyDown;
            osk.OskKeyPressedString += this.TypeChar;
            osk.Show();
        }

        /// <summary>
        /// Pixel width of one column: fontsz in fixed mode, otherwise half of it, so 24 gives 12.
        /// </summary>
        private int fontwidth()
        {
            if (FixedWid) return fontsz;
            return fontsz / 2;

        }

        /// <summary>
        /// Moves the view origin so the cursor stays inside the visible area, and returns true when
        /// any of the four checks fired so the caller repaints everything. Example with xwidth 22
        /// and xorigin 0: cursorx 23 exceeds 21, so xorigin becomes 1. A cursor left of or above
        /// the view becomes the first visible column or line. Negative origins are clamped to 0.
        /// </summary>
        private bool checkscroll()
        {
            bool redraw = false;
            if (cursorx > xorigin + xwidth - 1)
            {

                xorigin = cursorx - xwidth;
                redraw = true;

            }
            if (cursorx < xorigin)
            {
                xorigin = cursorx;
                redraw = true;
            }

            if (cursory > yorigin + yheight - 1)
            {

                yorigin = cursory - yheight;
                redraw = true;
            }
            if (cursory < yorigin)
            {
                yorigin = cursory;
                redraw = true;
            }

            if (yorigin < 0) yorigin = 0;
            if (xorigin < 0) xorigin = 0;
            return redraw;
        }

        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {

            // The cursor is reset even if the dialog is then cancelled.
            cursorx = 0;
            cursory = 0;

            
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "All files (*.*)|*.*";
            DialogResult dr = ofd.ShowDialog();
            if (dr != DialogResult.OK) return;


            // The format setting is emptied before the format form is shown, so an older choice is
            // not read below unless it is set again while the form is open.
            AppCore.SetIniVal("SelectedFileFormat", "");
            frmInstantForm fif = new frmInstantForm(AppCore.respath + "\\frm\\FileFormat.frm");
            fif.ShowDialog();
            fif.Dispose();
            fif = null;

            StreamReader sr = null;
            if (AppCore.GetIniVal("SelectedFileFormat", "").Length > 0)
            {
                // A non-empty setting is used as an encoding name; otherwise StreamReader's
                // default encoding handling applies.
                Encoding encoding = Encoding.GetEncoding(AppCore.GetIniVal("SelectedFileFormat", ""));
                sr = new StreamReader(ofd.FileName, encoding);
                
            }
            else

            {
                sr = new StreamReader(ofd.FileName);
            }
            String text = FilePaths.FixCR(sr.ReadToEnd(), 0);
            sr.Close();

            // Splitting on carriage return (char 13) alone leaves any line feed in the text inside
            // a line. An empty file still yields one empty line.
            linearray = text.Split((char)13);
            xorigin = 0;
            yorigin = 0;
            RedrawText();


        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {

            SaveFileDialog ofd = new SaveFileDialog();
            ofd.Filter = "All files (*.*)|*.*";
            DialogResult dr = ofd.ShowDialog();
            if (dr != DialogResult.OK) return;

            // Same format selection as loading, cleared first so that only a choice made now is
            // used.
            AppCore.SetIniVal("SelectedFileFormat", "");
            frmInstantForm fif = new frmInstantForm(AppCore.respath + "\\frm\\FileFormat.frm");
            fif.ShowDialog();
            fif.Dispose();
            fif = null;


            StreamWriter sw = null;
            if (AppCore.GetIniVal("SelectedFileFormat", "").Length > 0)
            {
                Encoding enc = Encoding.GetEncoding(AppCore.GetIniVal("SelectedFileFormat", ""));
                // The false argument replaces any existing file rather than appending to it.
                sw = new StreamWriter(ofd.FileName, false, enc);


            }
            else
            {
                sw = new StreamWriter(ofd.FileName, false);
            }
            VisualBasicCompat.MsgBox(ofd.FileName);
            // The writer's newline goes between lines, so a loaded file saves with the lines it
            // had.
            for (int a = 0; a <= linearray.GetUpperBound(0); a++)
            {
                if (a > 0) sw.WriteLine();
                sw.Write(linearray[a]);
            }
            sw.Close();
        }

        /// <summary>
        /// Each font menu handler sets one value and redraws fully, because column width or row
        /// height change xwidth and yheight.
        /// </summary>
        private void fixedToolStripMenuItem_Click(object sender, EventArgs e)
        {

            FixedWid = true;
            RedrawText();
        }

        private void defaultToolStripMenuItem_Click(object sender, EventArgs e)
        {

            FixedWid = false;
            RedrawText();
        }

        /// <summary>
        /// FontMode goes only to Cfunc.QuickBlit; the menu labels are 0 - Auto, 1 - System and 2 -
        /// BMP Raster.
        /// </summary>
        private void autoToolStripMenuItem_Click(object sender, EventArgs e)
        {

            FontMode = 0;
            RedrawText();
        }

        private void systemToolStripMenuItem_Click(object sender, EventArgs e)
        {

            FontMode = 1;
            RedrawText();
        }

        private void bMPRasterToolStripMenuItem_Click(object sender, EventArgs e)
        {

            FontMode = 2;
            RedrawText();
        }

        /// <summary>
        /// The size items are not in name order: toolStripMenuItem5 and 6 set 8 and 12, and items
        /// 2, 3 and 4 set 16, 24 and 32.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {

            fontsz = 16;
            RedrawText();
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {

            fontsz = 24;
            RedrawText();
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {

            fontsz = 32;
            RedrawText();
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {

            fontsz = 8;
            RedrawText();
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {

            fontsz = 12;
            RedrawText();
        }

        /// <summary>
        /// Maps a click to a cell: with xorigin 0 and fontwidth 12, X 100 gives column 8. The row
        /// is clamped to the last line, and a column past the line end is pulled back when
        /// RedrawLine draws the cursor line.
        /// </summary>
        private void pictureBox1_MouseClick(object sender, MouseEventArgs e)
        {

            cursorx = xorigin + (e.Location.X / fontwidth());
            cursory = yorigin + (e.Location.Y / fontsz);
            if (linearray != null && cursory > linearray.GetUpperBound(0)) cursory = linearray.GetUpperBound(0);
            RedrawText();
        }

        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private PictureBox pictureBox1;
        private ToolStripMenuItem oSKToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem fontSizeToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem fontRenderToolStripMenuItem;
        private ToolStripMenuItem autoToolStripMenuItem;
        private ToolStripMenuItem systemToolStripMenuItem;
        private ToolStripMenuItem bMPRasterToolStripMenuItem;
        private ToolStripMenuItem fontWidthToolStripMenuItem;
        private ToolStripMenuItem defaultToolStripMenuItem;
        private ToolStripMenuItem fixedToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem1;

        private IContainer components = null;

        /// <summary>
        /// Disposes the designer's components container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus and the picture box and wires their handlers. KeyPreview is set so the
        /// form's KeyDown sees keys first. The picture box is anchored on all sides so it grows
        /// with the form.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmTextEditor));
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.loadToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.oSKToolStripMenuItem = new ToolStripMenuItem();
            this.settingsToolStripMenuItem = new ToolStripMenuItem();
            this.fontSizeToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripMenuItem4 = new ToolStripMenuItem();
            this.fontRenderToolStripMenuItem = new ToolStripMenuItem();
            this.autoToolStripMenuItem = new ToolStripMenuItem();
            this.systemToolStripMenuItem = new ToolStripMenuItem();
            this.bMPRasterToolStripMenuItem = new ToolStripMenuItem();
            this.fontWidthToolStripMenuItem = new ToolStripMenuItem();
            this.defaultToolStripMenuItem = new ToolStripMenuItem();
            this.fixedToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new ToolStripMenuItem();
            this.pictureBox1 = new PictureBox();
            this.menuStrip1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(287, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.loadToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.oSKToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Size = new Size(98, 22);
            this.loadToolStripMenuItem.Text = "Load";
            this.loadToolStripMenuItem.Click += new EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new Size(98, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // oSKToolStripMenuItem
            // 
            this.oSKToolStripMenuItem.Name = "oSKToolStripMenuItem";
            this.oSKToolStripMenuItem.Size = new Size(98, 22);
            this.oSKToolStripMenuItem.Text = "OSK";
            this.oSKToolStripMenuItem.Click += new EventHandler(this.oSKToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.fontSizeToolStripMenuItem,
            this.fontRenderToolStripMenuItem,
            this.fontWidthToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new Size(58, 20);
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // fontSizeToolStripMenuItem
            // 
            this.fontSizeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4});
            this.fontSizeToolStripMenuItem.Name = "fontSizeToolStripMenuItem";
            this.fontSizeToolStripMenuItem.Size = new Size(131, 22);
            this.fontSizeToolStripMenuItem.Text = "FontSize";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(86, 22);
            this.toolStripMenuItem5.Text = "8";
            this.toolStripMenuItem5.Click += new EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new Size(86, 22);
            this.toolStripMenuItem6.Text = "12";
            this.toolStripMenuItem6.Click += new EventHandler(this.toolStripMenuItem6_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(86, 22);
            this.toolStripMenuItem2.Text = "16";
            this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(86, 22);
            this.toolStripMenuItem3.Text = "24";
            this.toolStripMenuItem3.Click += new EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(86, 22);
            this.toolStripMenuItem4.Text = "32";
            this.toolStripMenuItem4.Click += new EventHandler(this.toolStripMenuItem4_Click);
            // 
            // fontRenderToolStripMenuItem
            // 
            this.fontRenderToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.autoToolStripMenuItem,
            this.systemToolStripMenuItem,
            this.bMPRasterToolStripMenuItem});
            this.fontRenderToolStripMenuItem.Name = "fontRenderToolStripMenuItem";
            this.fontRenderToolStripMenuItem.Size = new Size(131, 22);
            this.fontRenderToolStripMenuItem.Text = "FontRender";
            // 
            // autoToolStripMenuItem
            // 
            this.autoToolStripMenuItem.Name = "autoToolStripMenuItem";
            this.autoToolStripMenuItem.Size = new Size(145, 22);
            this.autoToolStripMenuItem.Text = "0 - Auto";
            this.autoToolStripMenuItem.Click += new EventHandler(this.autoToolStripMenuItem_Click);
            // 
            // systemToolStripMenuItem
            // 
            this.systemToolStripMenuItem.Name = "systemToolStripMenuItem";
            this.systemToolStripMenuItem.Size = new Size(145, 22);
            this.systemToolStripMenuItem.Text = "1 - System";
            this.systemToolStripMenuItem.Click += new EventHandler(this.systemToolStripMenuItem_Click);
            // 
            // bMPRasterToolStripMenuItem
            // 
            this.bMPRasterToolStripMenuItem.Name = "bMPRasterToolStripMenuItem";
            this.bMPRasterToolStripMenuItem.Size = new Size(145, 22);
            this.bMPRasterToolStripMenuItem.Text = "2 - BMP Raster";
            this.bMPRasterToolStripMenuItem.Click += new EventHandler(this.bMPRasterToolStripMenuItem_Click);
            // 
            // fontWidthToolStripMenuItem
            // 
            this.fontWidthToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.defaultToolStripMenuItem,
            this.fixedToolStripMenuItem});
            this.fontWidthToolStripMenuItem.Name = "fontWidthToolStripMenuItem";
            this.fontWidthToolStripMenuItem.Size = new Size(131, 22);
            this.fontWidthToolStripMenuItem.Text = "FontWidth";
            // 
            // defaultToolStripMenuItem
            // 
            this.defaultToolStripMenuItem.Name = "defaultToolStripMenuItem";
            this.defaultToolStripMenuItem.Size = new Size(109, 22);
            this.defaultToolStripMenuItem.Text = "Default";
            this.defaultToolStripMenuItem.Click += new EventHandler(this.defaultToolStripMenuItem_Click);
            // 
            // fixedToolStripMenuItem
            // 
            this.fixedToolStripMenuItem.Name = "fixedToolStripMenuItem";
            this.fixedToolStripMenuItem.Size = new Size(109, 22);
            this.fixedToolStripMenuItem.Text = "Fixed";
            this.fixedToolStripMenuItem.Click += new EventHandler(this.fixedToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.helpToolStripMenuItem1});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new Size(95, 22);
            this.helpToolStripMenuItem1.Text = "Help";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.pictureBox1.Location = new Point(0, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(285, 155);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseClick += new MouseEventHandler(this.pictureBox1_MouseClick);
            // 
            // frmTextEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(287, 185);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmTextEditor";
            this.Text = "Text Editor";
            this.Load += new EventHandler(this.frmTextEditor_Load);
            this.SizeChanged += new EventHandler(this.frmTextEditor_SizeChanged);
            this.KeyDown += new KeyEventHandler(this.frmTextEditor_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
