/*
 * Collects a source path and two radio-button choices and checks them on Next. Only after that
 * does it open the file through Redemption, so later pages find m_ObjRDOSession and
 * m_ObjSourceStore already set. The host reads the public radio buttons and fields once Next
 * fires. Next is raised only when the checks and the open both succeed; any failure shows an alert
 * and keeps the page.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrinoVex.Gadgets;
using Redemption;

namespace QUARENOR.SplitPST
{
    /// <summary>
    /// Wizard page 1: the source file, its format and the split option. Next checks the file and
    /// the option, then opens the source store for the pages that follow.
    /// </summary>
    public class SelectSourcePST : UserControl
    {
        public delegate void OnNext();
        public delegate void OnCancel();
        public event OnNext Next;
        public event OnCancel Cancel;

        public string m_SourcePSTFilePath;
        public string m_OutlookFormat;
        public RDOSession m_ObjRDOSession;
        public RDOPstStore m_ObjSourceStore;

        private Label lblSourcePST;
        private TextBox txtSourcePST;
        private Button btnBrowse;
        private GroupBox grpFormat;
        public RadioButton rbtnUnicodeFormat;
        private RadioButton rbtnAnsiFormat;
        private GroupBox grpSplitOption;
        public RadioButton rbtnSplitBiDate;
        public RadioButton rbtnSplitbyYearly;
        public RadioButton rbtnSplitBiYearly;
        public RadioButton rbtnSplitBySize;
        public RadioButton rbtnSplitByFolder;
        public RadioButton rbtnSplitSelFolder;
        private Button btnNext;
        private Button btnCancel;

        public SelectSourcePST()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The older file format splits by year with Restrict rather than search folders.
        /// </summary>
        public bool OldMethod
        {
            // InitializeComponent checks Unicode by default, so this stays false until the user
            // picks the other format.
            get { return !rbtnUnicodeFormat.Checked; }
        }

        public void OpenFileDialog()
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Filter = Message.PSTFileDialogFilter;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The path is stored here as well, but btnNext_Click reads the text box again,
                    // so a path typed over the browsed one wins.
                    m_SourcePSTFilePath = dialog.FileName;
                    txtSourcePST.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Logs the chosen file on in a new session.
        /// </summary>
        public void OpenPST()
        {
            m_ObjRDOSession = new RDOSession();
            // Each call makes a new session and replaces the references from any earlier call. The
            // store's display name is the file name without its extension, e.g.
            // C:\mail\archive.pst gives archive.
            m_ObjSourceStore = m_ObjRDOSession.LogonPstStore(m_SourcePSTFilePath, rbtnUnicodeFormat.Checked ? rdoMsgFileFormat.rdoMsgFileUnicode : rdoMsgFileFormat.rdoMsgFileAnsi, Path.GetFileNameWithoutExtension(m_SourcePSTFilePath));
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // Trimmed so that spaces around a typed path do not make File.Exists fail.
                m_SourcePSTFilePath = txtSourcePST.Text.Trim();
                if (!File.Exists(m_SourcePSTFilePath))
                {
                    Util.ShowAlert(Message.CompanyName, Message.ProductName, Message.PSTFileError, Choice.OK, IconType.ERROR);
                    return;
                }
                // Only the split group is checked here, because the format group starts with one
                // button checked.
                if (!grpSplitOption.Controls.OfType<RadioButton>().Any(option => option.Checked))
                {
                    Util.ShowAlert(Message.CompanyName, Message.ProductName, Message.PSTSplitOptionError, Choice.OK, IconType.ERROR);
                    return;
                }
                // Holds the display text of the chosen format, the same strings the two format
                // buttons show.
                m_OutlookFormat = rbtnUnicodeFormat.Checked ? Message.NewOutlookFormat : Message.OldOutlookFormat;
                OpenPST();
            }
            catch (Exception ex)
            {
                // An error from opening the store is logged with its stack trace and gets the same
                // alert as a missing file, and Next is not raised.
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SelectSourcePST    ->  btnNext_Click    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
                Util.ShowAlert(Message.CompanyName, Message.ProductName, Message.PSTFileError, Choice.OK, IconType.ERROR);
                return;
            }
            // Reached only when the checks pass and OpenPST returns, so handlers of Next can use
            // the open store.
            Next();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void InitializeComponent()
        {
            this.lblSourcePST = new System.Windows.Forms.Label();
            this.txtSourcePST = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.grpFormat = new System.Windows.Forms.GroupBox();
            this.rbtnUnicodeFormat = new System.Windows.Forms.RadioButton();
            this.rbtnAnsiFormat = new System.Windows.Forms.RadioButton();
            this.grpSplitOption = new System.Windows.Forms.GroupBox();
            this.rbtnSplitBiDate = new System.Windows.Forms.RadioButton();
            this.rbtnSplitbyYearly = new System.Windows.Forms.RadioButton();
            this.rbtnSplitBiYearly = new System.Windows.Forms.RadioButton();
            this.rbtnSplitBySize = new System.Windows.Forms.RadioButton();
            this.rbtnSplitByFolder = new System.Windows.Forms.RadioButton();
            this.rbtnSplitSelFolder = new System.Windows.Forms.RadioButton();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpFormat.SuspendLayout();
            this.grpSplitOption.SuspendLayout();
            this.SuspendLayout();

            this.lblSourcePST.AutoSize = true;
            this.lblSourcePST.Location = new System.Drawing.Point(12, 16);
            this.lblSourcePST.Name = "lblSourcePST";
            this.lblSourcePST.Text = "Source PST File :";

            this.txtSourcePST.Location = new System.Drawing.Point(15, 36);
            this.txtSourcePST.Name = "txtSourcePST";
            this.txtSourcePST.Size = new System.Drawing.Size(400, 20);
            this.txtSourcePST.TabIndex = 0;

            this.btnBrowse.Location = new System.Drawing.Point(425, 34);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);

            this.grpFormat.Controls.Add(this.rbtnUnicodeFormat);
            this.grpFormat.Controls.Add(this.rbtnAnsiFormat);
            this.grpFormat.Location = new System.Drawing.Point(15, 70);
            this.grpFormat.Name = "grpFormat";
            this.grpFormat.Size = new System.Drawing.Size(485, 50);
            this.grpFormat.TabIndex = 2;
            this.grpFormat.TabStop = false;
            this.grpFormat.Text = "PST Format";

            this.rbtnUnicodeFormat.AutoSize = true;
            this.rbtnUnicodeFormat.Checked = true;
            this.rbtnUnicodeFormat.Location = new System.Drawing.Point(12, 20);
            this.rbtnUnicodeFormat.Name = "rbtnUnicodeFormat";
            this.rbtnUnicodeFormat.Text = Message.NewOutlookFormat;

            this.rbtnAnsiFormat.AutoSize = true;
            this.rbtnAnsiFormat.Location = new System.Drawing.Point(240, 20);
            this.rbtnAnsiFormat.Name = "rbtnAnsiFormat";
            this.rbtnAnsiFormat.Text = Message.OldOutlookFormat;

            this.grpSplitOption.Controls.Add(this.rbtnSplitBiDate);
            this.grpSplitOption.Controls.Add(this.rbtnSplitbyYearly);
            this.grpSplitOption.Controls.Add(this.rbtnSplitBiYearly);
            this.grpSplitOption.Controls.Add(this.rbtnSplitBySize);
            this.grpSplitOption.Controls.Add(this.rbtnSplitByFolder);
            this.grpSplitOption.Controls.Add(this.rbtnSplitSelFolder);
            this.grpSplitOption.Location = new System.Drawing.Point(15, 130);
            this.grpSplitOption.Name = "grpSplitOption";
            this.grpSplitOption.Size = new System.Drawing.Size(485, 110);
            this.grpSplitOption.TabIndex = 3;
            this.grpSplitOption.TabStop = false;
            this.grpSplitOption.Text = "Split Option";

            this.rbtnSplitBiDate.AutoSize = true;
            this.rbtnSplitBiDate.Location = new System.Drawing.Point(12, 20);
            this.rbtnSplitBiDate.Name = "rbtnSplitBiDate";
            this.rbtnSplitBiDate.Text = Message.SelectSubDateLabel;

            this.rbtnSplitbyYearly.AutoSize = true;
            this.rbtnSplitbyYearly.Location = new System.Drawing.Point(12, 48);
            this.rbtnSplitbyYearly.Name = "rbtnSplitbyYearly";
            this.rbtnSplitbyYearly.Text = Message.YearlyLabel;

            this.rbtnSplitBiYearly.AutoSize = true;
            this.rbtnSplitBiYearly.Location = new System.Drawing.Point(12, 76);
            this.rbtnSplitBiYearly.Name = "rbtnSplitBiYearly";
            this.rbtnSplitBiYearly.Text = Message.BiYearlyLabel;

            this.rbtnSplitBySize.AutoSize = true;
            this.rbtnSplitBySize.Location = new System.Drawing.Point(240, 20);
            this.rbtnSplitBySize.Name = "rbtnSplitBySize";
            this.rbtnSplitBySize.Text = Message.SelectSubSizeLabel;

            this.rbtnSplitByFolder.AutoSize = true;
            this.rbtnSplitByFolder.Location = new System.Drawing.Point(240, 48);
            this.rbtnSplitByFolder.Name = "rbtnSplitByFolder";
            this.rbtnSplitByFolder.Text = Message.FolderLabel;

            this.rbtnSplitSelFolder.AutoSize = true;
            this.rbtnSplitSelFolder.Location = new System.Drawing.Point(240, 76);
            this.rbtnSplitSelFolder.Name = "rbtnSplitSelFolder";
            this.rbtnSplitSelFolder.Text = Message.SelectSubFolderLabel;

            this.btnNext.Location = new System.Drawing.Point(344, 260);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 4;
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);

            this.btnCancel.Location = new System.Drawing.Point(425, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSourcePST);
            this.Controls.Add(this.txtSourcePST);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.grpFormat);
            this.Controls.Add(this.grpSplitOption);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Name = "SelectSourcePST";
            this.Size = new System.Drawing.Size(520, 300);
            this.grpFormat.ResumeLayout(false);
            this.grpFormat.PerformLayout();
            this.grpSplitOption.ResumeLayout(false);
            this.grpSplitOption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
