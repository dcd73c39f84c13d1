/*
 * Runs a wizard that splits a PST file. Each step is a user control swapped into leftPanel, and
 * the help panel beside it is pointed at a matching XML file. Control moves from source selection
 * to split options, then details, then status, through events each page raises: Next, Previous,
 * Cancel, Start and ComparePST. MainForm handles them and builds the following page. Choices are
 * read back from the source page's radio buttons and from ObjectHolder.subSplitOptionText. The
 * split run stores its output folder and compare table in fields that the compare handler reads
 * later.
 */
namespace QUARENOR.SplitPST
{
    using PrinoVex.Gadgets;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public partial class MainForm : Form
    {
        /// <summary>
        /// Designer container; Dispose releases it together with the components it holds.
        /// </summary>
        private IContainer components;
        public ToolStripMenuItem mnuFile;
        public ToolStripMenuItem mnuFileOpen;
        public ToolStripMenuItem mnuExit;
        public ToolStripMenuItem mnuHelp;
        public ToolStripMenuItem mnuContents;
        public ToolStripMenuItem mnuAbout;
        private TableLayoutPanel MainTableLayoutPanel;
        private PictureBox HeaderPictureBox;
        private ToolStrip MainToolStrip;
        private TableLayoutPanel BottomTableLayoutPanel;
        private ToolStripButton OpenToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton ActivateToolStripButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton ExitToolStripButton;
        internal Panel CheatSheetPanel;
        public MenuStrip menuStrip1;
        public ToolStripMenuItem fileMenuItem;
        public ToolStripMenuItem openMenuItem;
        public ToolStripMenuItem exitMenuItem;
        public ToolStripMenuItem helpMenuItem;
        public ToolStripMenuItem aboutMenuItem;
        private ToolStripButton OpentoolStripBtn;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton ActivatetoolStripBtn;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton ExittoolStripBtn;
        internal Panel leftPanel;
        private ToolStripMenuItem activateToolStripMenuItem;
		private ToolStripMenuItem registerComponentToolStripMenuItem; 

        /// <summary>
        /// Wizard pages and help panel, created lazily as the user moves forward. The source page
        /// and help panel are made once in MainForm_Load; the option and details pages are rebuilt
        /// on each Next.
        /// </summary>
        private CheatSheetHelp m_CheatSheetControl;
        private SelectSourcePST m_SelectSourcePSTControl;
        private Split_Option m_SplitOptionControl;
        private PSTDetails m_PstDetailsControl;
        private SelectFolders m_SelectFoldersControl;
        private SplitStatus m_SplitStatusControl;
        private SplitByYear m_SplitByYearControl;
        /// <summary>
        /// Null until a split branch in m_PstDetailsControl_Start assigns it; while it is null, the
        /// compare handler does nothing.
        /// </summary>
        private DataTable m_ComparePST;

        /// <summary>
        /// Empty until Start sets it to the per-run output folder, which ends with a backslash.
        /// </summary>
        string m_destPSTPath;
        /// <summary>
        /// Session taken from the source page after OpenPST; the date and year splits receive it.
        /// </summary>
        Redemption.RDOSession m_objMainFormSession;

        /// <summary>
        /// Standard designer dispose: managed components are released only on an explicit Dispose,
        /// then the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The destination path is cleared before InitializeComponent so the field is never null.
        /// formName runs after it because it touches designer-created items.
        /// </summary>
        public MainForm()
        {
            m_destPSTPath = "";
            InitializeComponent();
            formName();
        }

        /// <summary>
        /// Sets the title from the licence check. A full version also disables both activation
        /// entry points. Any exception is swallowed, leaving the designer's title and enabled items
        /// in place.
        /// </summary>
        private void formName()
        {
            try
            {
               if(!Util.IsFullVersion())
               {
                   this.Text = "QUARENOR Split Magic v2.3 - Demo Version";
               }
               else
               {
                   Application.DoEvents();
                   this.Text = "QUARENOR Split Magic v2.3 - Full Version";
                   ActivatetoolStripBtn.Enabled = false;
                   activateToolStripMenuItem.Enabled = false;
               }
            }
            catch
            {
            }
        }
		/// <summary>
		/// Adds two extended window style bits to whatever the base form requests, so each handle
		/// this form creates carries them.
		/// </summary>
		protected override CreateParams CreateParams
        {
            get
            {
                CreateParams handleParam = base.CreateParams;

                handleParam.ExStyle |= 0x02000000;
                handleParam.ExStyle |= 0x00080000;
                return handleParam;
            }
        }

        #region Load

        /// <summary>
        /// Builds the help panel and the first wizard page. The source page's Next and Cancel are
        /// wired here once, because that instance is reused for the whole session.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Application.DoEvents();
            
            m_CheatSheetControl = new CheatSheetHelp();
            m_CheatSheetControl.Dock = DockStyle.Fill;
            // Application.StartupPath has no trailing separator, so "\XML\..." is appended with
            // its leading backslash.
            m_CheatSheetControl.ContentsXMLPath = Application.StartupPath + "\\XML\\SelectSourcePST.xml";
            CheatSheetPanel.Controls.Add(m_CheatSheetControl);
            Application.DoEvents();
            
            m_SelectSourcePSTControl = new SelectSourcePST();
            m_SelectSourcePSTControl.Dock = DockStyle.Fill;
            m_SelectSourcePSTControl.Next += new SelectSourcePST.OnNext(selectSourcePstObj_Next);
            m_SelectSourcePSTControl.Cancel += new SelectSourcePST.OnCancel(selectSourcePstObj_Cancel);
            Application.DoEvents();
            // Clearing leftPanel first keeps exactly one wizard page hosted at a time; every
            // navigation handler below repeats this clear-then-add pattern.
            leftPanel.Controls.Clear();
            leftPanel.Controls.Add(m_SelectSourcePSTControl);
            m_SelectSourcePSTControl.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Next on the source page. It builds a fresh options page for the chosen split type, wires
        /// its events, and shows it. Any failure is logged and the source page stays visible.
        /// </summary>
        void selectSourcePstObj_Next()
        {
            try
            {
                Application.DoEvents();
                // May leave m_SplitOptionControl null on the first pass if no option was checked;
                // the lines below would then throw and land in the catch.
                createSplitPSTObjectControl();
                m_SplitOptionControl.Dock = DockStyle.Fill;
                m_SplitOptionControl.Next += new Split_Option.OnNext(m_SplitOptionControl_Next);
                m_SplitOptionControl.Previous += new Split_Option.OnPrevious(m_SplitOptionControl_Previous);
                m_SplitOptionControl.Cancel += new Split_Option.OnCancel(m_SplitOptionControl_Cancel);
                m_SplitOptionControl.Dock = DockStyle.Fill;
                Application.DoEvents();
                // Opening another source is blocked while later pages are shown;
                // m_SplitOptionControl_Previous turns both entry points back on.
                openMenuItem.Enabled = false;
                OpentoolStripBtn.Enabled = false;
                leftPanel.Controls.Clear();
                leftPanel.Controls.Add(m_SplitOptionControl);
                m_CheatSheetControl.UpdateHelpPanel(Application.StartupPath + "\\XML\\ApplySubSplitOption.xml");
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  selectSourcePstObj_Next    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        void selectSourcePstObj_Cancel()
        {
            Close();
        }

        /// <summary>
        /// Cancel on the options page. Only a Yes answer returns to the source page; No leaves the
        /// options page showing.
        /// </summary>
        void m_SplitOptionControl_Cancel()
        {
            try
            {
                if (Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Are you sure, You like to close this wizard ?", Choice.YESNO, IconType.QUESTION) == DialogResult.Yes)
                {
                    // The source page instance is reused, so its selections from before are still
                    // there.
                    m_SelectSourcePSTControl.Dock = DockStyle.Fill;
                    Application.DoEvents();
                    leftPanel.Controls.Clear();
                    leftPanel.Controls.Add(m_SelectSourcePSTControl);
                    m_CheatSheetControl.UpdateHelpPanel(Application.StartupPath + "\\XML\\SelectSourcePST.xml");
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  m_SplitOptionControl_Cancel    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Back from the options page. The options instance is not disposed here; the next Next
        /// replaces it.
        /// </summary>
        void m_SplitOptionControl_Previous()
        {
            try
            {
                Application.DoEvents();
                // Recreates the source page only if it is missing; a page made here would have no
                // Next or Cancel handlers attached.
                if (m_SelectSourcePSTControl == null)
                {
                    m_SelectSourcePSTControl = new SelectSourcePST();
                }
                m_SelectSourcePSTControl.Dock = DockStyle.Fill;
                openMenuItem.Enabled = true;
                OpentoolStripBtn.Enabled = true;
                leftPanel.Controls.Clear();
                Application.DoEvents();
                leftPanel.Controls.Add(m_SelectSourcePSTControl);
                m_CheatSheetControl.UpdateHelpPanel(Application.StartupPath + "\\XML\\SelectSourcePST.xml");
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  m_SplitOptionControl_Previous    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Next on the options page. For a selected-folder split, the folder names are gathered
        /// first so ObjectHolder.subSplitOptionText is set before the details page and the split
        /// read it.
        /// </summary>
        void m_SplitOptionControl_Next()
        {
            try 
            {
                // m_SelectFoldersControl exists only if the SelectedFolder event fired; otherwise
                // getSelectedFolderNames hits null and logs it.
                if (m_SelectSourcePSTControl.rbtnSplitSelFolder.Checked)
                {
                    getSelectedFolderNames();
                }
                Application.DoEvents();
                // A new details page is built on every Next, so it always reflects the current
                // source and options. The one it replaces is released.
                if (m_PstDetailsControl != null)
                {
                    m_PstDetailsControl.Dispose();
                }
                m_PstDetailsControl = new PSTDetails(m_SelectSourcePSTControl.m_SourcePSTFilePath, m_SelectSourcePSTControl.m_OutlookFormat, m_SplitOptionControl.m_DestinationPath, m_SplitOptionControl.m_splitOption);
                m_PstDetailsControl.Dock = DockStyle.Fill;
                m_PstDetailsControl.Previous += new PSTDetails.OnPrevious(m_PstDetailsControl_Previous);
                m_PstDetailsControl.Cancel += new PSTDetails.OnCancel(m_PstDetailsControl_Cancel);
                m_PstDetailsControl.Start += new PSTDetails.OnStart(m_PstDetailsControl_Start);
                m_PstDetailsControl.Dock = DockStyle.Fill;
                Application.DoEvents();
                leftPanel.Controls.Clear();
                leftPanel.Controls.Add(m_PstDetailsControl);
                m_CheatSheetControl.UpdateHelpPanel(Application.StartupPath +  "\\XML\\PSTDetails.xml");
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  m_SplitOptionControl_Next    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Raised by an options page made for SplitOption.SelectedFolder. It builds a folder tree
        /// over the already-open source store and hosts it inside the options page.
        /// </summary>
        void m_SplitOptionControl_SelectedFolder()
        {
            try
            {
                Application.DoEvents();
                // Clearing first drops any earlier tree, so repeated events show only the newest
                // one.
                m_SplitOptionControl.selectionBasedCtrlPanel.Controls.Clear();
                m_SelectFoldersControl = new SelectFolders(m_SelectSourcePSTControl.m_ObjRDOSession,m_SelectSourcePSTControl.m_ObjSourceStore, m_SelectSourcePSTControl.m_SourcePSTFilePath);
                // Fills the tree before it is added, so it appears already populated.
                m_SelectFoldersControl.PopulateTree();
                Application.DoEvents();
                m_SelectSourcePSTControl.Dock = DockStyle.Fill;
                m_SplitOptionControl.selectionBasedCtrlPanel.Visible = true;
                m_SplitOptionControl.selectionBasedCtrlPanel.Controls.Add(m_SelectFoldersControl);
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  selectSourcePstObj_Next    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Cancel on the details page. After Yes, it returns to the source page; the options page
        /// is left undisposed until the next Next replaces it.
        /// </summary>
        void m_PstDetailsControl_Cancel()
        {
            if (Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Are you sure, You like to close this wizard ?", Choice.YESNO, IconType.QUESTION) == DialogResult.Yes)
            {
                Application.DoEvents();
                m_SelectSourcePSTControl.Dock = DockStyle.Fill;
                leftPanel.Controls.Clear();
                leftPanel.Controls.Add(m_SelectSourcePSTControl);
                m_CheatSheetControl.UpdateHelpPanel(Application.StartupPath + "\\XML\\SelectSourcePST.xml");
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Back from details. It reshows the existing options page, so the user's option values
        /// survive.
        /// </summary>
        void m_PstDetailsControl_Previous()
        {
            Application.DoEvents();
            leftPanel.Controls.Clear();
            leftPanel.Controls.Add(m_SplitOptionControl);
            m_CheatSheetControl.UpdateHelpPanel(Application.StartupPath + "\\XML\\ApplySubSplitOption.xml");
            Application.DoEvents();
        }

        /// <summary>
        /// Start on the details page. It opens the source PST, fixes the output folder, shows the
        /// status page, then runs the split chosen on the source page synchronously on the UI
        /// thread. The split object's compare table is kept for m_SplitStatusControl_ComparePST.
        /// Any error is logged and rethrown to the details page that raised Start.
        /// </summary>
        void m_PstDetailsControl_Start()
        {
            bool Unicode = false;
            try
            {
                Application.DoEvents();
                // Only shows a notice; this method does not itself limit how many items are split.
                if (!Util.IsFullVersion())
                {
                    Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Demo Version will Split First 50 Mails.", Choice.OK, PrinoVex.Gadgets.IconType.INFORMATION);
                }
                // Cleared before OpenPST so a failed open cannot leave a session from an earlier
                // run in the field.
                m_objMainFormSession = null;
                // Must come before the session and store are read below, because those members are
                // filled by opening the PST.
                m_SelectSourcePSTControl.OpenPST();
                Application.DoEvents();
                m_objMainFormSession = m_SelectSourcePSTControl.m_ObjRDOSession;
                // Output root chosen on the options page; the line below appends the timestamped
                // run folder to it.
                m_destPSTPath = m_SplitOptionControl.m_DestinationPath;
                // Each run writes into a new subfolder stamped to the second, e.g.
                // "D:\Out\QUARENOR_SplitPST_2024_03_05_14_07_09\", so earlier output is not
                // overwritten. The trailing backslash lets "ComparePST.csv" be appended directly.
                m_destPSTPath = m_destPSTPath + "\\QUARENOR_SplitPST_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + "\\";
                Application.DoEvents();
                // Built after the run folder is known because the status page is given both the
                // source path (read through the PST store interface) and the destination.
                m_SplitStatusControl = new SplitStatus(((Redemption.IRDOPstStore)m_SelectSourcePSTControl.m_ObjSourceStore).PstPath, m_destPSTPath);
                m_SplitStatusControl.ComparePST += new SplitStatus.OnComparePST(m_SplitStatusControl_ComparePST);
                m_SplitStatusControl.Cancel += new SplitStatus.OnCancel(m_SplitStatusControl_Cancel);
                Application.DoEvents();
                m_SplitStatusControl.Dock = DockStyle.Fill;
                leftPanel.Controls.Clear();
                leftPanel.Controls.Add(m_SplitStatusControl);
                m_CheatSheetControl.UpdateHelpPanel(Application.StartupPath + "\\XML\\ProgressReport.xml");
                // Selects between the Unicode and the older PST format for the output files.
                if (m_SelectSourcePSTControl.rbtnUnicodeFormat.Checked)
                {
                    Unicode = true;
                }
                else
                {
                    Unicode = false;
                }

                // Exactly one of these three branches runs, in this order. With none of them
                // checked, no split is made, m_ComparePST keeps its earlier value, and the status
                // page still shows.
                if (m_SelectSourcePSTControl.rbtnSplitBiDate.Checked)
                {
                    Application.DoEvents();
                    ObjectHolder.m_objLogFile.Debug("***** Split PST :: By Date *****");
                    // Parsed with the current culture; text that does not parse throws a
                    // FormatException, which the catch logs and rethrows.
                    DateTime date = DateTime.Parse(ObjectHolder.subSplitOptionText);
                    SplitByDate splitDate = new SplitByDate(m_SplitStatusControl);
                    splitDate.SplitOld(date, m_SelectSourcePSTControl.m_ObjSourceStore, m_destPSTPath, Unicode, m_objMainFormSession);
                    m_ComparePST = splitDate.m_objCompareTable;
                }
                else if (m_SelectSourcePSTControl.rbtnSplitbyYearly.Checked)
                {
                    Application.DoEvents();
                    ObjectHolder.m_objLogFile.Debug("***** Split PST :: By Year *****");
                    // Expects two years joined by a hyphen. For example, "2010 - 2012" gives
                    // Year[0] = "2010" and Year[1] = "2012", and Year[1] is passed first. Text
                    // without a hyphen makes Year[1] throw.
                    string[] Year = ObjectHolder.subSplitOptionText.Split('-');
                    m_SplitByYearControl = new SplitByYear(m_SplitStatusControl);
                    // The source page decides which of the two yearly routines is used.
                    if (!m_SelectSourcePSTControl.OldMethod)
                    {
                        m_SplitByYearControl.splitByYearly(m_destPSTPath, Unicode, Year[1].Trim(), Year[0].Trim(), m_SelectSourcePSTControl.m_ObjSourceStore, m_objMainFormSession);
                    }
                    else
                    {
                        m_SplitByYearControl.splitByYearlyOldFormat(m_destPSTPath, Unicode, Year[1].Trim(), Year[0].Trim(), m_SelectSourcePSTControl.m_ObjSourceStore, m_objMainFormSession);
                    }
                    m_ComparePST = m_SplitByYearControl.m_objCompareTable;
                }
                else if (m_SelectSourcePSTControl.rbtnSplitBySize.Checked)
                {

                    Application.DoEvents();
                    ObjectHolder.m_objLogFile.Debug("***** Split PST :: By Size *****");
                    // The first space-separated token must be an integer. For example, "512 ..."
                    // gives size 512, while a non-numeric token throws in Convert.ToInt32.
                    string[] MB = ObjectHolder.subSplitOptionText.Split(' ');
                    SplitBySize splitsize = new SplitBySize(m_SplitStatusControl);
                    int size = Convert.ToInt32(MB[0].Trim());
                    long sizeSplit;
                    // Worked numbers: 256 gives 256 * 1024 = 262144, and after the 265 subtraction
                    // below, 261879. Size 2 takes the other branch: 2 * 1024 * 1024 = 2097152,
                    // then 2096887.
                    if (size == 256 || size == 512)
                    {
                        sizeSplit = size * 1024;  // to convert MB into KB for seperate PST
                    }
                    else
                    {
                        sizeSplit = size * 1024 * 1024;
                    }
                    // A fixed 265 is taken off whichever value was computed above.
                    sizeSplit = sizeSplit - 265;
                    Application.DoEvents();
                    // The size split takes its session straight from the source page; this is the
                    // same object stored in m_objMainFormSession.
                    splitsize.splitBySize(m_destPSTPath, sizeSplit, Unicode, m_SelectSourcePSTControl.m_ObjSourceStore, m_SelectSourcePSTControl.m_ObjRDOSession);
                    m_ComparePST = splitsize.m_objCompareTable;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  m_PstDetailsControl_Start    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
                // Rethrown after logging, so the details page's Start raiser sees the failure too.
                throw ex;
            }
        }

        /// <summary>
        /// Cancel on the status page. After Yes, it returns to the source page; the status page and
        /// m_ComparePST from the finished run remain.
        /// </summary>
        void m_SplitStatusControl_Cancel()
        {
            if (Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Are you sure, You like to close this wizard ?", Choice.YESNO, IconType.QUESTION) == DialogResult.Yes)
            {
                Application.DoEvents();
                m_SelectSourcePSTControl.Dock = DockStyle.Fill;
                leftPanel.Controls.Clear();
                leftPanel.Controls.Add(m_SelectSourcePSTControl);
                m_CheatSheetControl.UpdateHelpPanel(Application.StartupPath + "\\XML\\SelectSourcePST.xml");
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Opens the compare CSV in the run folder. With m_ComparePST still null, nothing happens
        /// and no file is written.
        /// </summary>
        void m_SplitStatusControl_ComparePST()
        {
            try
            {
                // Nothing happens until a split has produced a compare table. If the CSV already
                // exists it is opened as-is; otherwise it is written first. xdg-open opens it with
                // the program associated with .csv: Mono's own shell execute never hands the file on.
                if (m_ComparePST != null) 
                {
                    Application.DoEvents();
                    if (System.IO.File.Exists(m_destPSTPath + "ComparePST.csv"))
                    {
                        // The path is quoted so spaces survive, and backslashes become forward
                        // slashes. For example, "D:\Out\Run\ComparePST.csv" is passed as
                        // "D:/Out/Run/ComparePST.csv".
                        Process.Start("xdg-open", "\"" + (m_destPSTPath + "ComparePST.csv").Replace('\\', '/') + "\"");
                    }
                    else
                    {
                        m_SplitStatusControl.ComparePstView(m_ComparePST, m_destPSTPath + "ComparePST.csv");
                        Process.Start("xdg-open", "\"" + (m_destPSTPath + "ComparePST.csv").Replace('\\', '/') + "\"");
                    }
                }
               
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  m_SplitStatusControl_ComparePST    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
                throw ex;
            }
        }

        #endregion Load

        #region Selection Based Control

        /// <summary>
        /// The first checked option wins. If none is checked, m_SplitOptionControl keeps its
        /// previous instance; on the first pass it is null, so VisibilityCheck throws and the error
        /// is logged. A new instance is made on every Next, so the handlers attached by the caller
        /// go to a fresh control and never pile up; the one it replaces is released.
        /// </summary>
        void createSplitPSTObjectControl()
        {
            // Kept so the old options page can be released once a different one has been created.
            Split_Option previousSplitOptionControl = m_SplitOptionControl;
            try
            {
                Application.DoEvents();
                if (m_SelectSourcePSTControl.rbtnSplitBiDate.Checked)
                {
                    m_SplitOptionControl = new Split_Option(SplitOption.Date);
                }
                else if (m_SelectSourcePSTControl.rbtnSplitBiYearly.Checked)
                {
                    m_SplitOptionControl = new Split_Option(SplitOption.BiYear);
                }
                else if (m_SelectSourcePSTControl.rbtnSplitByFolder.Checked)
                {
                    m_SplitOptionControl = new Split_Option(SplitOption.Folder);
                }
                else if (m_SelectSourcePSTControl.rbtnSplitBySize.Checked)
                {
                    m_SplitOptionControl = new Split_Option(SplitOption.Size);
                }
                else if (m_SelectSourcePSTControl.rbtnSplitbyYearly.Checked)
                {
                    m_SplitOptionControl = new Split_Option(SplitOption.Year);
                }
                else if (m_SelectSourcePSTControl.rbtnSplitSelFolder.Checked)
                {
                    Application.DoEvents();
                    m_SplitOptionControl = new Split_Option(SplitOption.SelectedFolder);
                    m_SplitOptionControl.SelectedFolder += new Split_Option.OnSelectedFolder(m_SplitOptionControl_SelectedFolder);
                    
                }
                Application.DoEvents();
                // The identity check skips disposal when no branch matched, since
                // m_SplitOptionControl then still points at the previous instance.
                if (previousSplitOptionControl != null && previousSplitOptionControl != m_SplitOptionControl)
                {
                    previousSplitOptionControl.Dispose();
                }
                // Runs after the old page is disposed; any exception from it is only logged, and
                // the caller goes on to wire and show the page.
                m_SplitOptionControl.VisibilityCheck();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  createSplitPSTObjectControl    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Joins the names of the chosen folders with commas, e.g. names "Inbox" and "Sent" give
        /// "Inbox,Sent". Hashtable order is not defined, so the order of the names can vary. With
        /// no folders chosen, ObjectHolder.subSplitOptionText is left unchanged.
        /// </summary>
        void getSelectedFolderNames()
        {
            // Starts null; concatenating null with a string yields just the string, so the first
            // name has no leading text.
            string subSplitOptionText = null;
            try
            {
                Application.DoEvents();
                // With an empty table the shared text is not touched, so a value from an earlier
                // run stays in force.
                if (m_SelectFoldersControl.m_FolderPathHashTable.Count > 0)
                {
                    foreach (System.Collections.DictionaryEntry item in m_SelectFoldersControl.m_FolderPathHashTable)
                    {
                        subSplitOptionText = subSplitOptionText + item.Value.ToString() + ",";
                    }
                    if (subSplitOptionText.Length > 0)
                    {
                        // Drops the trailing comma added after the last name.
                        subSplitOptionText = subSplitOptionText.Substring(0, subSplitOptionText.Length - 1);
                    }
                    Application.DoEvents();
                    ObjectHolder.subSplitOptionText  = subSplitOptionText;
                }
            }
            catch(Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "MainForm    ->  getSelectedFolderNames    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }
        #endregion

        #region Click Event

        /// <summary>
        /// All Open entry points end in the source page's own file dialog, so the chosen path is
        /// stored on that page.
        /// </summary>
        private void OpenToolStripButton_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            m_SelectSourcePSTControl.OpenFileDialog();
        }

        private void mnuFileOpen_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            m_SelectSourcePSTControl.OpenFileDialog();
        }

        /// <summary>
        /// Shows the shared about dialog with the product name and version string.
        /// </summary>
        private void mnuAbout_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            Util.ShowAboutUs("QUARENOR", "QUARENOR Split Magic", "v2.3", "www.quarenor.com");
        }

        /// <summary>
        /// Activation goes through the shared Util helper; this form does not refresh its title or
        /// disable the activate items afterwards.
        /// </summary>
        private void ActivateToolStripButton_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            Util.ActivateProduct("QUARENOR", "QUARENOR Split Magic");
        }

        /// <summary>
        /// The second menu strip and toolstrip forward to the first set's handlers, passing null
        /// sender and args that those handlers never read.
        /// </summary>
        private void openMenuItem_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            mnuFileOpen_Click(null, null);
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            Close();
        }

        private void aboutMenuItem_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            mnuAbout_Click(null, null);
        }

        /// <summary>
        /// Forwards to the main activation handler, as activateToolStripMenuItem_Click does.
        /// </summary>
        private void ActivatetoolStripBtn_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            ActivateToolStripButton_Click(null, null);
        }

        private void ExittoolStripBtn_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            Close();
        }

        private void OpentoolStripBtn_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            mnuFileOpen_Click(null, null);
        }

        /// <summary>
        /// Asks first; a Yes leads to Close, which raises FormClosing and its own prompt.
        /// </summary>
        private void formClose()
        {
            Application.DoEvents();
            if (Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Are you sure, You like to close this wizard ?", Choice.YESNO, IconType.QUESTION) == DialogResult.Yes)
            {
                Close();
            }
        }

        /// <summary>
        /// Every close path, including Exit, the first page's Cancel and the window's close box,
        /// passes through here. Answering No sets e.Cancel and keeps the form open.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Application.DoEvents();
            if (Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Are you sure, you like to close this application ?", Choice.YESNO, IconType.INFORMATION) == DialogResult.No)
            {
                e.Cancel = true;
                Application.DoEvents();
            }
        }

        #endregion

		/// <summary>
		/// Same activation path as the toolbar button; formName disables this item in the full
		/// version.
		/// </summary>
		private void activateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.DoEvents();
            ActivateToolStripButton_Click(null, null);
        }

        /// <summary>
        /// Hands component registration to the shared Util helper under the product name; no result
        /// is checked here.
        /// </summary>
        private void registerComponentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Util.RegisterOutlookComponent("QUARENOR", "QUARENOR Split Magic");
        }
    }
}
