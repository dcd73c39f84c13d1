/*
 * Shows the source and destination once, then takes progress, folder and item updates from the
 * split code while it runs. Each public update method calls itself again through Invoke when it is
 * called from another thread. At the end, HideProgressBar enables Compare, and its click raises
 * ComparePST. ComparePstView writes the report through CSVReport.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace QUARENOR.SplitPST
{
    /// <summary>
    /// The status page of a running split. The split classes call it from their worker threads
    /// too, so each update is handed to the control's own thread.
    /// </summary>
    public class SplitStatus : UserControl
    {
        public delegate void OnComparePST();
        public delegate void OnCancel();
        public event OnComparePST ComparePST;
        public event OnCancel Cancel;

        private Label lblSourcePST;
        private Label lblDestinationPath;
        private Label lblPstName;
        private Label lblFolderName;
        private Label lblFolderCount;
        private Label lblItemCount;
        private ProgressBar progressBar;
        private Button btnCompare;
        private Button btnCancel;

        public SplitStatus(string sourcePstPath, string destinationPath)
        {
            InitializeComponent();
            lblSourcePST.Text = "Source PST File : " + sourcePstPath;
            lblDestinationPath.Text = "Destination Path : " + destinationPath;
        }

        public void UpdateProgressBarValue(int percent)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the worker waits until the UI thread has set the
                // value. Because the same method is passed back, the second call takes the direct
                // path below.
                Invoke(new Action<int>(UpdateProgressBarValue), percent);
                return;
            }
            // Values above Maximum are clamped, e.g. 130 with the default Maximum of 100 shows
            // 100.
            progressBar.Value = Math.Min(percent, progressBar.Maximum);
        }

        public void UpdateLabelText(string pstName, long folderCount, string folderName)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string, long, string>(UpdateLabelText), pstName, folderCount, folderName);
                return;
            }
            // UpdateItemCntByDate also writes the folder label, so the last call of either method
            // decides which folder is shown.
            lblPstName.Text = "PST File : " + pstName;
            lblFolderCount.Text = "Folders : " + folderCount;
            lblFolderName.Text = "Folder : " + folderName;
        }

        public void UpdateItemCntByDate(long itemCount, string folderName, string pstName)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<long, string, string>(UpdateItemCntByDate), itemCount, folderName, pstName);
                return;
            }
            // Leaves the PST and folder-count labels as UpdateLabelText last set them.
            lblItemCount.Text = "Items : " + itemCount;
            lblFolderName.Text = "Folder : " + folderName;
        }

        /// <summary>
        /// The end of a run: the bar goes and Compare can write the report.
        /// </summary>
        public void HideProgressBar(DataTable compareTable, string csvPath)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<DataTable, string>(HideProgressBar), compareTable, csvPath);
                return;
            }
            // Compare stays disabled from InitializeComponent until this runs, so the report can
            // be asked for only after a run ends.
            progressBar.Visible = false;
            btnCompare.Enabled = true;
        }

        public void ComparePstView(DataTable compareTable, string csvPath)
        {
            // Makes a new CSVReport on each call and writes the table to csvPath. No control is
            // touched here, so this method has no Invoke hand-off.
            new CSVReport().CreateCSVfile(compareTable, csvPath);
        }

        private void btnCompare_Click(object sender, EventArgs e)
        {
            // The host's ComparePST handler decides when ComparePstView is called and with which
            // table and path.
            ComparePST();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void InitializeComponent()
        {
            this.lblSourcePST = new System.Windows.Forms.Label();
            this.lblDestinationPath = new System.Windows.Forms.Label();
            this.lblPstName = new System.Windows.Forms.Label();
            this.lblFolderName = new System.Windows.Forms.Label();
            this.lblFolderCount = new System.Windows.Forms.Label();
            this.lblItemCount = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnCompare = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblSourcePST.AutoSize = true;
            this.lblSourcePST.Location = new System.Drawing.Point(12, 12);
            this.lblSourcePST.Name = "lblSourcePST";

            this.lblDestinationPath.AutoSize = true;
            this.lblDestinationPath.Location = new System.Drawing.Point(12, 40);
            this.lblDestinationPath.Name = "lblDestinationPath";

            this.lblPstName.AutoSize = true;
            this.lblPstName.Location = new System.Drawing.Point(12, 80);
            this.lblPstName.Name = "lblPstName";

            this.lblFolderName.AutoSize = true;
            this.lblFolderName.Location = new System.Drawing.Point(12, 108);
            this.lblFolderName.Name = "lblFolderName";

            this.lblFolderCount.AutoSize = true;
            this.lblFolderCount.Location = new System.Drawing.Point(12, 136);
            this.lblFolderCount.Name = "lblFolderCount";

            this.lblItemCount.AutoSize = true;
            this.lblItemCount.Location = new System.Drawing.Point(12, 164);
            this.lblItemCount.Name = "lblItemCount";

            this.progressBar.Location = new System.Drawing.Point(15, 200);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(485, 23);

            this.btnCompare.Enabled = false;
            this.btnCompare.Location = new System.Drawing.Point(344, 260);
            this.btnCompare.Name = "btnCompare";
            this.btnCompare.Size = new System.Drawing.Size(75, 23);
            this.btnCompare.TabIndex = 0;
            this.btnCompare.Text = "Compare";
            this.btnCompare.Click += new System.EventHandler(this.btnCompare_Click);

            this.btnCancel.Location = new System.Drawing.Point(425, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSourcePST);
            this.Controls.Add(this.lblDestinationPath);
            this.Controls.Add(this.lblPstName);
            this.Controls.Add(this.lblFolderName);
            this.Controls.Add(this.lblFolderCount);
            this.Controls.Add(this.lblItemCount);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.btnCompare);
            this.Controls.Add(this.btnCancel);
            this.Name = "SplitStatus";
            this.Size = new System.Drawing.Size(520, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
