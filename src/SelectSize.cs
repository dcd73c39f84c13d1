/*
 * A small control with a dropdown of split sizes, where "256" and "512" are read as megabytes and
 * "1" to "4" as gigabytes. Changing the selection updates the unit label to match.
 */
using System;
using System.Windows.Forms;

namespace QUARENOR.SplitPST
{
    public class SelectSize : UserControl
    {
        private System.ComponentModel.IContainer components;
        public Label lblFolderMB;
        private Panel SelectPSTSizePanel;
        internal ComboBox txtFolderSize;

        public SelectSize()
        {
            InitializeComponent();
            // Picks "256" as the default. This fires SelectedIndexChanged, which leaves the label
            // at "(MB)".
            txtFolderSize.SelectedIndex = 0;
        }

        private void txtFolderSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            Application.DoEvents();
            // Indices 0 and 1 are the megabyte sizes. For example, index 2 ("1") shows "(GB)",
            // meaning 1 GB.
            if (txtFolderSize.SelectedIndex > 1)
            {
                lblFolderMB.Text = "(GB)";
            }
            else
            {
                lblFolderMB.Text = "(MB)";
            }
        }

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
            this.SelectPSTSizePanel = new System.Windows.Forms.Panel();
            this.txtFolderSize = new System.Windows.Forms.ComboBox();
            this.lblFolderMB = new System.Windows.Forms.Label();
            this.SelectPSTSizePanel.SuspendLayout();
            this.SuspendLayout();

            this.SelectPSTSizePanel.BackColor = System.Drawing.Color.Transparent;
            this.SelectPSTSizePanel.Controls.Add(this.txtFolderSize);
            this.SelectPSTSizePanel.Controls.Add(this.lblFolderMB);
            this.SelectPSTSizePanel.Location = new System.Drawing.Point(0, 0);
            this.SelectPSTSizePanel.Margin = new System.Windows.Forms.Padding(0);
            this.SelectPSTSizePanel.Name = "SelectPSTSizePanel";
            this.SelectPSTSizePanel.Size = new System.Drawing.Size(137, 26);
            this.SelectPSTSizePanel.TabIndex = 86;
            
            this.txtFolderSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.txtFolderSize.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFolderSize.FormattingEnabled = true;
            this.txtFolderSize.Items.AddRange(new object[] {
            "256",
            "512",
            "1",
            "2",
            "3",
            "4"});
            this.txtFolderSize.Location = new System.Drawing.Point(3, 2);
            this.txtFolderSize.Name = "txtFolderSize";
            this.txtFolderSize.Size = new System.Drawing.Size(95, 21);
            this.txtFolderSize.TabIndex = 86;
            this.txtFolderSize.SelectedIndexChanged += new System.EventHandler(this.txtFolderSize_SelectedIndexChanged);

            this.lblFolderMB.AutoSize = true;
            this.lblFolderMB.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFolderMB.ForeColor = System.Drawing.Color.Red;
            this.lblFolderMB.Location = new System.Drawing.Point(101, 3);
            this.lblFolderMB.Name = "lblFolderMB";
            this.lblFolderMB.Size = new System.Drawing.Size(34, 13);
            this.lblFolderMB.TabIndex = 88;
            this.lblFolderMB.Text = "(MB)";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.SelectPSTSizePanel);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SelectSize";
            this.Size = new System.Drawing.Size(139, 26);
            this.SelectPSTSizePanel.ResumeLayout(false);
            this.SelectPSTSizePanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
