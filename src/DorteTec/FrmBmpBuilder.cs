/*
 * Renders character codes in a chosen font into 1-bit BMP glyph sheets. Build calls BuildSheet
 * once for each sheet number in the chosen range. Each call draws 1024 glyphs white on black into
 * a 32-bit bitmap, copies its pixels into an int array, then writes them one bit per pixel behind
 * a hand-built BMP header. The cell size sets the grid, the horizontal stretch and the output
 * folder and prefix.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Builds the glyph sheets that Cfunc.ufontblit draws "BMP Raster" text from. Sheet n holds
    /// the codes n*1024 to n*1024+1023 in 32 by 32 cells, code c at column c%32 and row
    /// (c%1024)/32. Cells are 32 pixels a side; the cell 48 sheets that size 24 draws from have
    /// cells 48 wide and 24 high, each glyph stretched to twice its width.
    /// </summary>
    public class FrmBmpBuilder : Form
    {
        private TextBox txtFont;
        private ComboBox cboCell;
        private NumericUpDown numFirst;
        private NumericUpDown numLast;
        private Button btnBuild;
        private Label label1;
        private Label label2;
        private Label label3;
        private IContainer components = null;

        public FrmBmpBuilder()
        {
            InitializeComponent();
            txtFont.Text = AppCore.DefaultFont;
            // Setting Text on a drop-down list selects the matching item, so 32 is the starting
            // cell size.
            cboCell.Text = "32";
            ThemeUtil.ThemeUi(this);
        }

        private void btnBuild_Click(object sender, EventArgs e)
        {
            // Both ends are inclusive, and a first sheet above the last builds nothing; with the
            // up-down limit of 63, the last sheet ends at code 65535.
            for (int n = (int)numFirst.Value; n <= (int)numLast.Value; n++)
            {
                BuildSheet(txtFont.Text, VisualBasicCompat.CInt(cboCell.Text), n);
            }
        }

        private void BuildSheet(string fontname, int cell, int sheet)
        {
            // Glyphs are laid out in square cells of side cellh. Cell 32 gives a 1024 by 1024
            // bitmap; cell 48 gives a 1536 by 768 one.
            int cellh = cell == 48 ? 24 : cell;
            int size = cell * 32;
            int height = cellh * 32;
            Bitmap b = new Bitmap(size, height, PixelFormat.Format32bppArgb);
            Graphics g = Graphics.FromImage(b);
            g.Clear(Color.Black);
            g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
            // The x scale is 2 for cell 48 and 1 otherwise. Positions below are in unscaled units,
            // so code 33 (column 1, row 1), drawn at x 24, lands at x 48.
            g.ScaleTransform((float)cell / cellh, 1);
            // The em height is 70% of cellh: 22.4 pixels for cell 32 and 16.8 for cell 48.
            Font font = new Font(fontname, cellh * 0.7f, GraphicsUnit.Pixel);
            for (int c = 0; c < 1024; c++)
            {
                g.DrawString(AppCore.ChrSafe(sheet * 1024 + c), font, Brushes.White, (c % 32) * cellh, (c / 32) * cellh);
            }
            g.Dispose();

            // 32-bit rows have no padding, so the locked bits form one block and pixel (x, y) sits
            // at index y*size+x.
            int[] pixels = new int[size * height];
            BitmapData data = b.LockBits(new Rectangle(0, 0, size, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
            b.UnlockBits(data);

            // The file names and folders are the ones ufontblit reads: cell 48 sheets sit in
            // font48x.
            string fname = cell == 48 ? "/fnt/font48x/48" : "/fnt/font32/32";
            // Right keeps the last four characters, so sheet 5 becomes 0005, giving 32-0005.bmp.
            string filen = FilePaths.PathFix(AppCore.respath + fname + "-" + VisualBasicCompat.Right("0000" + sheet, 4) + ".bmp");
            Directory.CreateDirectory(Path.GetDirectoryName(filen));

            // A 1-bit BMP: 14 bytes of file header, 40 of info header and a black and white
            // palette put the pixels at offset 62. Rows run bottom-up, size/8 bytes each, with the
            // leftmost pixel in the high bit and a set bit for a lit pixel.
            int stride = size / 8;
            BinaryWriter bw = new BinaryWriter(File.Create(filen));
            bw.Write((byte)'B');
            bw.Write((byte)'M');
            // The file size is 62 plus the rows, e.g. 62 + 128*1024 = 131134 for cell 32. The
            // stride equals cell*4, always a multiple of 4, so rows need no BMP padding.
            bw.Write(62 + stride * height);
            bw.Write(0);
            bw.Write(62);
            bw.Write(40);
            bw.Write(size);
            bw.Write(height);
            bw.Write((short)1);
            bw.Write((short)1);
            bw.Write(0);
            bw.Write(stride * height);
            bw.Write(2835);
            bw.Write(2835);
            bw.Write(2);
            bw.Write(0);
            // Palette entry 0 is black and entry 1 is white, each int written little-endian as
            // blue, green, red and a zero byte.
            bw.Write(0x000000);
            bw.Write(0xFFFFFF);
            for (int y = height - 1; y >= 0; y--)
            {
                for (int x = 0; x < size; x += 8)
                {
                    int bits = 0;
                    for (int i = 0; i < 8; i++)
                    {
                        // The green channel above half counts as lit.
                        if ((pixels[y * size + x + i] & 0xFF00) > 0x7F00)
                        {
                            bits |= 0x80 >> i;
                        }
                    }
                    bw.Write((byte)bits);
                }
            }
            bw.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            txtFont = new TextBox();
            cboCell = new ComboBox();
            numFirst = new NumericUpDown();
            numLast = new NumericUpDown();
            btnBuild = new Button();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            ((ISupportInitialize)numFirst).BeginInit();
            ((ISupportInitialize)numLast).BeginInit();
            SuspendLayout();

            label1.AutoSize = true;
            label1.Location = new Point(4, 4);
            label1.Name = "label1";
            label1.Size = new Size(28, 13);
            label1.TabIndex = 0;
            label1.Text = "Font";

            txtFont.Location = new Point(80, 0);
            txtFont.Name = "txtFont";
            txtFont.Size = new Size(160, 20);
            txtFont.TabIndex = 1;

            label2.AutoSize = true;
            label2.Location = new Point(4, 28);
            label2.Name = "label2";
            label2.Size = new Size(48, 13);
            label2.TabIndex = 2;
            label2.Text = "Cell size";

            cboCell.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCell.FormattingEnabled = true;
            cboCell.Items.AddRange(new object[] { "32", "48" });
            cboCell.Location = new Point(80, 24);
            cboCell.Name = "cboCell";
            cboCell.Size = new Size(60, 21);
            cboCell.TabIndex = 3;

            label3.AutoSize = true;
            label3.Location = new Point(4, 52);
            label3.Name = "label3";
            label3.Size = new Size(40, 13);
            label3.TabIndex = 4;
            label3.Text = "Sheets";

            numFirst.Location = new Point(80, 48);
            numFirst.Maximum = 63;
            numFirst.Name = "numFirst";
            numFirst.Size = new Size(60, 20);
            numFirst.TabIndex = 5;

            numLast.Location = new Point(148, 48);
            numLast.Maximum = 63;
            numLast.Name = "numLast";
            numLast.Size = new Size(60, 20);
            numLast.TabIndex = 6;

            btnBuild.Location = new Point(80, 76);
            btnBuild.Name = "btnBuild";
            btnBuild.Size = new Size(80, 23);
            btnBuild.TabIndex = 7;
            btnBuild.Text = "Build";
            btnBuild.UseVisualStyleBackColor = true;
            btnBuild.Click += btnBuild_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(244, 104);
            Controls.Add(label1);
            Controls.Add(txtFont);
            Controls.Add(label2);
            Controls.Add(cboCell);
            Controls.Add(label3);
            Controls.Add(numFirst);
            Controls.Add(numLast);
            Controls.Add(btnBuild);
            Name = "FrmBmpBuilder";
            Text = "BMP Font Builder";
            ((ISupportInitialize)numFirst).EndInit();
            ((ISupportInitialize)numLast).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
