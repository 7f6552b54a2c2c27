/*
 * Draws a 256-code page into a bitmap for the picture box and maps a click back to the same code.
 * The click appends that code's character, which Copy puts on the clipboard. DrawPage runs at
 * start and on every page change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Shows one page of 256 characters, 16 by 16. A click on a cell adds its character to the
    /// text box.
    /// </summary>
    public class FrmCharacterMap : Form
    {
        private NumericUpDown numPage;
        private PictureBox picMap;
        private TextBox txtChars;
        private Button btnCopy;
        private Label label1;
        private IContainer components = null;

        // Width and height of a cell in pixels.
        const int cell = 24;

        public FrmCharacterMap()
        {
            InitializeComponent();
            ThemeUtil.ThemeUi(this);
            DrawPage();
        }

        private void DrawPage()
        {
            Bitmap b = new Bitmap(16 * cell, 16 * cell);
            Graphics g = Graphics.FromImage(b);
            g.Clear(ThemeUtil.ColorNum(0));
            Color fore = ThemeUtil.ColorNum(-1);
            // Page 2 starts at code 512; the page limit of 255 makes the last code 65535.
            int first = (int)numPage.Value * 256;
            for (int i = 0; i < 256; i++)
            {
                // Cell i sits at column i%16 and row i/16, offset 2 pixels in, so i = 17 draws at
                // (26, 26).
                Cfunc.QuickBlit(AppCore.ChrSafe(first + i), (i % 16) * cell + 2, (i / 16) * cell + 2, 16, fore, Color.DarkGray, b);
            }
            picMap.Image = b;
        }

        private void numPage_ValueChanged(object sender, EventArgs e)
        {
            DrawPage();
        }

        private void picMap_MouseUp(object sender, MouseEventArgs e)
        {
            // The picture can be larger than the grid; a click outside it adds nothing.
            if (e.X >= 16 * cell || e.Y >= 16 * cell) return;
            // This inverts DrawPage's layout: a click at (30, 50) on page 1 gives row 2, column 1,
            // and code 256 + 32 + 1 = 289.
            int code = (int)numPage.Value * 256 + (e.Y / cell) * 16 + e.X / cell;
            txtChars.AppendText(AppCore.ChrSafe(code));
        }

        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (txtChars.Text.Length == 0) return;

            FilePaths.SetClipboard(txtChars.Text);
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
            numPage = new NumericUpDown();
            picMap = new PictureBox();
            txtChars = new TextBox();
            btnCopy = new Button();
            label1 = new Label();
            ((ISupportInitialize)numPage).BeginInit();
            ((ISupportInitialize)picMap).BeginInit();
            SuspendLayout();

            label1.AutoSize = true;
            label1.Location = new Point(4, 4);
            label1.Name = "label1";
            label1.Size = new Size(32, 13);
            label1.TabIndex = 0;
            label1.Text = "Page";

            numPage.Location = new Point(44, 0);
            numPage.Maximum = 255;
            numPage.Name = "numPage";
            numPage.Size = new Size(60, 20);
            numPage.TabIndex = 1;
            numPage.ValueChanged += numPage_ValueChanged;

            picMap.Location = new Point(0, 24);
            picMap.Name = "picMap";
            picMap.Size = new Size(16 * cell, 16 * cell);
            picMap.TabIndex = 2;
            picMap.TabStop = false;
            picMap.MouseUp += picMap_MouseUp;

            txtChars.Location = new Point(0, 412);
            txtChars.Name = "txtChars";
            txtChars.Size = new Size(300, 20);
            txtChars.TabIndex = 3;

            btnCopy.Location = new Point(304, 410);
            btnCopy.Name = "btnCopy";
            btnCopy.Size = new Size(80, 23);
            btnCopy.TabIndex = 4;
            btnCopy.Text = "Copy";
            btnCopy.UseVisualStyleBackColor = true;
            btnCopy.Click += btnCopy_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(16 * cell, 436);
            Controls.Add(label1);
            Controls.Add(numPage);
            Controls.Add(picMap);
            Controls.Add(txtChars);
            Controls.Add(btnCopy);
            Name = "FrmCharacterMap";
            Text = "Character Map";
            ((ISupportInitialize)numPage).EndInit();
            ((ISupportInitialize)picMap).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
