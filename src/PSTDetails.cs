/*
 * Fills read-only labels once, from the constructor arguments and from
 * ObjectHolder.subSplitOptionText. Each button click becomes one of three events, and the host
 * that handles them decides where the wizard goes.
 */
using System;
using System.Windows.Forms;

namespace QUARENOR.SplitPST
{
    /// <summary>
    /// Wizard page 3: what the split will run on, before Start.
    /// </summary>
    public class PSTDetails : UserControl
    {
        public delegate void OnPrevious();
        public delegate void OnCancel();
        public delegate void OnStart();
        public event OnPrevious Previous;
        public event OnCancel Cancel;
        public event OnStart Start;

        private Label lblTitle;
        private Label lblSourcePST;
        private Label lblOutlookFormat;
        private Label lblDestinationPath;
        private Label lblSplitOption;
        private Label lblSplitOptionText;
        private Button btnPrevious;
        private Button btnStart;
        private Button btnCancel;

        public PSTDetails(string sourcePath, string outlookFormat, string destinationPath, string splitOption)
        {
            InitializeComponent();
            lblSourcePST.Text = "Source PST File : " + sourcePath;
            lblOutlookFormat.Text = "PST Format : " + outlookFormat;
            lblDestinationPath.Text = "Destination Path : " + destinationPath;
            lblSplitOption.Text = "Split Option : " + splitOption;
            // This value is read only here, so the option page must set subSplitOptionText before
            // this page is built. A later change to it is not shown.
            lblSplitOptionText.Text = ObjectHolder.subSplitOptionText;
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // The page does no navigation itself; the host's handler for Previous decides what
            // happens.
            Previous();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            Start();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// Only lblSplitOptionText has a fixed size without AutoSize, so a long option text, such
        /// as several folder names, wraps inside a 488 by 80 area.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblSourcePST = new System.Windows.Forms.Label();
            this.lblOutlookFormat = new System.Windows.Forms.Label();
            this.lblDestinationPath = new System.Windows.Forms.Label();
            this.lblSplitOption = new System.Windows.Forms.Label();
            this.lblSplitOptionText = new System.Windows.Forms.Label();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(12, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "PST Details";

            this.lblSourcePST.AutoSize = true;
            this.lblSourcePST.Location = new System.Drawing.Point(12, 50);
            this.lblSourcePST.Name = "lblSourcePST";

            this.lblOutlookFormat.AutoSize = true;
            this.lblOutlookFormat.Location = new System.Drawing.Point(12, 80);
            this.lblOutlookFormat.Name = "lblOutlookFormat";

            this.lblDestinationPath.AutoSize = true;
            this.lblDestinationPath.Location = new System.Drawing.Point(12, 110);
            this.lblDestinationPath.Name = "lblDestinationPath";

            this.lblSplitOption.AutoSize = true;
            this.lblSplitOption.Location = new System.Drawing.Point(12, 140);
            this.lblSplitOption.Name = "lblSplitOption";

            this.lblSplitOptionText.Location = new System.Drawing.Point(12, 170);
            this.lblSplitOptionText.Name = "lblSplitOptionText";
            this.lblSplitOptionText.Size = new System.Drawing.Size(488, 80);

            this.btnPrevious.Location = new System.Drawing.Point(263, 260);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 23);
            this.btnPrevious.TabIndex = 0;
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);

            this.btnStart.Location = new System.Drawing.Point(344, 260);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 23);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);

            this.btnCancel.Location = new System.Drawing.Point(425, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblSourcePST);
            this.Controls.Add(this.lblOutlookFormat);
            this.Controls.Add(this.lblDestinationPath);
            this.Controls.Add(this.lblSplitOption);
            this.Controls.Add(this.lblSplitOptionText);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnCancel);
            this.Name = "PSTDetails";
            this.Size = new System.Drawing.Size(520, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
