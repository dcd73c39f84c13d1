/*
 * Defines the split options and the wizard page that collects the settings of one chosen option
 * plus a destination folder. The page is built for a single SplitOption, and the host calls
 * VisibilityCheck to set its labels and reveal that option's input control. For SelectedFolder,
 * VisibilityCheck also raises the SelectedFolder event after showing the public
 * selectionBasedCtrlPanel. On Next, a blank destination stops with an alert; otherwise the
 * option's value is written as text to the shared ObjectHolder.subSplitOptionText before the Next
 * event fires, so handlers read it there. Previous and Cancel only raise their events.
 */
using System;
using System.Windows.Forms;
using PrinoVex.Gadgets;

namespace QUARENOR.SplitPST
{
    public enum SplitOption
    {
        Date,
        BiYear,
        /// <summary>
        /// Folder has no case of its own in either switch, so it takes both default branches: only
        /// Message.FolderLabel is shown and the option text is left empty.
        /// </summary>
        Folder,
        Size,
        Year,
        /// <summary>
        /// In btnNext_Click this also falls to the default branch, so its option text is empty.
        /// </summary>
        SelectedFolder
    }

    /// <summary>
    /// Wizard page 2: the chosen option's own control and the destination folder. Next leaves
    /// the option in ObjectHolder.subSplitOptionText in the form MainForm parses.
    /// </summary>
    public class Split_Option : UserControl
    {
        public delegate void OnNext();
        public delegate void OnPrevious();
        public delegate void OnCancel();
        public delegate void OnSelectedFolder();
        public event OnNext Next;
        public event OnPrevious Previous;
        public event OnCancel Cancel;
        public event OnSelectedFolder SelectedFolder;

        /// <summary>
        /// Set only in btnNext_Click; once Next is raised it holds a trimmed, non-empty path.
        /// </summary>
        public string m_DestinationPath;
        /// <summary>
        /// The option as the details page shows it, e.g. "By Date".
        /// </summary>
        public string m_splitOption;
        /// <summary>
        /// Fixed at construction, so a page serves exactly one option; another option needs a new
        /// page.
        /// </summary>
        private readonly SplitOption m_option;

        private Label lblSplitOption;
        private Label lblSelect;
        private DateTimePicker dtpSelectDate;
        private SelectYear selectYear;
        private SelectSize selectSize;
        public Panel selectionBasedCtrlPanel;
        private Label lblDestination;
        private TextBox txtDestination;
        private Button btnBrowse;
        private Button btnPrevious;
        private Button btnNext;
        private Button btnCancel;

