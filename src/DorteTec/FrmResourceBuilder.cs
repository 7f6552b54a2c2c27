/*
 * Saves every entry of AppCore.WordArray to a chosen file, proposing res/cfg and the first-run
 * file name as defaults. Each entry has every variable named in its score list set empty, using
 * the entry's own splitter, before it is written as one line.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Writes the word list in use as the example words that first-run setup appends
    /// (res/cfg/BootstrapWordlist.csv), with every score emptied so the words start as pending.
    /// </summary>
    public class FrmResourceBuilder : Form
    {
        private Label label1;
        private Button btnBuild;
        private IContainer components = null;

        public FrmResourceBuilder()
        {
            InitializeComponent();
            ThemeUtil.ThemeUi(this);
        }

        private void btnBuild_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Word lists (*.csv)|*.csv|All files (*.*)|*.*";
            sfd.InitialDirectory = FilePaths.PathFix(AppCore.respath + "\\cfg");
            sfd.FileName = "BootstrapWordlist.csv";
            if (sfd.ShowDialog() != DialogResult.OK) return;

            WriteWordlist(sfd.FileName);
        }

        private void WriteWordlist(string filen)
        {
            // Passing false truncates an existing file instead of appending to it.
            StreamWriter sw = new StreamWriter(filen, false);
            for (int i = 0; i <= AppCore.MaxData; i++)
            {
                string line = AppCore.WordArray[i];
                string scores = AppCore.GetScoreVars(line);
                string splitter = AppCore.GetSplitter(line);
                // Each item the splitter yields from the score list names a variable. SetVar
                // clears that variable in the line, so the written line keeps its words but
                // carries no scores.
                for (int j = 0; j <= StringSplitter.CountItems(scores, splitter); j++)
                {
                    line = AppCore.SetVar(line, StringSplitter.GetItem(scores, splitter, j), "");
                }
                sw.WriteLine(line);
            }
            sw.Close();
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
            label1 = new Label();
            btnBuild = new Button();
            SuspendLayout();

            label1.Location = new Point(4, 4);
            label1.Name = "label1";
            label1.Size = new Size(300, 40);
            label1.TabIndex = 0;
            label1.Text = "Saves the word list, with its scores emptied, as the example words of first-run setup.";

            btnBuild.Location = new Point(4, 48);
            btnBuild.Name = "btnBuild";
            btnBuild.Size = new Size(100, 23);
            btnBuild.TabIndex = 1;
            btnBuild.Text = "Build";
            btnBuild.UseVisualStyleBackColor = true;
            btnBuild.Click += btnBuild_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(308, 76);
            Controls.Add(label1);
            Controls.Add(btnBuild);
            Name = "FrmResourceBuilder";
            Text = "Resource Builder";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
