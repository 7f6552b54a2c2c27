/*
 * Evaluates the typed text with DataTable.Compute and shows the result as text in the label; Enter
 * acts like the = button.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DorteTec
{
    /// <summary>
    /// Works out a typed expression, such as (2+3)*4, with DataTable.Compute.
    /// </summary>
    public class FrmCalc : Form
    {
        private TextBox txtExpression;
        private Button btnEquals;
        private Label lblResult;
        private IContainer components = null;

        public FrmCalc()
        {
            InitializeComponent();
            ThemeUtil.ThemeUi(this);
        }

        private void btnEquals_Click(object sender, EventArgs e)
        {
            try
            {
                // A fresh table with an empty filter involves no rows, so only literals and
                // operators can be evaluated.
                lblResult.Text = new DataTable().Compute(txtExpression.Text, "").ToString();
            }
            catch (Exception ex)
            {
                // Bad input goes to ThemeUtil.ErrCatch and leaves the previous result shown.
                ThemeUtil.ErrCatch(ex);
            }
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
            txtExpression = new TextBox();
            btnEquals = new Button();
            lblResult = new Label();
            SuspendLayout();

            txtExpression.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtExpression.Location = new Point(0, 0);
            txtExpression.Name = "txtExpression";
            txtExpression.Size = new Size(220, 20);
            txtExpression.TabIndex = 0;

            btnEquals.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnEquals.Location = new Point(224, 0);
            btnEquals.Name = "btnEquals";
            btnEquals.Size = new Size(36, 21);
            btnEquals.TabIndex = 1;
            btnEquals.Text = "=";
            btnEquals.UseVisualStyleBackColor = true;
            btnEquals.Click += btnEquals_Click;

            lblResult.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblResult.Location = new Point(4, 28);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(256, 20);
            lblResult.TabIndex = 2;

            AcceptButton = btnEquals;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(262, 52);
            Controls.Add(txtExpression);
            Controls.Add(btnEquals);
            Controls.Add(lblResult);
            Name = "FrmCalc";
            Text = "Calculator";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
