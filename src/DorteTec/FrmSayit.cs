/*
 * Speaks the typed text through sayitmod when Say is clicked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Reads typed text aloud through sayitmod.
    /// </summary>
    public class FrmSayit : Form
    {
        private TextBox txtSay;
        private Button btnSay;
        private IContainer components = null;

        public FrmSayit()
        {
            InitializeComponent();
            ThemeUtil.ThemeUi(this);
        }

        private void btnSay_Click(object sender, EventArgs e)
        {
            // The text passes through speedspeek first, and only its result reaches sayit,
            // together with the option pause.
            sayitmod.sayit(sayitmod.speedspeek(txtSay.Text), "pause");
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
            txtSay = new TextBox();
            btnSay = new Button();
            SuspendLayout();

            txtSay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtSay.Location = new Point(0, 0);
            txtSay.Multiline = true;
            txtSay.Name = "txtSay";
            txtSay.ScrollBars = ScrollBars.Vertical;
            txtSay.Size = new Size(300, 100);
            txtSay.TabIndex = 0;

            btnSay.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnSay.Location = new Point(224, 104);
            btnSay.Name = "btnSay";
            btnSay.Size = new Size(76, 23);
            btnSay.TabIndex = 1;
            btnSay.Text = "Say";
            btnSay.UseVisualStyleBackColor = true;
            btnSay.Click += btnSay_Click;

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(302, 130);
            Controls.Add(txtSay);
            Controls.Add(btnSay);
            Name = "FrmSayit";
            Text = "Text to Speech";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
