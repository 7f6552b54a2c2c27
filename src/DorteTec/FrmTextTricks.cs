/*
 * Converts the upper text box with the script picked from res/tt and shows the result in the lower
 * one. ListScripts and ScriptPath are public so that the file converter lists and locates scripts
 * the same way. Picking a script shows its info text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Runs a text-tricks script from res/tt over typed text.
    /// </summary>
    public class FrmTextTricks : Form
    {
        private TextBox txtSource;
        private TextBox txtResult;
        private ComboBox cboScript;
        private Label lblInfo;
        private Label label1;
        private Button btnConvert;
        private IContainer components = null;

        public FrmTextTricks()
        {
            InitializeComponent();
            ListScripts(cboScript);
            ThemeUtil.ThemeUi(this);
        }

        /// <summary>
        /// Lists the scripts in res/tt without folder and extension and selects the first.
        /// </summary>
        public static void ListScripts(ComboBox cbo)
        {
            // Only *.tt files are listed, each shown by its bare name; ScriptPath later joins
            // respath, tt and that name plus .tt back into a path.
            foreach (string sf in Directory.GetFiles(FilePaths.PathFix(AppCore.respath + FilePaths.slash + "tt"), "*.tt"))
            {
                cbo.Items.Add(Path.GetFileNameWithoutExtension(sf));
            }
            // With no scripts, nothing is selected, so no selection event fires and the info label
            // stays empty.
            if (cbo.Items.Count > 0)
            {
                cbo.SelectedIndex = 0;
            }
        }

        public static string ScriptPath(string script)
        {
            return AppCore.respath + FilePaths.slash + "tt" + FilePaths.slash + script + ".tt";
        }

        private void cboScript_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblInfo.Text = clsTextTricks.GetNfo(ScriptPath(cboScript.Text));
        }

        private void btnConvert_Click(object sender, EventArgs e)
        {
            clsTextTricks.TextTricksReset();
            // The whole source text is converted in one call, and the output replaces the result
            // box.
            txtResult.Text = clsTextTricks.ConvertWithScript(txtSource.Text, ScriptPath(cboScript.Text));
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
            txtSource = new TextBox();
            txtResult = new TextBox();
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
            btnConvert.Size = new Size(80, 23);
            btnConvert.TabIndex = 2;
            btnConvert.Text = "Convert";
            btnConvert.UseVisualStyleBackColor = true;
            btnConvert.Click += btnConvert_Click;

            lblInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblInfo.Location = new Point(4, 28);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(500, 40);
            lblInfo.TabIndex = 3;

            txtSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSource.Location = new Point(0, 72);
            txtSource.Multiline = true;
            txtSource.Name = "txtSource";
            txtSource.ScrollBars = ScrollBars.Both;
            txtSource.Size = new Size(504, 130);
            txtSource.TabIndex = 4;

            txtResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtResult.Location = new Point(0, 208);
            txtResult.Multiline = true;
            txtResult.Name = "txtResult";
            txtResult.ScrollBars = ScrollBars.Both;
            txtResult.Size = new Size(504, 130);
            txtResult.TabIndex = 5;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(508, 342);
            Controls.Add(label1);
            Controls.Add(cboScript);
            Controls.Add(btnConvert);
            Controls.Add(lblInfo);
            Controls.Add(txtSource);
            Controls.Add(txtResult);
            Name = "FrmTextTricks";
            Text = "Text Tricks";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