        public Split_Option(SplitOption option)
        {
            m_option = option;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the labels and the control of the option; the Selected Folder(s) option asks
        /// for its folder tree through SelectedFolder.
        /// </summary>
        public void VisibilityCheck()
        {
            // Controls are only ever made visible here, never hidden; since InitializeComponent
            // starts every option control hidden, one call shows at most one of them.
            switch (m_option)
            {
                case SplitOption.Date:
                    showOption(Message.SelectSubDateLabel, Message.SelectDateLabel, dtpSelectDate);
                    break;
                case SplitOption.Year:
                    // Year and BiYear share selectYear and leave the second label empty; only the
                    // header text differs.
                    showOption(Message.YearlyLabel, "", selectYear);
                    break;
                case SplitOption.BiYear:
                    showOption(Message.BiYearlyLabel, "", selectYear);
                    break;
                case SplitOption.Size:
                    showOption(Message.SelectSubSizeLabel, Message.SelectSizeLabel, selectSize);
                    break;
                case SplitOption.SelectedFolder:
                    showOption(Message.SelectSubFolderLabel, Message.SelectFolderLabel, selectionBasedCtrlPanel);
                    // Raised directly, so a handler must be attached before VisibilityCheck runs
                    // for this option.
                    SelectedFolder();
                    break;
                default:
                    showOption(Message.FolderLabel, "", null);
                    break;
            }
        }

        private void showOption(string splitOption, string selectLabel, Control optionControl)
        {
            // The header text doubles as the option's display value, e.g.
            // Message.SelectSubDateLabel for Date.
            m_splitOption = splitOption;
            lblSplitOption.Text = splitOption;
            lblSelect.Text = selectLabel;
            if (optionControl != null)
            {
                optionControl.Visible = true;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // On Cancel the text box keeps whatever it held.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txtDestination.Text = dialog.SelectedPath;
                }
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Trimming makes a whitespace-only path count as empty; the alert then returns without
            // touching the option text or raising Next.
            m_DestinationPath = txtDestination.Text.Trim();
            if (m_DestinationPath.Length == 0)
            {
                Util.ShowAlert(Message.CompanyName, Message.ProductName, Message.DestinationPathError, Choice.OK, IconType.ERROR);
                return;
            }
            switch (m_option)
            {
                case SplitOption.Date:
                    // ToShortDateString follows the current culture, so the same date can become
                    // "15/11/2012" on one machine and "11/15/2012" on another.
                    ObjectHolder.subSplitOptionText = dtpSelectDate.Value.ToShortDateString();
                    break;
                case SplitOption.Year:
                case SplitOption.BiYear:
                    // Two selected years give e.g. "2010 - 2012"; a combo box with nothing
                    // selected adds nothing, which leaves text like " - 2012".
                    ObjectHolder.subSplitOptionText = selectYear.cbxMinYear.SelectedItem + " - " + selectYear.cbxMaxYear.SelectedItem;
                    break;
                case SplitOption.Size:
                    // The selected size and the label's text, joined by one space.
                    ObjectHolder.subSplitOptionText = selectSize.txtFolderSize.SelectedItem + " " + selectSize.lblFolderMB.Text;
                    break;
                default:
                    // Clearing the shared text keeps a value from an earlier page from reaching
                    // the next step.
                    ObjectHolder.subSplitOptionText = string.Empty;
                    break;
            }
            // Raised only after subSplitOptionText is written, so handlers always see this page's
            // value; a handler must be attached.
            Next();
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            Previous();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        /// <summary>
        /// The date picker and the size control share location (130, 40) and the year control
        /// overlaps them; this works because VisibilityCheck shows at most one.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSplitOption = new System.Windows.Forms.Label();
            this.lblSelect = new System.Windows.Forms.Label();
            this.dtpSelectDate = new System.Windows.Forms.DateTimePicker();
            this.selectYear = new QUARENOR.SplitPST.SelectYear();
            this.selectSize = new QUARENOR.SplitPST.SelectSize();
            this.selectionBasedCtrlPanel = new System.Windows.Forms.Panel();
            this.lblDestination = new System.Windows.Forms.Label();
            this.txtDestination = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.lblSplitOption.AutoSize = true;
            this.lblSplitOption.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSplitOption.Location = new System.Drawing.Point(12, 12);
            this.lblSplitOption.Name = "lblSplitOption";

            this.lblSelect.AutoSize = true;
            this.lblSelect.Location = new System.Drawing.Point(12, 44);
            this.lblSelect.Name = "lblSelect";

            this.dtpSelectDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpSelectDate.Location = new System.Drawing.Point(130, 40);
            this.dtpSelectDate.Name = "dtpSelectDate";
            this.dtpSelectDate.Size = new System.Drawing.Size(137, 20);
            this.dtpSelectDate.Visible = false;

            this.selectYear.Location = new System.Drawing.Point(12, 40);
            this.selectYear.Name = "selectYear";
            this.selectYear.Visible = false;

            this.selectSize.Location = new System.Drawing.Point(130, 40);
            this.selectSize.Name = "selectSize";
            this.selectSize.Visible = false;

            this.selectionBasedCtrlPanel.AutoScroll = true;
            this.selectionBasedCtrlPanel.Location = new System.Drawing.Point(15, 66);
            this.selectionBasedCtrlPanel.Name = "selectionBasedCtrlPanel";
            this.selectionBasedCtrlPanel.Size = new System.Drawing.Size(485, 150);
            this.selectionBasedCtrlPanel.Visible = false;

            this.lblDestination.AutoSize = true;
            this.lblDestination.Location = new System.Drawing.Point(12, 226);
            this.lblDestination.Name = "lblDestination";
            this.lblDestination.Text = "Destination Path :";

            this.txtDestination.Location = new System.Drawing.Point(130, 223);
            this.txtDestination.Name = "txtDestination";
            this.txtDestination.Size = new System.Drawing.Size(289, 20);
            this.txtDestination.TabIndex = 0;

            this.btnBrowse.Location = new System.Drawing.Point(425, 221);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);

            this.btnPrevious.Location = new System.Drawing.Point(263, 260);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(75, 23);
            this.btnPrevious.TabIndex = 2;
            this.btnPrevious.Text = "< Previous";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);

            this.btnNext.Location = new System.Drawing.Point(344, 260);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 3;
            this.btnNext.Text = "Next >";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);

            this.btnCancel.Location = new System.Drawing.Point(425, 260);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSplitOption);
            this.Controls.Add(this.lblSelect);
            this.Controls.Add(this.dtpSelectDate);
            this.Controls.Add(this.selectYear);
            this.Controls.Add(this.selectSize);
            this.Controls.Add(this.selectionBasedCtrlPanel);
            this.Controls.Add(this.lblDestination);
            this.Controls.Add(this.txtDestination);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Name = "Split_Option";
            this.Size = new System.Drawing.Size(520, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
