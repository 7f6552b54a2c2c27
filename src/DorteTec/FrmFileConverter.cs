/*
 * Applies the script picked from res/tt to one whole file and writes the result to another, both
 * chosen in dialogs. The script list and paths come from FrmTextTricks, and picking a script shows
 * its clsTextTricks info text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Runs a text-tricks script from res/tt over a whole file.
    /// </summary>
    public class FrmFileConverter : Form
    {
        private ComboBox cboScript;
        private Label lblInfo;
        private Label label1;
        private Button btnConvert;
        private IContainer components = null;

        public FrmFileConverter()
        {
            InitializeComponent();
            // ListScripts selects the first script. That raises the already wired
            // SelectedIndexChanged, which fills the info label before the form shows.
            FrmTextTricks.ListScripts(cboScript);
            ThemeUtil.ThemeUi(this);
        }

        private void cboScript_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblInfo.Text = clsTextTricks.GetNfo(FrmTextTricks.ScriptPath(cboScript.Text));
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "All files (*.*)|*.*";
            // Cancelling either dialog ends the click before any file is read or written.
            if (ofd.ShowDialog() != DialogResult.OK) return;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "All files (*.*)|*.*";
            if (sfd.ShowDialog() != DialogResult.OK) return;

            ConvertFile(ofd.FileName, sfd.FileName);
        }

        private void ConvertFile(string source, string dest)
        {
            string text = File.ReadAllText(source);
            // The converted text replaces any existing destination file.
            File.WriteAllText(dest, clsTextTricks.ConvertWithScript(text, FrmTextTricks.ScriptPath(cboScript.Text)));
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
            cboScript = new ComboBox();
            lblInfo = new Label();
            label1 = new Label();
            btnConvert = new Button();
            SuspendLayout();

            label1.AutoSize = true;
            label1.Location = new Point(4, 4);
            label1.Name = "label1";
            label1.Size = new Size(34, 13);
            label1.TabIndex = 0;
            label1.Text = "Script";

            cboScript.DropDownStyle = ComboBoxStyle.DropDownList;
            cboScript.FormattingEnabled = true;
            cboScript.Location = new Point(60, 0);
            cboScript.Name = "cboScript";
            cboScript.Size = new Size(200, 21);
            cboScript.TabIndex = 1;
            cboScript.SelectedIndexChanged += cboScript_SelectedIndexChanged;

            btnConvert.Location = new Point(270, 0);
            btnConvert.Name = "btnConvert";
            btnConvert.Size = new Size(100, 23);
            btnConvert.TabIndex = 2;
            btnConvert.Text = "Convert file";
            btnConvert.UseVisualStyleBackColor = true;
            btnConvert.Click += btnConvert_Click;

            lblInfo.Location = new Point(4, 28);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(366, 60);
            lblInfo.TabIndex = 3;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(374, 92);
            Controls.Add(label1);
            Controls.Add(cboScript);
            Controls.Add(btnConvert);
            Controls.Add(lblInfo);
            Name = "FrmFileConverter";
            Text = "File Converter";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
