using Redemption;
using PrinoVex;
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace QUARENOR.SplitPST
{
    class SplitBySize
    {
        #region Global Variables

        /// <summary>
        /// Destination directory, set by the worker thread; PST file names and the ComparePST.csv
        /// report name are appended to it directly.
        /// </summary>
        string m_destFolderPath;
        /// <summary>
        /// Both are in kilobytes. m_lCurrentPSTSize sums the sizes of items copied into the current
        /// PST, and m_lSizeToSplit is the limit it is compared against.
        /// </summary>
        long m_lCurrentPSTSize = 0, m_lSizeToSplit = 0;
        /// <summary>
        /// Number of the PST being filled; it forms both the file name PST_n and the matching
        /// column name in m_objCompareTable.
        /// </summary>
        int m_iPstCnt = 1;
        RDOPstStore m_objSourceStore;
        /// <summary>
        /// Store of the PST being filled; createNewPst replaces it on each rollover.
        /// </summary>
        RDOPstStore m_objDestFolderStore;
        /// <summary>
        /// Folder that receives copied items. findFolder, addFolders and assignDestFolder all
        /// overwrite it, and after a rollover it must be resolved again in the new store.
        /// </summary>
        RDOFolder2 m_objDestFolder;
        /// <summary>
        /// Session owning m_objDestFolderStore; findFolder resolves destination paths through it.
        /// </summary>
        RDOSession m_objRDOSession;
        /// <summary>
        /// Session the source store came from; findFolder uses it to read each source folder's
        /// DefaultItemType by path.
        /// </summary>
        RDOSession m_objSourceRDOSession;
        /// <summary>
        /// Total folders below the IPM root and folders visited so far; together they give the
        /// progress percentage.
        /// </summary>
        int m_iTotalFoldCnt = 0;
        int m_iFoldCnt = 0;
        string m_folderName = "", m_pstName = "", m_foldParentText;
        ArrayList m_subFolderList = new ArrayList();
        /// <summary>
        /// PST names already opened; createNewPst empties a store's top-level folders only the
        /// first time it sees a name.
        /// </summary>
        ArrayList m_pstList = new ArrayList();
        string m_CurrentPSTPath;
        SplitStatus SplitStatusControl;
        UtilFunctions m_UtilFunctionControl;
        /// <summary>
        /// Read by updateProgressBarValue whenever the percent event is raised.
        /// </summary>
        int m_percent; //for progress bar
        bool rootflag = false;
        /// <summary>
        /// Counts items handed out across all folders, starting at 1; when the full-version check
        /// returns false, the item loop stops once this passes 50.
        /// </summary>
        int m_demoCnt = 1;

        /// <summary>
        /// Default of 5, replaced by the MaxThread app setting when it parses.
        /// </summary>
        int MAX_THREADS = 5;
        ManualResetEvent m_ResetEvent;
        /// <summary>
        /// Serialises additions to the destination folder, updates of the running size and the
        /// switch to a new PST.
        /// </summary>
        Object m_LockObject = new Object();
        int itemCount = 0;

        /// <summary>
        /// Gets one int column per PST, named like the PST, and is passed with the ComparePST.csv
        /// path when the split finishes.
        /// </summary>
        internal DataTable m_objCompareTable;
        int m_MailFeed = 0;

        #endregion

        #region Constructor

        /// <summary>
        /// Subscribes this instance's own handlers to its events, so raising a private handler
        /// field forwards the current field values to the status control.
        /// </summary>
        public SplitBySize(SplitStatus f_SplitStatusControl)
        {
            m_objCompareTable = new DataTable();
            this.SplitStatusControl = f_SplitStatusControl;
            this.m_UtilFunctionControl = new UtilFunctions();
            this.percentEvent += new PercentIncrement(updateProgressBarValue);
            this.labelEvent += new LabelUpdate(updateLabels);
            this.hideProgressBarEvent += new OnHideProgressBar(SplitBySize_hideProgressBarEvent);
            this.itemCntByDateEvent += new UpdateItemCountByDate(incrementItemCountByDate);
        }

        #endregion

        #region Events

        private event PercentIncrement percentEventHandler;
        /// <summary>
        /// The add and remove accessors lock on the instance. The worker raises the event by
        /// calling the private backing field after checking it for null; the other three events
        /// follow the same pattern.
        /// </summary>
        public event PercentIncrement percentEvent
        {
            add
            {
                lock (this)
                {
                    percentEventHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    percentEventHandler -= value;
                }
            }
        }

        private event LabelUpdate labelEventHandler;
        public event LabelUpdate labelEvent
        {
            add
            {
                lock (this)
                {
                    labelEventHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    labelEventHandler -= value;
                }
            }
        }

        private event OnHideProgressBar hideProgressBarEventHandler;
        public event OnHideProgressBar hideProgressBarEvent
        {
            add
            {
                lock (this)
                {
                    hideProgressBarEventHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    hideProgressBarEventHandler -= value;
                }
            }
        }

        private event UpdateItemCountByDate itemCntByDateEventHandler;
        public event UpdateItemCountByDate itemCntByDateEvent
        {
            add
            {
                lock (this)
                {
                    itemCntByDateEventHandler += value;
                }
            }
            remove
            {
                lock (this)
                {
                    itemCntByDateEventHandler -= value;
                }
            }
        }

        #endregion

        #region RDO Functions

        /// <summary>
        /// Handler for itemCntByDateEvent: passes the index reported by SplitBySizeThreadPool,
        /// together with the destination folder and PST names, to the status control.
        /// </summary>
        public void incrementItemCountByDate(long itemCnt, string folderName, string pstName)
        {
            SplitStatusControl.UpdateItemCntByDate(itemCnt, folderName, pstName);
        }

        /// <summary>
        /// for updating the progress bar on completion of process.
        /// </summary>
        void SplitBySize_hideProgressBarEvent()
        {
            try
            {
                // The report path is the destination directory plus ComparePST.csv; the table was
                // filled column by column as each PST was completed.
                SplitStatusControl.HideProgressBar(this.m_objCompareTable, this.m_destFolderPath + @"ComparePST.csv");
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBySize    ->  " + "SplitBySize_hideProgressBarEvent    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// for updating the value of the progress bar and increament it.
        /// </summary>
        public void updateProgressBarValue()
        {
            try
            {
                // Locks on the instance, the same monitor the event accessors use.
                lock (this)
                {
                    SplitStatusControl.UpdateProgressBarValue(m_percent);
                }
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBySize    ->  " + "updateProgressBarValue    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// used for updating some technical values like PST name, folder name & some conditions.
        /// </summary>
        public void updateLabels()
        {
            try
            {
                // Shows the PST name, folder count and folder name as they stand in the fields
                // when the event is raised.
                SplitStatusControl.UpdateLabelText(m_pstName, m_iFoldCnt, m_folderName);
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBySize    ->  " + "updateLabels    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// used for spliting the PST by size
        /// </summary>
        /// <param name="f_destPSTPath">String :- destination PST path</param>
        /// <param name="f_selSize">long :- size limit of each destination PST selected by user</param>
        /// <param name="f_bIsUnicode">Boolean :- selected PST is Unicode or ANSI foramt</param>
        /// <param name="f_objSourceStore">RDOPSTStore :- source store in redemption</param>
        /// <param name="f_rdoSession">Redemption.RDOSession :- rdO session</param>
        internal void splitBySize(String f_destPSTPath, long f_selSize, Boolean f_bIsUnicode, RDOPstStore f_objSourceStore, RDOSession f_rdoSession) // Multi Thread Method //
        {
            try
            {
                // If the key is missing or not a number, the exception is swallowed: SetMaxThreads
                // is not reached, so both thread pool limits stay as they were and MAX_THREADS
                // keeps 5.
                MAX_THREADS = Convert.ToInt32(ConfigurationManager.AppSettings["MaxThread"].ToString());
                ThreadPool.SetMaxThreads(MAX_THREADS, MAX_THREADS);
            }
            catch (Exception)
            {
            }
            // ParameterizedThreadStart takes a single argument, so the parameters are packed into
            // one object; the split runs on its own thread and this method returns at once.
            ThreadDataSingleThread objDataOfThread = new ThreadDataSingleThread(f_destPSTPath, f_selSize, f_bIsUnicode, f_objSourceStore, f_rdoSession);
            Thread singleThreadSplitter = new Thread(new ParameterizedThreadStart(splitBySizeSingleThread));
            singleThreadSplitter.Start(objDataOfThread);
        }

        /// <summary>
        /// Body of the worker thread: it prepares the destination, opens PST_1 and walks the source
        /// tree, then always finishes by reporting 100 percent and showing the completion alert.
        /// </summary>
        private void splitBySizeSingleThread(Object obj)
        {
            try
            {
                ThreadDataSingleThread objDataOfThread = (ThreadDataSingleThread)obj;

                String f_destPSTPath = objDataOfThread.m_destPSTPath;
                long f_selSize = objDataOfThread.m_selSize;
                bool f_bIsUnicode = objDataOfThread.m_bIsUnicode;
                RDOPstStore f_objSourceStore = objDataOfThread.m_objSourceStore;
                RDOSession f_rdoSession = objDataOfThread.m_rdoSession;

                long sizeLeftToSplit = f_selSize;
                m_destFolderPath = f_destPSTPath;
                if (!Directory.Exists(f_destPSTPath))
                {
                    Directory.CreateDirectory(f_destPSTPath);
                }
                Application.DoEvents();
                this.m_lSizeToSplit = f_selSize;
                this.m_objSourceStore = f_objSourceStore;
                this.m_objSourceRDOSession = f_rdoSession;
                // The total must be known before the walk starts, because each folder's progress
                // percentage divides by it.
                this.getFolderCount(this.m_objSourceStore.IPMRootFolder);
                this.m_UtilFunctionControl.InitialiseDatatable(m_objSourceStore.IPMRootFolder, ref m_objCompareTable);
                // PST_1 and its table column are created before any item is copied, so the first
                // folder already has a store to mirror into and a column to count under.
                this.createNewPst("PST_" + this.m_iPstCnt, f_bIsUnicode);
                this.m_objCompareTable.Columns.Add("PST_" + this.m_iPstCnt, typeof(int));
                Application.DoEvents();
                // The IPM root's own items are handled first. splitBySizeWithStructure does not
                // descend from a folder named like the root, so the loop below walks the top-level
                // folders, and each of them recurses into its own subfolders. The returned size is
                // passed from call to call, but whether to roll over is decided by
                // m_lCurrentPSTSize.
                sizeLeftToSplit = this.splitBySizeWithStructure(this.m_objSourceStore.IPMRootFolder, this.m_destFolderPath, sizeLeftToSplit, f_bIsUnicode);
                for (int folderCnt = 1; folderCnt <= this.m_objSourceStore.IPMRootFolder.Folders.Count; folderCnt++)
                {
                    RDOFolder newFolder = this.m_objSourceStore.IPMRootFolder.Folders[folderCnt];
                    sizeLeftToSplit = this.splitBySizeWithStructure(newFolder, this.m_destFolderPath, sizeLeftToSplit, f_bIsUnicode);
                }
                Application.DoEvents();
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBySize    ->  " + "splitBySize    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
            finally
            {
                // This block runs both after success and after a logged exception, so in either
                // case the bar reaches 100, the report path is handed over and the alert is shown.
                m_percent = 100;
                if (percentEventHandler != null)
                {
                    percentEventHandler();
                }
                if (hideProgressBarEventHandler != null)
                {
                    hideProgressBarEventHandler();
                }
                ObjectHolder.m_objLogFile.Debug("Split Done.................." + DateTime.Now);
                PrinoVex.Gadgets.Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Split Done Successfully.", PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.INFORMATION);
            }
        }

        /// <summary>
        /// used for creating a new PST.
        /// </summary>
        /// <param name="f_strPSTName">String :- destination PST name created</param>
        /// <param name="f_bIsUnicode">Boolean :- destination PST is Unicode or not</param>
        private void createNewPst(String f_strPSTName, Boolean f_bIsUnicode)
        {
            try
            {
                Application.DoEvents();
                // Keeps the name as passed, before sanitising.
                this.m_foldParentText = f_strPSTName;
                // Each character reported by Path.GetInvalidFileNameChars is escaped to go inside
                // a regex character class and replaced by an underscore; "PST_1" contains none and
                // stays as it is.
                char[] invalidChars = Path.GetInvalidFileNameChars();
                String escInvalidChars = Regex.Escape(new string(invalidChars));
                string pattern = @"[" + escInvalidChars + "]";
                string replacement = "_";
                f_strPSTName = Regex.Replace(f_strPSTName, pattern, replacement);

                // m_destFolderPath is joined without a separator, so it must end in one: a
                // directory ending in a backslash, plus PST_1, gives that directory's PST_1.pst.
                String strDestPSTPath = (m_destFolderPath + f_strPSTName + ".pst");
                this.m_pstName = f_strPSTName + ".pst";
                this.m_CurrentPSTPath = strDestPSTPath;

                // Only the file format differs between the branches, following the caller's flag.
                // Each store gets a new session, and its display name is "Split_" plus the
                // sanitised name. The session of the store before is logged off.
                if (m_objRDOSession != null)
                {
                    m_objRDOSession.Logoff();
                }
                if (f_bIsUnicode)
                {
                    m_objRDOSession = new RDOSession();
                    m_objDestFolderStore = m_objRDOSession.LogonPstStore(strDestPSTPath, rdoMsgFileFormat.rdoMsgFileUnicode, "Split_" + f_strPSTName);
                }
                else
                {
                    m_objRDOSession = new RDOSession();
                    m_objDestFolderStore = m_objRDOSession.LogonPstStore(strDestPSTPath, rdoMsgFileFormat.rdoMsgFileAnsi, "Split_" + f_strPSTName);
                }
                Application.DoEvents();

                // The top-level folders are removed only on the first open of a given name;
                // reopening a name already in m_pstList keeps its folders.
                if (!this.m_pstList.Contains(f_strPSTName))
                {
                    this.rootflag = true;
                    this.m_subFolderList.Clear();
                    this.rootflag = false;
                    this.m_pstList.Add(f_strPSTName);
                    // The last goes first, so no folder is skipped.
                    for (int folderNo = this.m_objDestFolderStore.IPMRootFolder.Folders.Count; folderNo >= 1; folderNo--)
                    {
                        this.m_objDestFolderStore.IPMRootFolder.Folders[folderNo].Delete();
                    }
                    Application.DoEvents();
                }
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBySize    ->  " + "createNewPst    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// iterate the source root folder and its sub folder recursively and split the PST by size.
        /// </summary>
        /// <param name="f_objFolder">Redemption.RDOFolder :- Redemption folder</param>
        /// <param name="f_destFolderPath">String :- destination folder path</param>
        /// <param name="f_sizeToSplit">long :- size left to split</param>
        /// <param name="f_bIsUnicode">Boolean :- Is the Destination PST Unicode or not</param>
        /// <returns>long :Returns the size left to split</returns>
        private long splitBySizeWithStructure(RDOFolder f_objFolder, String f_destFolderPath, long f_sizeToSplit, Boolean f_bIsUnicode)
        {
            try
            {
                // m_iFoldCnt counts this folder before progress is computed further down, so the
                // root counts as folder 1.
                Application.DoEvents();
                this.m_iFoldCnt++;
                this.m_folderName = f_objFolder.Name;
                // Resolves or creates the folder in the current destination PST whose path mirrors
                // this source folder. Items below go into it unless a rollover moves
                // m_objDestFolder into the next PST.
                m_objDestFolder = (RDOFolder2)findFolder(m_objRDOSession, null, (RDOFolder2)f_objFolder, m_objDestFolderStore.Name);

                itemCount = f_objFolder.Items.Count;
                if (labelEventHandler != null)
                {
                    labelEventHandler();
                }
                // Items are indexed from 1. Each is passed to SplitBySizeThreadPool by a direct
                // call on this thread, so items are copied one after another in index order.
                for (int i = 1; i <= f_objFolder.Items.Count; i++)
                {
                    // m_demoCnt starts at 1 and is checked before it is incremented, so values 1
                    // through 50 pass and 51 breaks, giving 50 items in total. Folders reached
                    // after that still get their destination folder and a progress update, but
                    // their loops break at once.
                    if (PrinoVex.Gadgets.Util.IsFullVersion() == false)
                    {
                        if (m_demoCnt > 50)
                        {
                            break;
                        }
                    }
                    m_demoCnt++;
                    // The size is copied into the data object by value, so whatever
                    // SplitBySizeThreadPool subtracts does not come back to this method.
                    ThreadDataBySize objDataOfThread = new ThreadDataBySize(f_objFolder, f_sizeToSplit, f_bIsUnicode, i);
                    SplitBySizeThreadPool(objDataOfThread);
                }
                Application.DoEvents();


                // Records the destination subfolder counts under the current PST's column after
                // each folder's items are done.
                this.m_UtilFunctionControl.AddCountOfSubFolderForSingleCopy((RDOFolder2)m_objDestFolderStore.IPMRootFolder, "PST_" + this.m_iPstCnt, ref this.m_objCompareTable);

                // Integer-truncated percentage of folders done, the root among them; for example 3
                // of 12 gives 25.
                float Percent = (float)this.m_iFoldCnt / (float)(this.m_iTotalFoldCnt + 1) * 100;
                // Truncates to an int for the progress bar; only the finally block in the worker
                // sets exactly 100.
                this.m_percent = (int)Percent;
                if (percentEventHandler != null)
                {
                    percentEventHandler();
                }
                Application.DoEvents();


                // Descends only when the name differs from the IPM root's name, which stops the
                // root from recursing; a subfolder carrying the root's name is not descended into
                // either.
                if (f_objFolder.Name != this.m_objSourceStore.IPMRootFolder.Name && f_objFolder.Folders.Count > 0)
                {
                    for (int i = 1; i <= f_objFolder.Folders.Count; i++)
                    {
                        RDOFolder childFolder = f_objFolder.Folders[i];
                        f_sizeToSplit = this.splitBySizeWithStructure(childFolder, f_destFolderPath, f_sizeToSplit, f_bIsUnicode);
                    }
                }
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBysize    ->  " + "splitBySizeWithStrucutre    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
            // An exception is logged and ends the work on this folder only; the caller's loop then
            // moves on to the next sibling.
            return f_sizeToSplit;
        }

        int itemCntInFolder = 0;


        /// <summary>
        /// used for copying one mail into the destination pst
        /// </summary>
        /// <param name="obj">Object of class containing desired parameters</param>
        private void SplitBySizeThreadPool(Object obj)
        {
            int ind = 0;
            long mailSize = 0;
            string msgFileName;
            RDOMail objMail = null;
            try
            {
                ThreadDataBySize objDataOfThread = (ThreadDataBySize)obj;

                RDOFolder f_objFolder = objDataOfThread.m_objFolder;
                long f_sizeToSplit = objDataOfThread.m_sizeToSplit;
                Boolean f_bIsUnicode = objDataOfThread.m_bIsUnicode;
                int i = objDataOfThread.m_Index;

                Application.DoEvents();

                // i is already the 1-based position, and it is what gets reported to the
                // item-count event.
                ind = i;

                // The item size in bytes becomes kilobytes by integer division, the unit of
                // m_lSizeToSplit; for example, 5,242,880 bytes gives 5120.
                mailSize = f_objFolder.Items[i].Size;

                //size conversion
                mailSize = mailSize / 1024;

                FileInfo f = new FileInfo(m_CurrentPSTPath);
                if (File.Exists(m_CurrentPSTPath))
                {
                    f.Refresh();
                }

                // An item larger than the whole limit is logged and skipped. With a limit of 4096,
                // the 5120 KB item above is skipped and logged as 5 MB, after a second integer
                // division.
                if (mailSize > m_lSizeToSplit)
                {
                    String message = "Found Mail Size is " + mailSize / 1024 + " MB.\nFolder Name is " + f_objFolder.Name + "\nWhich is more than the specified PST size.\nPST Split will ignore this mail and will continue split.";
                    ObjectHolder.m_objLogFile.Info(message);
                    return;
                }

                //check to create a new PST
                if (this.m_lCurrentPSTSize <= m_lSizeToSplit)
                {
                    // The size test before this branch runs before the item's size is added, so a
                    // PST can end over the limit by up to one item. At 990 of 1000 KB, a 50 KB
                    // item is still copied and the total becomes 1040, so the next item takes the
                    // rollover branch.
                    objMail = f_objFolder.Items[i];

                    try
                    {
                        // Only the listed message classes go through CopyTo. Any other class is
                        // saved to import.msg in the start-up folder, a path that every such item
                        // reuses, and then imported into a new item of the destination folder's
                        // default type.
                        if (objMail.MessageClass != "IPM.Note" && objMail.MessageClass != "IPM.Appointment" && objMail.MessageClass != "IPM.Task" && objMail.MessageClass != "IPM.TaskRequest.Accept" && objMail.MessageClass != "IPM.TaskRequest.Decline" && objMail.MessageClass != "IPM.TaskRequest" && objMail.MessageClass != "IPM.TaskRequest.Update" && objMail.MessageClass != "IPM.Contact")
                        {
                            msgFileName = Application.StartupPath + @"\import.msg";
                            objMail.SaveAs(msgFileName, rdoSaveAsType.olMSG);
                            // Creating, importing and saving the item share the lock with the size
                            // update and the rollover.
                            lock (m_LockObject)
                                {
                                    RDOMail newMail = m_objDestFolder.Items.Add(m_objDestFolder.DefaultItemType);
                                    newMail.Import(msgFileName, rdoSaveAsType.olMSG);
                                    newMail.Save();
                                }
                        }
                        else
                        {
                            objMail.CopyTo(m_objDestFolder);
                        }
                        lock (m_LockObject)
                        {
                            // Reached only when the copy did not throw, so items that failed to
                            // copy do not count toward the PST's size.
                            this.m_lCurrentPSTSize = this.m_lCurrentPSTSize + mailSize;
                        }
                    }
                    catch (Exception e)
                    {
                        ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBySize    ->  " + "splitBySizeWithStrucutre    ->  " + e.StackTrace + Environment.NewLine + e.Message);
                        ObjectHolder.m_objLogFile.Debug("Subject::" + objMail.Subject + " Received  date::" + objMail.ReceivedTime + " From::" + objMail.SenderEmailAddress + " Receiver Email Address:: " + objMail.ReceivedByName);
                    }
                    f_sizeToSplit = f_sizeToSplit - mailSize;
                    Application.DoEvents();
                    // Raised without a null check; the constructor subscribes
                    // incrementItemCountByDate to this event.
                    this.itemCntByDateEventHandler(ind, this.m_objDestFolder.Name, this.m_pstName);
                    Application.DoEvents();
                }
                else if (this.m_lCurrentPSTSize > m_lSizeToSplit)
                {
                    try
                    {
                        Application.DoEvents();
                        lock (this.m_LockObject)
                        {
                            // Before switching, the subfolder counts of the PST being closed are
                            // recorded under its own column, since m_iPstCnt still holds its
                            // number here.
                            this.m_UtilFunctionControl.AddCountOfSubFolderForSingleCopy((RDOFolder2)m_objDestFolderStore.IPMRootFolder, "PST_" + this.m_iPstCnt, ref this.m_objCompareTable);

                            // The size is tested again inside the lock before the next PST is
                            // opened and its column added. Setting ind to 0 makes the count
                            // reported for the item that opens a new PST 0 rather than its index.
                            if (m_lCurrentPSTSize > m_lSizeToSplit)
                            {
                                ind = 0;
                                this.m_iPstCnt++;
                                //if New PST is created update the value to zero
                                this.createNewPst("PST_" + this.m_iPstCnt, f_bIsUnicode);
                                this.m_objCompareTable.Columns.Add("PST_" + this.m_iPstCnt, typeof(int));
                                // After the reset, m_objDestFolder still points into the previous
                                // store, so the next statement resolves or creates the mirrored
                                // folder in the new one.
                                this.m_lCurrentPSTSize = 0;
                            }

                            //Within new PST if folder not created then create
                            m_objDestFolder = (RDOFolder2)findFolder(m_objRDOSession, null, (RDOFolder2)f_objFolder, m_objDestFolderStore.Name);
                            if (labelEventHandler != null)
                            {
                                labelEventHandler();
                            }
                            Application.DoEvents();

                            f_sizeToSplit = m_lSizeToSplit;

                            // In this branch the item is copied with CopyTo whatever its message
                            // class, and its size starts the new PST's running total.
                            f_objFolder.Items[i].CopyTo(m_objDestFolder);
                            f_sizeToSplit = f_sizeToSplit - mailSize;

                            this.itemCntByDateEventHandler(ind, this.m_objDestFolder.Name, this.m_pstName);
                            Application.DoEvents();
                            if (this.m_lCurrentPSTSize == 0)
                            {
                                this.m_lCurrentPSTSize = mailSize;
                            }
                            else
                            {
                                this.m_lCurrentPSTSize = this.m_lCurrentPSTSize + mailSize;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBysize    ->  " + "splitBySizeWithStrucutre    ->  " + e.StackTrace + Environment.NewLine + e.Message);
                    }
                    Application.DoEvents();
                }
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBysize    ->  " + "SplitBySizeThreadPool    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// used for recursively creating a folder structure within the created PST.
        /// </summary>
        /// <param name="startFolder">Redemption.RDOFolder :- source root folder</param>
        /// <param name="destRootFolder">Redemption.RDOFolder :- destination root folder</param>
        public void addFolders(RDOFolder startFolder, RDOFolder2 destRootFolder)
        {
            try
            {
                // Mirrors every subfolder of startFolder under destRootFolder, depth-first, and
                // leaves m_objDestFolder at the last folder created.
                foreach (RDOFolder sourceFolder in startFolder.Folders)
                {
                    // The sequences %2F, %25 and %5C are decoded to '/', '%' and '\' in that
                    // order. "Old%2FNew" becomes "Old/New", while "%252F" becomes "%2F" because
                    // %25 is decoded after %2F.
                    string fName = sourceFolder.Name.Replace("%2F", "/");
                    fName = fName.Replace("%25", "%");
                    fName = fName.Replace("%5C", @"\");
                    m_objDestFolder = (RDOFolder2)(destRootFolder.Folders.Add(fName));
                    // DefaultItemType selects the default folder role of the new folder; a value
                    // outside 0 to 5 leaves the role unset.
                    if (sourceFolder.DefaultItemType == 0) // 0 = IPM.Note
                    {
                        m_objDestFolder.SetAsDefaultFolder((int)rdoDefaultFolders.olFolderInbox);
                    }
                    if (sourceFolder.DefaultItemType == 1) // 1 = IPM.Appointment
                    {
                        m_objDestFolder.SetAsDefaultFolder((int)rdoDefaultFolders.olFolderCalendar);
                    }
                    if (sourceFolder.DefaultItemType == 2) // 2 = IPM.Contact
                    {
                        m_objDestFolder.SetAsDefaultFolder((int)rdoDefaultFolders.olFolderContacts);
                    }
                    if (sourceFolder.DefaultItemType == 3) // 3 = IPM.Task
                    {
                        m_objDestFolder.SetAsDefaultFolder((int)rdoDefaultFolders.olFolderTasks);
                    }

                    if (sourceFolder.DefaultItemType == 4) // 4 = IPM.Activity
                    {
                        m_objDestFolder.SetAsDefaultFolder((int)rdoDefaultFolders.olFolderJournal);
                    }

                    if (sourceFolder.DefaultItemType == 5) // 5 = IPM.StickyNote
                    {
                        m_objDestFolder.SetAsDefaultFolder((int)rdoDefaultFolders.olFolderNotes);
                    }
                    if (sourceFolder.Folders.Count > 0)
                    {
                        this.addFolders(sourceFolder, m_objDestFolder);
                    }
                }
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error("Redemption class addFolders() : " + e.Message);
            }
        }

        /// <summary>
        /// used for assigning the destination root folder to destination folder.
        /// </summary>
        /// <param name="p_objRootFolder">Redemption.RDOFolder :- destination root folder</param>
        /// <param name="p_objFolderToAssign">Redemption.RDOFolder :- destination folder to be assigned</param>
        private void assignDestFolder(RDOFolder p_objRootFolder, RDOFolder p_objFolderToAssign)
        {
            try
            {
                // Depth-first search by name and DefaultItemType. The break ends only the loop at
                // the current level, so the parent keeps scanning and a later match overwrites
                // m_objDestFolder; with no match, the field keeps its earlier value.
                foreach (RDOFolder folder in p_objRootFolder.Folders)
                {
                    if (folder.Name == p_objFolderToAssign.Name && folder.DefaultItemType == p_objFolderToAssign.DefaultItemType)
                    {
                        m_objDestFolder = (RDOFolder2)folder;
                        break;
                    }
                    if (folder.Folders.Count > 0)
                    {
                        this.assignDestFolder(folder, p_objFolderToAssign);
                    }
                }
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error("Redemption class assignDestFolder() : " + e.Message);
            }
        }

        /// <summary>
        /// used for finding the folder or creating the folder if not exist.
        /// </summary>
        /// <param name="f_rdoSession">Redemption.RDOSession :- Redemption session</param>
        /// <param name="f_destStore">Redemption.RDOPSTStore :- destination RDO PST store</param>
        /// <param name="f_rdoSourceFolder">Redemption.RDOFolder :- Source Redemption Folder</param>
        /// <param name="f_destStoreName">String :- destination PST store name</param>
        /// <returns>Redemption.RDOFolder :Returns the created folder in the destination PST</returns>
        private RDOFolder findFolder(RDOSession f_rdoSession, RDOPstStore f_destStore, RDOFolder2 f_rdoSourceFolder, String f_destStoreName)
        {
            RDOFolder objFolder = null;
            RDOFolder objFolderDest = null;
            RDOFolder folderFrmPth = null;
            string folderPath = null, destFolderPath = null;
            int iDefItemType = 0;

            try
            {
                Application.DoEvents();
                // Every destination path built below starts with the double backslash of a store
                // path.
                string previousPath = @"\\";
                string[] folderNames;
                // Maps the source path onto the destination store. \\Src\Inbox\Sub is trimmed to
                // Src\Inbox\Sub, its store part is swapped for f_destStoreName to give
                // Dest\Inbox\Sub, and that is split into Dest, Inbox and Sub. A store-root path
                // with no further backslash becomes just the destination name.
                destFolderPath = f_rdoSourceFolder.FolderPath;
                folderPath = f_rdoSourceFolder.FolderPath;
                destFolderPath = destFolderPath.TrimStart('\\');
                if (destFolderPath.IndexOf('\\') < 0)
                {
                    destFolderPath = f_destStoreName;
                }
                else
                {
                    destFolderPath = destFolderPath.Substring(destFolderPath.IndexOf('\\'));
                    destFolderPath = f_destStoreName + destFolderPath;
                }
                folderNames = destFolderPath.Split('\\');

                // One pass per segment: previousPath grows to \\Dest\, \\Dest\Inbox\ and then
                // \\Dest\Inbox\Sub\, and objFolderDest trails one level behind as the parent for
                // any folder created.
                for (int level = 0; level < folderNames.Length; level++)
                {
                    Application.DoEvents();
                    objFolder = null;
                    previousPath = previousPath + folderNames[level] + "\\";
                    // to get DefaultItemType of source folder
                    try
                    {
                        // Builds the matching source path for this level to read its
                        // DefaultItemType through the source session: \\Dest\Inbox\ becomes
                        // \\Src\Inbox, and level 0 gives \\Src. If that lookup throws, the type of
                        // f_rdoSourceFolder itself is used.
                        folderPath = previousPath;
                        folderPath = folderPath.TrimStart('\\');
                        if (folderPath.IndexOf('\\') < 0)
                        {
                            folderPath = @"\\" + m_objSourceStore.Name;
                        }
                        else
                        {
                            folderPath = folderPath.Substring(folderPath.IndexOf('\\'));
                            folderPath = @"\\" + m_objSourceStore.Name + folderPath;
                        }
                        folderPath = folderPath.TrimEnd('\\');
                        folderFrmPth = m_objSourceRDOSession.GetFolderFromPath(folderPath);
                        iDefItemType = folderFrmPth.DefaultItemType;
                    }
                    catch
                    {
                        iDefItemType = f_rdoSourceFolder.DefaultItemType;
                    }
                    // to Get folder from Path if folder already exists code will return folder with the path otherwise it will add the folder
                    try
                    {
                        // objFolder was reset to null at the top of the pass, so both a throw and
                        // a null result lead to creation below. On a throw at level 0, the IPM
                        // root of f_destStore is used instead.
                        objFolder = f_rdoSession.GetFolderFromPath(previousPath);
                    }
                    catch
                    {
                        if (level == 0)
                        {
                            objFolderDest = f_destStore.IPMRootFolder;
                            objFolder = objFolderDest;
                        }
                    }

                    // Creates the missing level under the folder resolved at the previous level,
                    // with its name decoded as in addFolders and its default folder role chosen
                    // from the source type. Unknown types fall back to the Inbox role, and a
                    // failure in that case is ignored.
                    if (objFolder == null)
                    {
                        string fName = folderNames[level].Replace("%2F", "/");
                        fName = fName.Replace("%25", "%");
                        fName = fName.Replace("%5C", @"\");
                        switch (iDefItemType)
                        {
                            case 0: // IPM.Note
                                objFolder = objFolderDest.Folders.Add(fName, rdoDefaultFolders.olFolderInbox);
                                break;
                            case 1: // IPM.Appointment
                                objFolder = objFolderDest.Folders.Add(fName, rdoDefaultFolders.olFolderCalendar);
                                break;
                            case 2: // IPM.Contact
                                objFolder = objFolderDest.Folders.Add(fName, rdoDefaultFolders.olFolderContacts);
                                break;
                            case 3: // IPM.Task
                                objFolder = objFolderDest.Folders.Add(fName, rdoDefaultFolders.olFolderTasks);
                                break;
                            case 4: // IPM.Activity
                                objFolder = objFolderDest.Folders.Add(fName, rdoDefaultFolders.olFolderJournal);
                                break;
                            case 5: // IPM.StickyNote
                                objFolder = objFolderDest.Folders.Add(fName, rdoDefaultFolders.olFolderNotes);
                                break;
                            default:
                                {
                                    try
                                    {
                                        objFolder = objFolderDest.Folders.Add(fName, rdoDefaultFolders.olFolderInbox);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                break;
                        }
                    }
                    // Only a non-null result becomes the parent for the next level; after a null,
                    // the next level is created under the earlier parent.
                    if (objFolder != null)
                        objFolderDest = objFolder;
                }
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBySize    ->  " + "findFolder    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
            f_rdoSourceFolder = null;
            // Returns the folder for the last segment, which is the destination counterpart of
            // f_rdoSourceFolder, or null if that level was neither found nor created; after a
            // logged exception it returns whatever level was resolved last.
            return objFolder;
        }

        /// <summary>
        /// used for getting the total folder count.
        /// </summary>
        /// <param name="f_startFolder">Redemption.RDOFolder :- start folder (generally root folder)</param>
        private void getFolderCount(RDOFolder f_startFolder)
        {
            try
            {
                Application.DoEvents();
                // Counts every folder below f_startFolder, but not f_startFolder itself, adding to
                // m_iTotalFoldCnt without resetting it. A root holding Inbox with two subfolders
                // and a Calendar adds 4.
                foreach (RDOFolder folder in f_startFolder.Folders)
                {
                    this.m_iTotalFoldCnt++;
                    if (folder.Folders.Count > 0)
                    {
                        this.getFolderCount(folder);
                    }
                }
            }
            catch (Exception e)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitBySize    ->  " + "getFolderCount    ->  " + e.StackTrace + Environment.NewLine + e.Message);
            }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// The three parameterless delegates carry no data; their handlers read current field
        /// values such as m_percent, m_pstName and m_folderName.
        /// </summary>
        public delegate void PercentIncrement();
        public delegate void LabelUpdate();
        public delegate void OnHideProgressBar();
        public delegate void UpdateItemCountByDate(long itemCount, String folderName, String pstName);

        #endregion
    }

}
