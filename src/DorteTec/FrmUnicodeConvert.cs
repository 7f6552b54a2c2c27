/*
 * Shows a form that turns typed text into a per-character table of Unicode and hex values in a
 * second text box. Typing and changing the data type both run the same handler. In Text mode the
 * input goes straight to the table builder, with HTML footers added. In Html Unicode mode the
 * input first passes through clsTextTricks.FromHtmlUnicode, and the result is printed above a
 * table with no footer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorteTec
{
    public class FrmUnicodeConvert : Form
    {
        private TextBox textBox1;
        private TextBox textBox2;
        private ComboBox cboDataType;
        private Label label1;
        private Button btnHelp;
        private IContainer components = null;

        public FrmUnicodeConvert()
        {
            InitializeComponent();
            // An empty DefaultListFont setting selects the generic monospace family. Any other
            // value is used as a family name. Both cases use 8 points.
            string lst_font = AppCore.GetIniVal("DefaultListFont", "");
            if (lst_font == "")
            {
                textBox2.Font = new Font(System.Drawing.FontFamily.GenericMonospace, 8);
            }
            else
            {
                textBox2.Font = new Font(lst_font, 8);
            }
            cboDataType.Text = "Text";
            ThemeUtil.ThemeUi(this);
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

            // Empty input clears the table and returns, so clearing textBox1 leaves nothing
            // showing.
            if (textBox1.Text.Length == 0)
            {
                textBox2.Text = "";
                return;
            }


            // Lowercasing lets this match the "Html Unicode" item. Every other selection takes the
            // plain-text branch.
            if (cboDataType.Text.ToLower() == "html unicode")
            {

                string res = clsTextTricks.FromHtmlUnicode(textBox1.Text);


                textBox2.Text = "Text:" + Environment.NewLine;
                textBox2.Text += res + Environment.NewLine + Environment.NewLine;
                textBox2.Text += doline(res, false) + Environment.NewLine;
            }
            else
            {
                textBox2.Text = doline(textBox1.Text, true);

            }
        }


        private string doline(string inlin, bool htmlfooter)
        {
            string res = "";
            // "Unicode" and "Hex" are each already 7 characters, so the padding and cutting leave
            // both headers at that width.
            res += "Char " + "Unicode".PadRight(7).Substring(0, 7);
            res += "    " + "Hex".PadRight(7).Substring(0, 7) + "Notes" + Environment.NewLine;
            string Unicode = "", hunicode = "";
            // The call returns the table rows and fills Unicode and hunicode through ref. Those
            // two strings are only printed when htmlfooter is true.
            res += clsTextTricks.ToHtmlUnicode(inlin, ref Unicode, ref hunicode);
            if (htmlfooter)
            {
                res += Environment.NewLine + Environment.NewLine;
                res += "html Unicode:" + Environment.NewLine;
                res += Unicode + Environment.NewLine + Environment.NewLine;
                res += "html Hex Unicode:" + Environment.NewLine;
                res += hunicode + Environment.NewLine + Environment.NewLine;
            }
            return res;
        }

        private void cboDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-running the text handler refreshes the output for the new mode without retyping.
            textBox1_TextChanged(sender, e);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            ThemeUtil.OpenHelpPage("UnicodeConverter");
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmUnicodeConvert));
            textBox1 = new TextBox();
            textBox2 = new TextBox();
            cboDataType = new ComboBox();
            label1 = new Label();
            btnHelp = new Button();
            SuspendLayout();

            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.Location = new Point(0, 24);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.ScrollBars = ScrollBars.Vertical;
            textBox1.Size = new Size(504, 48);
            textBox1.TabIndex = 0;
            textBox1.TextChanged += textBox1_TextChanged;

            textBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox2.Location = new Point(0, 72);
            textBox2.Multiline = true;
            textBox2.Name = "textBox2";
            textBox2.ScrollBars = ScrollBars.Both;
            textBox2.Size = new Size(504, 194);
            textBox2.TabIndex = 1;

            cboDataType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDataType.FormattingEnabled = true;
            cboDataType.Items.AddRange(new object[] { "Text", "Html Unicode" });
            cboDataType.Location = new Point(76, 0);
            cboDataType.Name = "cboDataType";
            cboDataType.Size = new Size(128, 21);
            cboDataType.TabIndex = 2;
            cboDataType.SelectedIndexChanged += cboDataType_SelectedIndexChanged;

            label1.AutoSize = true;
            label1.Location = new Point(4, 0);
            label1.Name = "label1";
            label1.Size = new Size(57, 13);
            label1.TabIndex = 3;
            label1.Text = "Data Type";

            btnHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnHelp.FlatAppearance.BorderColor = SystemColors.Control;
            btnHelp.FlatAppearance.BorderSize = 0;
            btnHelp.FlatStyle = FlatStyle.Flat;
            btnHelp.Location = new Point(434, 0);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new Size(70, 28);
            btnHelp.TabIndex = 4;
            btnHelp.Text = "help";
            btnHelp.TextAlign = ContentAlignment.TopRight;
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += btnHelp_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(508, 265);
            Controls.Add(label1);
            Controls.Add(cboDataType);
            Controls.Add(textBox2);
            Controls.Add(textBox1);
            Controls.Add(btnHelp);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FrmUnicodeConvert";
            Text = "UnicodeConverter";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
