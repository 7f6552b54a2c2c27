namespace DorteTec
{
    partial class FrmOsk
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmOsk));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cboOsk = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboRender = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboButtonSize = new System.Windows.Forms.ComboBox();
            this.btnJump = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(0, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(590, 338);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // cboOsk
            // 
            this.cboOsk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboOsk.FormattingEnabled = true;
            this.cboOsk.Location = new System.Drawing.Point(130, -1);
            this.cboOsk.Name = "cboOsk";
            this.cboOsk.Size = new System.Drawing.Size(109, 21);
            this.cboOsk.Sorted = true;
            this.cboOsk.TabIndex = 2;
            this.cboOsk.SelectedIndexChanged += new System.EventHandler(this.cboOsk_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(73, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Keyboard";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(243, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Render";
            // 
            // cboRender
            // 
            this.cboRender.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRender.FormattingEnabled = true;
            this.cboRender.Items.AddRange(new object[] {
            "0 - Auto",
            "1 - System",
            "2 - BMP Raster"});
            this.cboRender.Location = new System.Drawing.Point(299, -1);
            this.cboRender.Name = "cboRender";
            this.cboRender.Size = new System.Drawing.Size(115, 21);
            this.cboRender.TabIndex = 4;
            this.cboRender.SelectedIndexChanged += new System.EventHandler(this.cboRender_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(417, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "ButtonSz";
            // 
            // cboButtonSize
            // 
            this.cboButtonSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboButtonSize.FormattingEnabled = true;
            this.cboButtonSize.Items.AddRange(new object[] {
            "16",
            "20",
            "24",
            "32",
            "40",
            "56"});
            this.cboButtonSize.Location = new System.Drawing.Point(473, -1);
            this.cboButtonSize.Name = "cboButtonSize";
            this.cboButtonSize.Size = new System.Drawing.Size(53, 21);
            this.cboButtonSize.TabIndex = 6;
            this.cboButtonSize.SelectedIndexChanged += new System.EventHandler(this.cboButtonSize_SelectedIndexChanged);
            // 
            // btnJump
            // 
            this.btnJump.Location = new System.Drawing.Point(0, -1);
            this.btnJump.Name = "btnJump";
            this.btnJump.Size = new System.Drawing.Size(31, 21);
            this.btnJump.TabIndex = 8;
            this.btnJump.Text = "◁◁";
            this.btnJump.UseVisualStyleBackColor = true;
            this.btnJump.Click += new System.EventHandler(this.btnJump_Click);
            // 
            // FrmOsk
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 367);
            this.Controls.Add(this.btnJump);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboButtonSize);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboRender);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cboOsk);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmOsk";
            this.Text = "Onscreen Keyboard";
            this.SizeChanged += new System.EventHandler(this.FrmOsk_SizeChanged);
            this.Shown += new System.EventHandler(this.FrmOsk_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ComboBox cboOsk;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboRender;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboButtonSize;
        private System.Windows.Forms.Button btnJump;
    }
}
