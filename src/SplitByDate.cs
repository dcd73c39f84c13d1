/*
 * Splits one PST store into two new PST files, one for items dated on or before a chosen date and
 * one for items after it, and reports progress to a SplitStatus form through events that the
 * constructor wires to its own handlers. Split starts a worker thread that queues beforeDateSplit
 * and afterDateSplit on the thread pool. Each of those fills a search folder with a date query and
 * passes it to splitByDateExecution, which copies every hit into rebuilt folders. SplitOld instead
 * walks the folder tree on the calling thread and filters each folder with Restrict. Both paths
 * record per-folder counts in the shared m_objCompareTable.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Redemption;
using System.Data;
using System.Configuration;


namespace QUARENOR.SplitPST
{
    /// <summary>
    /// The fields hold state for one run. The thread counter, the done-job count and the
    /// folder-added flags get their values from field initialisers, and neither entry point resets
    /// them, so one instance serves one split.
    /// </summary>
    public class SplitByDate
    {
        #region Variable Declaration

        /// <summary>
        /// The four delegates carry no progress data apart from item counts. The handlers read
        /// m_percent, m_pstName, m_FolderCounter and m_FolderName, so a field must be set before
        /// its event is raised.
        /// </summary>
        public delegate void PercentIncrement();
        public delegate void LabelUpdate();
        public delegate void OnHideProgressBar();
        /// <summary>
        /// Arguments are the running item count, the destination folder name and the output file
        /// name. SplitOld passes an empty string as the file name.
        /// </summary>
        public delegate void UpdateItemCountByDate(long itemCount, string folderName, string pstName);
        /// <summary>
        /// Last folder name and number of folders reached, both shown by updateLabels. In the
        /// thread-pool path, both date jobs write them.
        /// </summary>
        private string m_FolderName;
        private long m_FolderCounter;
        private UtilFunctions m_UtilFunctionsControl;
        /// <summary>
        /// Source store, set by Split or SplitOld. It is read by every later step, including the
        /// path rebuilding in findFolderThreadPool and findSimilarFoldObj.
        /// </summary>
        private RDOPstStore m_ObjSourceStore;
        /// <summary>
        /// Output folder. File names and ComparePST.csv are appended to it directly, so it must end
        /// with a path separator for the files to land inside it.
        /// </summary>
        private string m_DestinationPath;
        /// <summary>
        /// Number of folders below the source root, filled by getFolderCount. SplitOld adds one for
        /// the root when it works out progress.
        /// </summary>
        private int m_iTotalFoldCnt;
        /// <summary>
        /// Progress value read by updateProgressBarValue. It is set to 2 at the start, raised per
        /// job or per folder, and set to 100 at the end.
        /// </summary>
        private int m_percent;
        /// <summary>
        /// Number of date jobs finished in the thread-pool path. It is divided by two to give
        /// progress.
        /// </summary>
        private int m_iDoneJobCnt;
        /// <summary>
        /// Session of the most recently opened output in SplitOld. It is replaced each time a
        /// folder has items on a side, and the last one is logged off at the end.
        /// </summary>
        private RDOSession m_objRDOSession;
        /// <summary>
        /// Destination folder for SplitOld copies. addFolders also writes it while building trees,
        /// and findFolderRecur writes it when it finds a match.
        /// </summary>
        private RDOFolder2 m_ObjDestFolder;
        /// <summary>
        /// Output stores used by SplitOld. Each stays null when no item falls on that side, and
        /// SplitOld checks for that before saving.
        /// </summary>
        private RDOPstStore m_rdoBeforeDestPstStore;
        private RDOPstStore m_rdoAfterDestPstStore;
        private RDOSession m_RDOSourceSession;
        /// <summary>
        /// Set once the full folder tree and the compare-table column exist for that output, so
        /// later folders reuse them instead of rebuilding.
        /// </summary>
        private bool m_isBeforeFolderAdded;
        private bool m_isAfterFolderAdded;
        /// <summary>
        /// Released by whichever date job finishes last, which lets splitBySelDateNewFormat go on.
        /// </summary>
        System.Threading.ManualResetEvent m_Events;
        /// <summary>
        /// Starts at one per queued date job. Each job decrements it in its finally block, and the
        /// job that reaches zero sets m_Events.
        /// </summary>
        private int m_ThreadCounter = 2;
        /// <summary>
        /// Date text from createDateTime. It is used in the label when a side has no items.
        /// </summary>
        private string m_selDate;
        /// <summary>
        /// Output names used as compare-table column names in SplitOld.
        /// </summary>
        private string m_aftDatePSTName;
        private string m_befDatePSTName;
        /// <summary>
        /// Number of items attempted so far across all jobs. Copying stops once it passes 50 unless
        /// IsFullVersion returns true.
        /// </summary>
        private int m_demoCnt = 1;
        public event PercentIncrement percentEvent;
        public event LabelUpdate labelEvent;
        /// <summary>
        /// Form that receives every update. It is only reached through the handlers below.
        /// </summary>
        private SplitStatus SplitStatusControl;
        public event OnHideProgressBar hideProgressBarEvent;
        public event UpdateItemCountByDate itemCntByDateEvent;
        /// <summary>
        /// Output file name shown by updateLabels.
        /// </summary>
        private string m_pstName;
        /// <summary>
        /// Filled first by InitialiseDatatable from the source root. Each output file later adds
        /// its own int column, and the finished table goes to the form together with the
        /// ComparePST.csv path.
        /// </summary>
        internal DataTable m_objCompareTable = new DataTable();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor will set the object and split status form object.
        /// </summary>
        /// <param name="f_SplitStatusControl"></param>
        public SplitByDate(SplitStatus f_SplitStatusControl)
        {
            // Pumps pending window messages. Calls like this appear throughout the class so the
            // form can repaint during long work on the UI thread.
            Application.DoEvents();
            //For Logging
            log4net.Config.XmlConfigurator.Configure();
            m_UtilFunctionsControl = new UtilFunctions();
            SplitStatusControl = f_SplitStatusControl;
            // Each event is wired to this class's own handler, so raising it forwards the current
            // field values to the form. After construction the events always have a handler, and
            // the code invokes them without a null check.
            percentEvent += new PercentIncrement(updateProgressBarValue);
            labelEvent += new LabelUpdate(updateLabels);
            hideProgressBarEvent += new OnHideProgressBar(SplitByDate_hideProgressBarEvent);
            itemCntByDateEvent += new UpdateItemCountByDate(incrementItemCountByDate);
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Forwards one folder's running item count to the form. It is raised after each item is
        /// handled.
        /// </summary>
        public void incrementItemCountByDate(long itemCnt, string folderName, string pstName)
        {
            Application.DoEvents();
            SplitStatusControl.UpdateItemCntByDate(itemCnt, folderName, pstName);
        }
        private void SplitByDate_hideProgressBarEvent()
        {
            try
            {
                Application.DoEvents();
                // The CSV path is the output folder plus a fixed name, so the compare table ends
                // up next to the split files.
                SplitStatusControl.HideProgressBar(m_objCompareTable, m_DestinationPath + "ComparePST.csv");
            }
            catch (Exception ex)
            {
                // Errors are logged with the time, class name and method name and are not
                // rethrown, so a failing form update never stops the split.
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                + "SplitByDate_hideProgressBarEvent    ->  " + ex.StackTrace
                                + Environment.NewLine
                                + ex.Message);
            }
        }
        public void updateProgressBarValue()
        {
            try
            {
                // Locks on this instance, the same lock that guards the shared import file and the
                // compare table. A progress update therefore waits while another job holds it.
                lock (this)
                {
                    Application.DoEvents();
                    SplitStatusControl.UpdateProgressBarValue(m_percent);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                + "updateProgressBarValue    ->  " + ex.StackTrace
                                + Environment.NewLine
                                + ex.Message);
            }
        }
        public void updateLabels()
        {
            try
            {
                Application.DoEvents();
                // Sends the file name, folder count and folder name as they stand at that moment.
                // With two jobs running, the values may come from either job.
                SplitStatusControl.UpdateLabelText(m_pstName, m_FolderCounter, m_FolderName);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                + "updateLabels    ->  " + ex.StackTrace
                                + Environment.NewLine
                                + ex.Message);
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Split mail Based On Date
        /// </summary>
        /// <param Variable Name="f_dtSelectedDate"></param>
        /// <param Variable Name="f_objSourceStore"></param>
        /// <param Variable Name="f_destPath"></param>
        /// <param Variable Name="f_isUnicode"></param>
        public void Split(DateTime f_dtSelectedDate, RDOPstStore f_objSourceStore, RDOSession f_objrdoSourceSession, string f_destPath, Boolean f_isUnicode)
        {
            // Only stores the inputs and starts a worker thread, so it returns before any copying
            // starts. Errors after the thread starts are logged on that thread, not here.
            string selDate = null;
            try
            {
                m_ObjSourceStore = f_objSourceStore;
                m_DestinationPath = f_destPath;
                // The date fields go to createDateTime in this argument order. The returned text
                // is placed as it is inside both search queries.
                selDate = m_UtilFunctionsControl.createDateTime(f_dtSelectedDate.Day, f_dtSelectedDate.Month, 
                    f_dtSelectedDate.Second, f_dtSelectedDate.Minute, f_dtSelectedDate.Hour, f_dtSelectedDate.Year);
                m_selDate = selDate;
                // Creates the output folder up front so the PST files and the CSV have a place to
                // go.
                if (!Directory.Exists(m_DestinationPath))
                {
                    System.IO.Directory.CreateDirectory(m_DestinationPath);
                }

                // Both date jobs receive this same object and only read from it.
                ThreadData thData = new ThreadData();
                thData.SelectedDate = f_dtSelectedDate;
                thData.SelDateString = selDate;
                thData.IsUnicode = f_isUnicode;
                thData.rdoSourceSession = f_objrdoSourceSession;
                // A thread created this way is a foreground thread by default, so it keeps the
                // process alive until the split finishes.
                Thread t = new Thread(new ParameterizedThreadStart(splitBySelDateNewFormat));
                t.Start(thData);
            }

            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                + "Split    ->  " + ex.StackTrace
                                + Environment.NewLine
                                + ex.Message);
            }
        }
        /// <summary>
        /// Runs on the worker thread started by Split. It starts progress at 2, builds the compare
        /// table, runs both date jobs on the thread pool and blocks until both have finished.
        /// </summary>
        private void splitBySelDateNewFormat(object passedData)
        {
            try
            {
                m_percent = 2;
                percentEvent();

                // Runs before either job is queued, so the table exists before the jobs add their
                // columns.
                m_UtilFunctionsControl.InitialiseDatatable(m_ObjSourceStore.IPMRootFolder, ref m_objCompareTable);
                Application.DoEvents();
                // Created before the jobs are queued, because their finally blocks set it.
                m_Events = new System.Threading.ManualResetEvent(false);
                // Asks the pool to limit itself to two worker threads and two completion threads,
                // one for each job.
                System.Threading.ThreadPool.SetMaxThreads(2, 2);

                ThreadPool.QueueUserWorkItem(new WaitCallback(beforeDateSplit), passedData);
                ThreadPool.QueueUserWorkItem(new WaitCallback(afterDateSplit), passedData);
                // Waits until the last job brings m_ThreadCounter to zero. Both jobs decrement in
                // finally, so an error in either one still releases this wait.
                m_Events.WaitOne();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                + "splitBySelDateNewFormat    ->  " + ex.StackTrace
                                + Environment.NewLine
                                + ex.Message);
            }
            finally
            {
                // Runs whether or not an error occurred: progress goes to 100, the form receives
                // the compare table, and the completion alert is shown.
                m_percent = 100;
                percentEvent();
                hideProgressBarEvent();
                PrinoVex.Gadgets.Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Split Done Successfully.", PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.INFORMATION);
            }
        }

        /// <summary>
        /// Split mail based on New date format
        /// </summary>
        /// <param Variable Name="passedData"></param>
        private void beforeDateSplit(object passedData)
        {
            // Job for items on or before the date. It makes a fresh search folder for this side
            // over the whole source root, sets the before query, and runs the copy into an output
            // named Before_ followed by year, month and day.
            string strPSTName = null;
            string v_strSearchtext = null;
            RDOSearchFolder p_SearchFolder = null;
            ThreadData thData = (ThreadData)passedData;
            DateTime p_dtSelDate = thData.SelectedDate;
            string selDate = thData.SelDateString;
            Boolean p_isUnicodePST = thData.IsUnicode;
            RDOSession rdoSourceSession = thData.rdoSourceSession;
            try
            {
                Application.DoEvents();
                v_strSearchtext = "QUARENOR BeforeDate Search";
                // Each side uses its own search folder name, so the two jobs never rebuild the
                // same search folder.
                p_SearchFolder = m_UtilFunctionsControl.DeleteAndCreateSearchFolder(v_strSearchtext, m_ObjSourceStore);
                // The search covers the IPM root, and splitByDateExecution makes the search
                // recursive so that every subfolder is included.
                p_SearchFolder.SearchContainers.Add(m_ObjSourceStore.IPMRootFolder);
                // Month and day are not zero padded, so month 3 and day 5 make the name end in
                // -3-5.
                strPSTName = "Before_" + p_dtSelDate.Year + "-" + p_dtSelDate.Month + "-" + p_dtSelDate.Day;
                p_SearchFolder.SearchCriteria.AsSQL = getBeforeDateQuery(selDate);
                Application.DoEvents();
                // The same name becomes the output store's display name and, later, the
                // compare-table column name.
                ThreadSplitByDate objThreadSplitByDate = new ThreadSplitByDate(strPSTName, p_isUnicodePST, p_SearchFolder, rdoSourceSession);
                splitByDateExecution(objThreadSplitByDate);

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                + "beforeDateSearch    ->  " + ex.StackTrace
                                + Environment.NewLine
                                + ex.Message);
            }
            finally
            {
                // Interlocked keeps the count correct when both jobs end at the same time. Only
                // the job that reaches zero releases the waiting thread.
                if (Interlocked.Decrement(ref m_ThreadCounter) == 0)
                    m_Events.Set();
            }
        }
        private void afterDateSplit(object passedData)
        {
            // Mirror of beforeDateSplit for items after the date. It uses its own search folder
            // name, an After_ output name and the after query, and counts down in the same way.
            string strPSTName = null;
            string v_strSearchtext = null;
            RDOSearchFolder p_SearchFolder = null;
            ThreadData thData = (ThreadData)passedData;
            DateTime p_dtSelDate = thData.SelectedDate;
            string selDate = thData.SelDateString;
            Boolean p_isUnicodePST = thData.IsUnicode;
            RDOSession rdoSourceSession = thData.rdoSourceSession;
            try
            {
                Application.DoEvents();
                v_strSearchtext = "QUARENOR AftereDate Search";
                p_SearchFolder = m_UtilFunctionsControl.DeleteAndCreateSearchFolder(v_strSearchtext, m_ObjSourceStore);
                p_SearchFolder.SearchContainers.Add(m_ObjSourceStore.IPMRootFolder);
                strPSTName = "After_" + p_dtSelDate.Year + "-" + p_dtSelDate.Month + "-" + p_dtSelDate.Day;
                Application.DoEvents();
                p_SearchFolder.SearchCriteria.AsSQL = getAfterDateQuery(selDate);
                ThreadSplitByDate objThreadSplitByDate = new ThreadSplitByDate(strPSTName, p_isUnicodePST, p_SearchFolder, rdoSourceSession);
                splitByDateExecution(objThreadSplitByDate);

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                + "beforeDateSearch    ->  " + ex.StackTrace
                                + Environment.NewLine
                                + ex.Message);
            }
            finally
            {
                if (Interlocked.Decrement(ref m_ThreadCounter) == 0)
                    m_Events.Set();
            }
        }


        /// <summary>
        /// Copies every item that a search folder finds into one output PST and rebuilds each
        /// source folder's path there on first use. It runs on a pool thread and takes a
        /// ThreadSplitByDate.
        /// </summary>
        private void splitByDateExecution(object obj)
        {
            string strDestPath, strSearchPath;
            RDOSession rdoSessionDest = null;
            RDOSession rdoSearchSession = null;
            RDOPstStore rdoDestPstStore;
            RDOFolder rdoDestFolder = null;
            RDOFolder2 rdoSourceFolder = null;
            RDOSearchFolder p_SearchFolder = null;
            RDOMail rdoMail = null;
            int itemCnt = 0;
            string pstName;
            Boolean isUnicodePST;
            string destFolPath;
            FileInfo fiTempMail;
            Dictionary<string, RDOFolder> objDictionaryDestFolder = new Dictionary<string, RDOFolder>();

            try
            {
                ThreadSplitByDate objThreadSplitByDate = (ThreadSplitByDate)obj;
                p_SearchFolder = objThreadSplitByDate.m_SearchFolder;
                isUnicodePST = objThreadSplitByDate.m_IsUnicode;
                pstName = objThreadSplitByDate.m_PSTName;
                rdoSearchSession = objThreadSplitByDate.m_rdoSourceSession;
                // The search runs recursively over the root and all its subfolders. The loop below
                // polls IsRebuild every half second until the search has finished filling Items.
                p_SearchFolder.IsRecursiveSearch = true;
                p_SearchFolder.IsForegroundSearch = true;
                p_SearchFolder.Start();
                Application.DoEvents();
                while (p_SearchFolder.IsRebuild)
                {
                    System.Threading.Thread.Sleep(500);
                }
                // When the search finds nothing, no output file is created and only the label
                // changes.
                if (p_SearchFolder.Items.Count > 0)
                {
                    Application.DoEvents();
                    // Built by plain concatenation, so m_DestinationPath needs its trailing
                    // separator.
                    strDestPath = this.m_DestinationPath + pstName + ".pst";
                    m_pstName = pstName + ".pst";
                    // Each job opens its output through a new session of its own, which is logged
                    // off once the file is saved.
                    rdoSessionDest = new RDOSessionClass();
                    if (isUnicodePST)
                    {
                        // Opens or creates the file in Unicode or ANSI format as chosen, with the
                        // output name as its display name. findFolderThreadPool builds paths from
                        // that same name.
                        rdoDestPstStore = rdoSessionDest.LogonPstStore(strDestPath, rdoMsgFileFormat.rdoMsgFileUnicode, pstName);
                    }
                    else
                    {
                        rdoDestPstStore = rdoSessionDest.LogonPstStore(strDestPath, rdoMsgFileFormat.rdoMsgFileAnsi, pstName);
                    }
                    // Any folders already under the root of the opened file are deleted, so the
                    // copy starts from an empty tree. The last goes first, so no folder is skipped.
                    for (int folderNo = rdoDestPstStore.IPMRootFolder.Folders.Count; folderNo >= 1; folderNo--)
                    {
                        rdoDestPstStore.IPMRootFolder.Folders[folderNo].Delete();
                    }
                    // Seeds the cache with the output root, keyed by its own folder path.
                    if (p_SearchFolder.Items.Count > 0)
                    {
                        destFolPath = (rdoDestPstStore.IPMRootFolder as RDOFolder2).FolderPath.ToString();
                        rdoDestFolder = rdoDestPstStore.IPMRootFolder;
                        objDictionaryDestFolder.Add(destFolPath, rdoDestFolder);
                    }
                    Application.DoEvents();
                    // Shows the output name before the first item is copied.
                    labelEvent.Invoke();
                    // Each item's parent folder path is the cache key. The first item from a
                    // folder finds or creates the matching output folder, and later items from
                    // that folder reuse it.
                    foreach (RDOMail sourceMail in p_SearchFolder.Items)
                    {
                        try
                        {
                            // The counter starts at 1 and is shared by both jobs, so without the
                            // full version 50 items pass this check in total before the 51st stops
                            // the loop.
                            if ((PrinoVex.Gadgets.Util.IsFullVersion() == false && m_demoCnt > 50))
                            {
                                break;
                            }
                            m_demoCnt++;
                            Application.DoEvents();
                            rdoSourceFolder = sourceMail.Parent as RDOFolder2;
                            destFolPath = rdoSourceFolder.FolderPath.ToString();

                            // Counted before the copy, so the figure sent to the form includes
                            // items whose copy failed.
                            itemCnt++;
                            Application.DoEvents();
                            if (!(objDictionaryDestFolder.ContainsKey(destFolPath)))
                            {
                                Application.DoEvents();
                                // findFolderThreadPool rebuilds this folder's path under the
                                // output root from the output name and the folder path.
                                rdoDestFolder = findFolderThreadPool(rdoSessionDest, rdoSourceFolder,
                                    m_ObjSourceStore.Name, pstName, destFolPath, rdoSourceFolder, rdoSearchSession);
                                objDictionaryDestFolder.Add(destFolPath, rdoDestFolder);
                                // Takes the last part of the path: \\Src\Inbox\Sub gives \Sub,
                                // which becomes Sub after TrimStart.
                                this.m_FolderName = destFolPath.Substring(destFolPath.LastIndexOf('\\')).TrimStart('\\');
                                m_FolderCounter++;
                                labelEvent.Invoke();
                            }

                            try
                            {
                                // Classes outside this list are copied through an .msg file in the
                                // startup folder, and the listed classes are copied with CopyTo.
                                // The same file name is overwritten for every item, so the two
                                // jobs take turns with it.
                                if (sourceMail.MessageClass != "IPM.Note" &&
                                 sourceMail.MessageClass != "IPM.Appointment" &&
                                 sourceMail.MessageClass != "IPM.Task" &&
                                 sourceMail.MessageClass != "IPM.TaskRequest.Accept" &&
                                 sourceMail.MessageClass != "IPM.TaskRequest.Decline" &&
                                 sourceMail.MessageClass != "IPM.TaskRequest" &&
                                 sourceMail.MessageClass != "IPM.TaskRequest.Update" &&
                                 sourceMail.MessageClass != "IPM.Contact")
                                {
                                    lock (this)
                                    {
                                        // A fixed file in the application's startup folder,
                                        // written and read only inside the lock.
                                        fiTempMail = new FileInfo(Application.StartupPath + "\\import.msg");
                                        sourceMail.SaveAs(fiTempMail.ToString(), rdoSaveAsType.olMSG);
                                        // Adds an empty item of the target folder's default type,
                                        // then fills it from the saved file.
                                        rdoMail = objDictionaryDestFolder[destFolPath].Items.Add(objDictionaryDestFolder[destFolPath].DefaultItemType);
                                        rdoMail.Import(fiTempMail.ToString(), rdoSaveAsType.olMSG);
                                        rdoMail.Save();
                                    }
                                }
                                else
                                {
                                    // Listed classes are copied straight into the cached output
                                    // folder.
                                    sourceMail.CopyTo(objDictionaryDestFolder[destFolPath]);
                                }

                                // Reports the running count, the output folder's name and the
                                // output file name.
                                this.itemCntByDateEvent(itemCnt, objDictionaryDestFolder[destFolPath].Name, m_pstName);

                            }
                            catch (Exception ex)
                            {
                                // Fallback after a failed copy. It shows the error, then retries
                                // through a .msg file in a Temp Mail subfolder that is created
                                // first and removed along with the file afterwards.
                                try
                                {
                                    Application.DoEvents();
                                    // MessageBox.Show blocks this pool thread until the user
                                    // closes the message.
                                    MessageBox.Show(ex.Message);
                                    lock (this)
                                    {
                                        fiTempMail = new FileInfo(Application.StartupPath + "\\Temp Mail");
                                        if (!(Directory.Exists(fiTempMail.FullName)))
                                        {
                                            Directory.CreateDirectory(fiTempMail.FullName);
                                        }
                                        fiTempMail = new FileInfo(fiTempMail.FullName + "\\import.msg");
                                        sourceMail.SaveAs(fiTempMail.ToString(), rdoSaveAsType.olMSG);
                                        rdoMail = objDictionaryDestFolder[destFolPath].Items.Add(objDictionaryDestFolder[destFolPath].DefaultItemType);
                                        rdoMail.Import(fiTempMail.ToString(), rdoSaveAsType.olMSG);
                                        rdoMail.Save();
                                        fiTempMail = new FileInfo(fiTempMail.ToString());
                                        if (fiTempMail.Exists)
                                        {
                                            fiTempMail.Delete();
                                        }
                                        fiTempMail = new FileInfo(Application.StartupPath + "\\Temp Mail");
                                        if (Directory.Exists(fiTempMail.FullName))
                                        {
                                            Directory.Delete(fiTempMail.FullName, true);
                                        }
                                    }
                                }
                                catch (Exception exp)
                                {
                                    // A failed fallback is only logged, and the loop moves on to
                                    // the next item.
                                    ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                                + "splitBySelDateExecution    ->  " + exp.StackTrace
                                                + Environment.NewLine
                                                + exp.Message);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                        + "splitBySelDateExecution    ->  " + ex.StackTrace
                                        + Environment.NewLine
                                        + ex.Message);
                        }
                    }
                    Application.DoEvents();
                    // One int column per output file is added to the compare table, named after
                    // the file. The count pass below fills that column. The Before_ and After_
                    // names differ, so the two jobs never add the same column name. The table
                    // is shared, so the two jobs change it one at a time.
                    lock (this)
                    {
                        m_objCompareTable.Columns.Add(objThreadSplitByDate.m_PSTName, typeof(int));
                        m_UtilFunctionsControl.AddCountOfSubFolderForSingleCopy(rdoDestPstStore.IPMRootFolder as RDOFolder2, objThreadSplitByDate.m_PSTName, ref m_objCompareTable);
                    }
                    // Saved and logged off after the counts are read, so the file is complete
                    // before its session ends.
                    rdoDestPstStore.Save();
                    rdoSessionDest.Logoff();
                }
                else
                {
                    Application.DoEvents();
                    // With no items, the label shows the date text as the file name and a No Mails
                    // For message.
                    this.m_pstName = this.m_selDate + ".pst";
                    this.m_FolderName = "No Mails For " + this.m_selDate;
                }
                labelEvent.Invoke();
                m_iDoneJobCnt++;
                // Each finished job adds one to m_iDoneJobCnt, so progress reads 50 after the first
                // job and 100 after the second.
                this.m_percent = (int)(((m_iDoneJobCnt) / 2.0f) * 100);
                percentEvent();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                            + "splitBySelDateExecution    ->  " + ex.StackTrace
                            + Environment.NewLine
                            + ex.Message);
                // Rethrown after logging, so the calling date job logs it again and then counts
                // down in its finally block.
                throw ex;
            }
        }


        /// <summary>
        /// finds the folder for the destination PST
        /// </summary>
        /// <param Variable Name="rdoDestSession"></param>
        /// <param Variable Name="rdoSourceFolder"></param>
        /// <returns></returns>
        internal RDOFolder findFolderThreadPool(RDOSession rdoSession, RDOFolder2 rdoSourceFolder, string sourceStoreName,
                                    string destStoreName, string folderPath, RDOFolder2 p_objFolder, RDOSession rdoSourceSession)
        {
            // Finds or creates the output folder that matches a source folder path, one level at a
            // time, and returns the deepest one. Example with output name Dest and path
            // \\Src\Inbox\Sub: the path becomes Dest\Inbox\Sub. Each pass then tries \\Dest\,
            // \\Dest\Inbox\ and finally \\Dest\Inbox\Sub\ in the output session, and creates any
            // level that is missing under the level above.
            RDOFolder rdoDestFolder = null;
            RDOFolder rdoSourceFolderNavigator = null;
            string strSourceFolderPath = null;
            string strSourceFolder = null;
            int destFolderType = 0;
            try
            {

                Application.DoEvents();
                RDOFolder rdoSubFolder = null;
                string strFolderPath = "\\\\";
                string[] strFolderName = null;
                // Drops the leading backslashes so the first segment, the store name, can be
                // swapped for the output name.
                folderPath = folderPath.TrimStart('\\');
                strSourceFolderPath = folderPath;
                if (folderPath.IndexOf('\\') > 0)
                {
                    // Replaces the store part with the output's display name and keeps the rest of
                    // the path.
                    folderPath = destStoreName + folderPath.Substring(folderPath.IndexOf('\\'));
                }
                else
                {
                    // A path with no backslash is just the store root, so only the output root is
                    // looked up.
                    folderPath = destStoreName;
                }
                strFolderName = folderPath.Split('\\');
                for (int folderCnt = 0; folderCnt < strFolderName.Length; folderCnt++)
                {
                    Application.DoEvents();
                    rdoDestFolder = null;
                    // strFolderPath grows by one segment on each pass and always keeps a trailing
                    // backslash.
                    strFolderPath = strFolderPath + strFolderName[folderCnt] + "\\";
                    try
                    {
                        try
                        {
                            Application.DoEvents();
                            // Builds the path of the same level in the source store. For example,
                            // \\Dest\Inbox\ gives \Inbox\ and then \\Src\Inbox, using
                            // m_ObjSourceStore.Name for the store part.
                            strSourceFolder = strFolderPath.TrimStart('\\');
                            if (strSourceFolder.IndexOf('\\') < 0)
                            {
                                strSourceFolderPath = "\\\\" + m_ObjSourceStore.Name;
                            }
                            else
                            {
                                strSourceFolder = strSourceFolder.Substring(strSourceFolder.IndexOf('\\'));
                                strSourceFolderPath = "\\\\" + m_ObjSourceStore.Name + strSourceFolder;
                            }
                            strSourceFolderPath = strSourceFolderPath.TrimEnd('\\');
                            Application.DoEvents();
                            rdoSourceFolderNavigator = rdoSourceSession.GetFolderFromPath(strSourceFolderPath);
                            // The source folder's default item type decides the type of any folder
                            // created at this level.
                            destFolderType = rdoSourceFolderNavigator.DefaultItemType;
                        }
                        catch
                        {
                            // If the source level cannot be opened, the type of the folder passed
                            // in is used instead.
                            destFolderType = rdoSourceFolder.DefaultItemType;
                        }
                        // A failed lookup is caught and logged below, which leaves rdoDestFolder
                        // null so that the level gets created.
                        rdoDestFolder = rdoSession.GetFolderFromPath(strFolderPath);
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                    + "findFolderThreadPool    ->  " + ex.StackTrace
                                    + Environment.NewLine
                                    + ex.Message);
                    }
                    if (rdoDestFolder == null)
                    {
                        // Turns %2F, %25 and %5C in the segment back into /, % and \ so the new
                        // folder carries the plain name.
                        string folderName = strFolderName[folderCnt].Replace("%2F", @"/");
                        folderName = folderName.Replace("%25", "%");
                        folderName = folderName.Replace("%5C", @"\");
                        // Values 0 to 5 are the Outlook item types mail, appointment, contact,
                        // task, journal and note, and each picks the matching default folder kind.
                        // Any other value gets a plain folder.
                        switch (destFolderType)
                        {
                            case 0:
                                rdoDestFolder = rdoSubFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderInbox);
                                break;
                            case 1:
                                rdoDestFolder = rdoSubFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderCalendar);
                                break;
                            case 2:
                                rdoDestFolder = rdoSubFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderContacts);
                                break;
                            case 3:
                                rdoDestFolder = rdoSubFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderTasks);
                                break;
                            case 4:
                                rdoDestFolder = rdoSubFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderJournal);
                                break;
                            case 5:
                                rdoDestFolder = rdoSubFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderNotes);
                                break;
                            default:
                                rdoDestFolder = rdoSubFolder.Folders.Add(folderName);
                                break;
                        }
                    }
                    // The folder just found or created becomes the parent for the next segment.
                    rdoSubFolder = rdoDestFolder;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                        + "findFolderThreadPool    ->  " + ex.StackTrace
                        + Environment.NewLine
                        + ex.Message);
                // Rethrown, so the caller sees the failure instead of a partial result.
                throw ex;
            }
            return rdoDestFolder;
        }

        /// <summary>
        /// Returns query for Mails to be splited After Selected Date
        /// </summary>
        /// <param Variable Name="p_strSelDate"></param>
        /// <returns></returns>
        private string getAfterDateQuery(string p_strSelDate)
        {
            // Builds one SQL-style filter from six OR-ed parts, each pairing a date column with a
            // message class setting from the app config. Tasks match on StartDate, or on
            // CreationTime when StartDate is null. Calendar items match on Start and contacts on
            // CreationTime. Mail matches on ReceivedTime, or on CreationTime when ReceivedTime is
            // null, and excludes the calendar class. Every date test here is greater-than.
            Application.DoEvents();
            string strAfterTask;
            string strAfterTaskCC;
            string strDateQueryAfterCalender;
            string strDateQueryAfterContact;
            string strDateQueryAfter;
            string strDateQueryAfterTaskRequestAccept;
            string strAfter;
            try
            {
                // The setting values are inserted as they stand, so each must already be written
                // in the form the query syntax expects inside IN ( ) or after LIKE.
                strAfterTask = "(([StartDate] > '" + p_strSelDate +
                    "')  AND  MessageClass IN (" + ConfigurationManager.AppSettings["TaskMessageClass"] + "))  ";
                strAfterTaskCC = "(([StartDate] IS NULL)AND([CreationTime] > '" + p_strSelDate +
                    "')  AND  MessageClass IN (" + ConfigurationManager.AppSettings["TaskMessageClass"] + "))  ";
                strDateQueryAfterCalender = "(([Start] > '" + p_strSelDate +
                    @"')  AND  MessageClass LIKE " + ConfigurationManager.AppSettings["CalendarMessageClass"] + ")  ";
                strDateQueryAfterContact = "((CreationTime > '" + p_strSelDate +
                    @"') AND  MessageClass LIKE " + ConfigurationManager.AppSettings["ContactMessageClass"] + ")  ";
                strDateQueryAfter = @"((ReceivedTime > '" + p_strSelDate +
                @"') AND  (MessageClass IN (" + ConfigurationManager.AppSettings["MailMessageClass"] + @")) AND(MessageClass <> "
                + ConfigurationManager.AppSettings["CalendarMessageClass"] + "))";
                strDateQueryAfterTaskRequestAccept = "(([ReceivedTime] IS NULL)AND(" +
                    "[CreationTime] > '" + p_strSelDate + @"') AND  (MessageClass IN ("
                    + ConfigurationManager.AppSettings["MailMessageClass"] + @")) AND(MessageClass <> "
                    + ConfigurationManager.AppSettings["CalendarMessageClass"] + "))";
                // Each part is already in parentheses, so joining the parts with a bare OR keeps
                // each AND group intact.
                strAfter = strDateQueryAfterCalender + "OR" + strDateQueryAfterContact + "OR" +
                     strAfterTask + "OR" + strAfterTaskCC + "OR" + strDateQueryAfter + "OR" +
                     strDateQueryAfterTaskRequestAccept;

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                            + "getAfterDateQuery    ->  " + ex.StackTrace
                            + Environment.NewLine
                            + ex.Message);
                // Returns null on failure, and the caller assigns the result straight to the
                // search criteria.
                strAfter = null;
            }
            return strAfter;
        }
        /// <summary>
        /// Returns query for Mails to be splited Before and On Selected Date
        /// </summary>
        /// <param Variable Name="p_strSelDate"></param>
        /// <returns></returns>
        private string getBeforeDateQuery(string p_strSelDate)
        {
            // Uses the same six parts as getAfterDateQuery, with <= in place of >. For any one
            // part, a date column that has a value passes either the before test or the after
            // test, never both.
            string strBeforeTask;
            string strBeforeTaskCC;
            string strBeforeAndOnCalender;
            string strBeforeandOnContact;
            string strBeforeandOn;
            string strBeforeandOnTaskRequestAccept;
            string strBefore;
            try
            {
                Application.DoEvents();
                strBeforeTask = "(([StartDate] <= '" + p_strSelDate +
                    "')  AND  MessageClass IN (" + ConfigurationManager.AppSettings["TaskMessageClass"] + "))  ";
                strBeforeTaskCC = "(([StartDate] IS NULL)AND([CreationTime] <= '" + p_strSelDate +
                    "')  AND  MessageClass IN (" + ConfigurationManager.AppSettings["TaskMessageClass"] + "))  ";
                strBeforeAndOnCalender = "(([Start] <= '" + p_strSelDate
                    + @"')  AND  MessageClass LIKE " + ConfigurationManager.AppSettings["CalendarMessageClass"] + ")  ";
                strBeforeandOnContact = "((CreationTime <= '" + p_strSelDate +
                @"') AND  MessageClass LIKE " + ConfigurationManager.AppSettings["ContactMessageClass"] + ")  ";
                strBeforeandOn = @"((ReceivedTime <= '" + p_strSelDate +
                @"') AND  (MessageClass IN (" + ConfigurationManager.AppSettings["MailMessageClass"] + @")) AND(MessageClass <> "
                + ConfigurationManager.AppSettings["CalendarMessageClass"] + "))";
                strBeforeandOnTaskRequestAccept = "(([ReceivedTime] IS NULL)AND([CreationTime] <= '" + p_strSelDate +
                @"') AND  (MessageClass IN (" + ConfigurationManager.AppSettings["MailMessageClass"] + @")) AND(MessageClass <> "
                + ConfigurationManager.AppSettings["CalendarMessageClass"] + "))";

                strBefore = strBeforeAndOnCalender + "OR" + strBeforeandOnContact + "OR" +
                    strBeforeTask + "OR" + strBeforeTaskCC + "OR" + strBeforeandOn + "OR" +
                    strBeforeandOnTaskRequestAccept;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                            + "getBeforeDateQuery    ->  " + ex.StackTrace
                            + Environment.NewLine
                            + ex.Message);
                strBefore = null;
            }
            return strBefore;
        }

        /// <summary>
        /// Runs the whole split on the calling thread. It counts folders for progress, builds the
        /// compare table, processes the root and then each subfolder tree, and finally records
        /// counts for each output that was opened and saves it.
        /// </summary>
        internal void SplitOld(DateTime f_dtSelectedDate, RDOPstStore f_objSourceStore, string f_destPath, Boolean f_isUnicode, RDOSession f_rdoSourceSession)
        {
            string selDate = null;
            try
            {
                Application.DoEvents();
                m_ObjSourceStore = f_objSourceStore;
                m_DestinationPath = f_destPath;
                this.m_RDOSourceSession = f_rdoSourceSession;
                selDate = m_UtilFunctionsControl.createDateTime(f_dtSelectedDate.Day, f_dtSelectedDate.Month,
                    f_dtSelectedDate.Second, f_dtSelectedDate.Minute, f_dtSelectedDate.Hour, f_dtSelectedDate.Year);

                if (!Directory.Exists(m_DestinationPath))
                {
                    System.IO.Directory.CreateDirectory(m_DestinationPath);
                }
                Application.DoEvents();
                // Fills m_iTotalFoldCnt, which with the root is the denominator for the progress
                // figure in splitBySelDateOldFormatExec.
                getFolderCount(m_ObjSourceStore.IPMRootFolder);
                m_UtilFunctionsControl.InitialiseDatatable(m_ObjSourceStore.IPMRootFolder, ref m_objCompareTable);
                Application.DoEvents();
                splitBySelDateOldFormatExec(m_ObjSourceStore.IPMRootFolder, m_ObjSourceStore.Name, f_isUnicode, f_dtSelectedDate, selDate);
                RDOFolder subFolder = null;
                // The root was handled just above, so the loop starts from its children.
                // splitBySelDateOldFormat handles each child and everything below it.
                for (int folderNo = 1; folderNo <= m_ObjSourceStore.IPMRootFolder.Folders.Count; folderNo++)
                {
                    subFolder = m_ObjSourceStore.IPMRootFolder.Folders[folderNo];
                    splitBySelDateOldFormat(subFolder, m_ObjSourceStore.Name, f_isUnicode, f_dtSelectedDate, selDate);
                }
                // An output is only opened when some folder had items on that side, so a null
                // store means that file was never created.
                if (m_rdoBeforeDestPstStore != null)
                {
                    m_UtilFunctionsControl.AddCountOfSubFolderForSingleCopy(m_rdoBeforeDestPstStore.IPMRootFolder as RDOFolder2, m_befDatePSTName, ref m_objCompareTable);
                    // Counts are read from the finished output tree before it is saved.
                    m_rdoBeforeDestPstStore.Save();
                    try
                    {
                        // A failure here is shown to the user but does not stop the other output
                        // from being saved.
                        m_rdoBeforeDestPstStore.Remove();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                if (m_rdoAfterDestPstStore != null)
                {
                    Application.DoEvents();
                    m_UtilFunctionsControl.AddCountOfSubFolderForSingleCopy(m_rdoAfterDestPstStore.IPMRootFolder as RDOFolder2, m_aftDatePSTName, ref m_objCompareTable);
                    m_rdoAfterDestPstStore.Save();
                    try
                    {
                        m_rdoAfterDestPstStore.Remove();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                // Ends the session of the last output opened. If no item fell on either side, no
                // session exists and the outer catch logs the error.
                m_objRDOSession.Logoff();
            }

            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                + "SplitOld    ->  " + ex.StackTrace
                                + Environment.NewLine
                                + ex.Message);
            }
            finally
            {
                // As in the thread-pool path, the end-of-run steps run even after an error.
                m_percent = 100;
                percentEvent();
                hideProgressBarEvent();
                PrinoVex.Gadgets.Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Split Done Successfully.", PrinoVex.Gadgets.Choice.OK, PrinoVex.Gadgets.IconType.INFORMATION);
            }
        }
        /// <summary>
        /// Depth-first walk that handles this folder and then calls itself for each subfolder, so
        /// every folder below the start is processed once, parents before children.
        /// </summary>
        private void splitBySelDateOldFormat(RDOFolder f_startFolder, string f_storeName,
                                                Boolean f_bIsUnicode, DateTime f_dtSelectedDate, string f_strSelDate)
        {
            try
            {
                Application.DoEvents();
                RDOFolder prntFolder = null;
                splitBySelDateOldFormatExec(f_startFolder, f_storeName, f_bIsUnicode, f_dtSelectedDate, f_strSelDate);
                for (int subFolderNo = 1; subFolderNo <= f_startFolder.Folders.Count; subFolderNo++)
                {
                    prntFolder = f_startFolder.Folders[subFolderNo];
                    splitBySelDateOldFormat(prntFolder, f_storeName, f_bIsUnicode, f_dtSelectedDate, f_strSelDate);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                            + "splitBySelDateOldFormat    ->  " + ex.StackTrace
                            + Environment.NewLine
                            + ex.Message);
            }
        }

        /// <summary>
        /// Splits the items of one folder between the two outputs with Restrict, using a date
        /// column chosen by the folder's default item type. Each side is copied into the matching
        /// folder of its output, and progress is updated afterwards.
        /// </summary>
        private void splitBySelDateOldFormatExec(RDOFolder f_startFolder, string f_storeName,
            Boolean f_bIsUnicode, DateTime f_dtSelectedDate, string f_strSelDate)
        {
            string strNo = "";
            string destStore = "";
            int folCnt = 0;
            RDOItems rdoItemsBeforeDate;
            RDOItems rdoItemsAfterDate;
            RDOFolder prntFolder = null;
            RDOMail rdoMail = null;
            string fieldName = null;
            try
            {
                Application.DoEvents();
                prntFolder = f_startFolder;
                // Counted on entry, so the progress figure at the end includes the folder now
                // being handled.
                m_FolderCounter++;
                this.m_FolderName = prntFolder.Name;
                RDOItems parentFolderItems = prntFolder.Items;
                // Item type 1 (appointment) and 4 (journal) use Start, 2 (contact) and 3 (task)
                // use CreationTime, and all other types use ReceivedTime.
                switch ((parentFolderItems.Parent as RDOFolder).DefaultItemType)
                {
                    case 1:
                        fieldName = "Start";
                        break;
                    case 3:
                        fieldName = "CreationTime";
                        break;
                    case 2:
                        fieldName = "CreationTime";
                        break;
                    case 4:
                        fieldName = "Start";
                        break;
                    default:
                        fieldName = "ReceivedTime";
                        break;

                }
                // The two filters use <= and >, so each item with a value in the column goes to
                // one output only.
                rdoItemsBeforeDate = parentFolderItems.Restrict(fieldName + " <= '" + f_strSelDate + "'");
                rdoItemsAfterDate = parentFolderItems.Restrict(fieldName + $"  > '{f_strSelDate}'");
                Application.DoEvents();
                RDOFolder2 prntFolder2;
                int msgNoBeforeDate;
                int msgNoAfterDate;
                RDOFolder2 rdoSourceFolder;
                // The output is opened again through a new session for every folder that has items
                // on this side. The file name stays the same, so all those folders write into one
                // output.
                if (rdoItemsBeforeDate.Count > 0)
                {
                    m_pstName = "Before_" + f_dtSelectedDate.Year + "-" + f_dtSelectedDate.Month + "-" + f_dtSelectedDate.Day;
                    destStore = m_DestinationPath + m_pstName + ".pst";
                    m_befDatePSTName = m_pstName;
                    m_objRDOSession = new RDOSessionClass();
                    if (f_bIsUnicode)
                    {
                        Application.DoEvents();
                        // The source store's name becomes the output's display name, which is why
                        // findFolderThreadPool below receives f_storeName as the name to build
                        // paths from.
                        m_rdoBeforeDestPstStore = m_objRDOSession.LogonPstStore(destStore, rdoMsgFileFormat.rdoMsgFileUnicode, f_storeName);
                    }
                    else
                    {
                        m_rdoBeforeDestPstStore = m_objRDOSession.LogonPstStore(destStore, rdoMsgFileFormat.rdoMsgFileAnsi, f_storeName);
                    }
                    // First time only: copies the full source folder tree into the output and adds
                    // the output's compare-table column, so later folders find their targets
                    // already in place.
                    if (!m_isBeforeFolderAdded)
                    {
                        Application.DoEvents();
                        addFolders(m_ObjSourceStore.IPMRootFolder, m_rdoBeforeDestPstStore.IPMRootFolder as RDOFolder2);
                        m_objCompareTable.Columns.Add(m_pstName, typeof(int));
                        m_isBeforeFolderAdded = true;
                    }
                    labelEvent.Invoke();
                    prntFolder2 = prntFolder as RDOFolder2;
                    // Finds the output folder that matches this source folder's path.
                    // findFolderThreadPool creates any level it does not find.
                    m_ObjDestFolder = findFolderThreadPool(m_objRDOSession, prntFolder2,
                        m_rdoBeforeDestPstStore.Name, f_storeName, prntFolder2.FolderPath, prntFolder2, m_RDOSourceSession) as RDOFolder2;
                    ObjectHolder.m_objLogFile.Debug("To be find Folder Path::" + prntFolder2.FolderPath);
                    ObjectHolder.m_objLogFile.Debug("Destination Folder Path found::" + m_ObjDestFolder.FolderPath);
                    // The items are read by index from 1 to Count, and the 50-item limit is
                    // checked before each one.
                    for (msgNoBeforeDate = 1; msgNoBeforeDate <= rdoItemsBeforeDate.Count; msgNoBeforeDate++)
                    {
                        //////////////////////demo version 50 limit////////////
                        if ((PrinoVex.Gadgets.Util.IsFullVersion() == false && m_demoCnt > 50))
                        {
                            break;
                        }
                        m_demoCnt++;
                        try
                        {
                            // An item that cannot be read is logged and skipped, but it still
                            // counts toward the 50-item limit.
                            rdoMail = rdoItemsBeforeDate[msgNoBeforeDate];
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                        + "splitBySelDateOldFormat    ->  " + ex.StackTrace
                                        + Environment.NewLine
                                        + ex.Message);
                            continue;
                        }
                        copyMail(rdoMail, m_ObjDestFolder);
                        folCnt++;
                        // folCnt counts this folder's items across both sides, and the file name
                        // sent with it is empty.
                        this.itemCntByDateEvent(folCnt, m_ObjDestFolder.Name, strNo);
                    }
                }
                // Same steps as the before side, using the after store, flag, name and filter.
                if (rdoItemsAfterDate.Count > 0)
                {
                    Application.DoEvents();
                    m_pstName = "After_" + f_dtSelectedDate.Year + "-" + f_dtSelectedDate.Month + "-" + f_dtSelectedDate.Day;
                    destStore = m_DestinationPath + m_pstName + ".pst";
                    m_aftDatePSTName = m_pstName;
                    m_objRDOSession = new RDOSessionClass();
                    if (f_bIsUnicode)
                    {
                        m_rdoAfterDestPstStore = m_objRDOSession.LogonPstStore(destStore, rdoMsgFileFormat.rdoMsgFileUnicode, f_storeName);
                    }
                    else
                    {
                        m_rdoAfterDestPstStore = m_objRDOSession.LogonPstStore(destStore, rdoMsgFileFormat.rdoMsgFileAnsi, f_storeName);
                    }
                    if (!m_isAfterFolderAdded)
                    {
                        Application.DoEvents();
                        addFolders(m_ObjSourceStore.IPMRootFolder, m_rdoAfterDestPstStore.IPMRootFolder as RDOFolder2);
                        m_objCompareTable.Columns.Add(m_pstName, typeof(int));
                        m_isAfterFolderAdded = true;
                    }
                    labelEvent.Invoke();
                    rdoSourceFolder = prntFolder as RDOFolder2;
                    m_ObjDestFolder = findFolderThreadPool(m_objRDOSession, rdoSourceFolder,
                        m_rdoAfterDestPstStore.Name, f_storeName, rdoSourceFolder.FolderPath, rdoSourceFolder,
                        m_RDOSourceSession) as RDOFolder2;
                    ObjectHolder.m_objLogFile.Debug("To be find Folder Path::" + rdoSourceFolder.FolderPath);
                    ObjectHolder.m_objLogFile.Debug("Destination Folder Path found::" + m_ObjDestFolder.FolderPath);
                    for (msgNoAfterDate = 1; msgNoAfterDate <= rdoItemsAfterDate.Count; msgNoAfterDate++)
                    {
                        //////////////////////demo version 50 limit////////////
                        if ((PrinoVex.Gadgets.Util.IsFullVersion() == false && m_demoCnt > 50))
                        {
                            break;
                        }
                        m_demoCnt++;
                        try
                        {
                            rdoMail = rdoItemsAfterDate[msgNoAfterDate];
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                        + "splitBySelDateOldFormat    ->  " + ex.StackTrace
                                        + Environment.NewLine
                                        + ex.Message);
                            continue;
                        }
                        copyMail(rdoMail, m_ObjDestFolder);
                        folCnt++;
                        this.itemCntByDateEvent(folCnt, m_ObjDestFolder.Name, strNo);
                    }
                }
                Application.DoEvents();
                // Progress is the share of folders visited against the count from getFolderCount
                // and the root. For example, 3 of 12 folders gives (3 / 12) * 100 = 25.
                float temp = ((float)m_FolderCounter / (float)(m_iTotalFoldCnt + 1)) * 100;
                this.m_percent = (int)temp;
                percentEvent();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                            + "splitBySelDateOldFormat    ->  " + ex.StackTrace
                            + Environment.NewLine
                            + ex.Message);
            }
        }
        /// <summary>
        /// Method to copy mail to Destination PST
        /// </summary>
        /// <param Variable Name="rdoMail"></param>
        /// <param Variable Name="objDestFolder"></param>
        private void copyMail(RDOMail rdoMail, RDOFolder2 objDestFolder)
        {
            // Copies one item to a destination folder. The listed message classes go through
            // CopyTo. Any other class is saved to import.msg in the startup folder and imported
            // into a new item of the folder's default type. Failures are logged and the item is
            // skipped.
            Application.DoEvents();
            try
            {
                if (rdoMail.MessageClass != "IPM.Note" && rdoMail.MessageClass != "IPM.Appointment" &&
                    rdoMail.MessageClass != "IPM.Task" && rdoMail.MessageClass != "IPM.TaskRequest.Accept" && rdoMail.MessageClass != "IPM.TaskRequest.Decline"
                    && rdoMail.MessageClass != "IPM.TaskRequest" && rdoMail.MessageClass != "IPM.TaskRequest.Update" && rdoMail.MessageClass != "IPM.Contact")
                {
                    // The same file is overwritten for each item, and this method takes no lock.
                    string fileName = Application.StartupPath + "\\import.msg";
                    rdoMail.SaveAs(fileName, rdoSaveAsType.olMSG);
                    RDOMail newmail = objDestFolder.Items.Add(objDestFolder.DefaultItemType);
                    newmail.Import(fileName, rdoSaveAsType.olMSG);
                    newmail.Save();
                }
                else
                {
                    rdoMail.CopyTo(objDestFolder);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                        + "copyMail    ->  " + ex.StackTrace
                        + Environment.NewLine
                        + ex.Message);
            }
        }
        /// <summary>
        /// Method to Get folder counts
        /// </summary>
        /// <param Variable Name="startFolder"></param>
        private void getFolderCount(RDOFolder startFolder)
        {
            // Adds one for each folder below startFolder at every depth, not counting startFolder
            // itself. For a root with two subfolders, one of which has three children, the total
            // grows by 5.
            try
            {
                Application.DoEvents();
                foreach (RDOFolder subFolder in startFolder.Folders)
                {
                    this.m_iTotalFoldCnt++;
                    if (subFolder.Folders.Count > 0)
                    {
                        this.getFolderCount(subFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                            + "getFolderCount    ->  " + ex.StackTrace
                            + Environment.NewLine
                            + ex.Message);
            }
        }

        /// <summary>
        /// Method to find the destination folder matching the source folder path
        /// </summary>
        /// <param Variable Name="p_objDestFolder"></param>
        /// <param Variable Name="pstFolderPath"></param>
        public void findSimilarFoldObj(RDOFolder p_objDestFolder, string pstFolderPath)
        {
            // Rebuilds a source-store path from a destination path and searches the destination
            // tree for a folder with exactly that path, leaving any match in m_ObjDestFolder.
            // Example: \\Dest\Inbox becomes \Inbox and then \\Src\Inbox, with any trailing
            // backslash trimmed.
            Application.DoEvents();
            string sourceFolderPath = null;
            string strSourceFolder = null;
            try
            {
                sourceFolderPath = pstFolderPath;
                pstFolderPath = pstFolderPath.TrimStart('\\');
                if (pstFolderPath.IndexOf('\\') < 0)
                {
                    // A path with no second segment maps to the source root.
                    sourceFolderPath = "\\\\" + m_ObjSourceStore.Name;
                }
                else
                {
                    pstFolderPath = pstFolderPath.Substring(pstFolderPath.IndexOf('\\'));
                    sourceFolderPath = "\\\\" + m_ObjSourceStore.Name + pstFolderPath;
                }
                sourceFolderPath = sourceFolderPath.TrimEnd('\\');
                Application.DoEvents();
                findFolderRecur(p_objDestFolder, sourceFolderPath);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                            + "findSimilarFoldObj    ->  " + ex.StackTrace
                            + Environment.NewLine
                            + ex.Message);
            }
        }

        /// <summary>
        /// Method to Find folder recursively in the destination PST
        /// </summary>
        /// <param Variable Name="p_objDestFolder"></param>
        /// <param Variable Name="sourceFolderPath"></param>
        private void findFolderRecur(RDOFolder p_objRDSDestFolder, string sourceFolderPath)
        {
            try
            {
                // Depth-first search that checks this folder, then each child, and then each
                // child's subtree when the child has subfolders. If nothing matches,
                // m_ObjDestFolder keeps whatever it held before.
                RDOFolder2 p_objDestFolder = p_objRDSDestFolder as RDOFolder2;
                Application.DoEvents();
                if (p_objDestFolder.FolderPath == sourceFolderPath)
                {
                    m_ObjDestFolder = p_objDestFolder;
                    return;
                }
                else
                {
                    // The break stops the loop at this level once a direct child matches.
                    foreach (RDOFolder2 objSubFolder in p_objRDSDestFolder.Folders)
                    {
                        if (objSubFolder.FolderPath == sourceFolderPath)
                        {
                            m_ObjDestFolder = objSubFolder;
                            break;
                        }
                        if (objSubFolder.Folders.Count > 0)
                        {
                            findFolderRecur(objSubFolder as RDOFolder, sourceFolderPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDte    ->  "
                            + "findFolderRecur    ->  " + ex.StackTrace
                            + Environment.NewLine
                            + ex.Message);
            }
        }
        /// <summary>
        /// Method to Add Folder(s) to Destination PST
        /// </summary>
        /// <param Variable Name="f_startFolder"></param>
        /// <param Variable Name="f_destRootFolder"></param>
        public void addFolders(RDOFolder f_startFolder, RDOFolder2 f_destRootFolder)
        {
            // Rebuilds the destination folder's children as a copy of the source folder's tree. It
            // first deletes every existing child, starting from the last index so that deletions
            // do not shift the children still to visit. It then creates each source child with the
            // matching default folder kind and recurses into it through m_ObjDestFolder.
            Application.DoEvents();
            try
            {
                for (int folderNo = f_destRootFolder.Folders.Count; folderNo >= 1; folderNo--)
                {
                    f_destRootFolder.Folders[folderNo].Delete();
                }
                foreach (RDOFolder folder in f_startFolder.Folders)
                {
                    // Undoes the %25, %2F and %5C escapes so the new folders get the plain names.
                    string folderName = folder.Name;
                    folderName = folderName.Replace("%25", "%");
                    folderName = folderName.Replace("%2F", "/");
                    folderName = folderName.Replace("%5C", @"\");
                    switch (folder.DefaultItemType)
                    {
                        case 0:
                            m_ObjDestFolder = f_destRootFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderInbox) as RDOFolder2;
                            break;
                        case 1:
                            m_ObjDestFolder = f_destRootFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderCalendar) as RDOFolder2;
                            break;
                        case 2:
                            m_ObjDestFolder = f_destRootFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderContacts) as RDOFolder2;
                            break;
                        case 3:
                            m_ObjDestFolder = f_destRootFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderTasks) as RDOFolder2;
                            break;
                        case 4:
                            m_ObjDestFolder = f_destRootFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderJournal) as RDOFolder2;
                            break;
                        case 5:
                            m_ObjDestFolder = f_destRootFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderNotes) as RDOFolder2;
                            break;
                        // Other item types get an Inbox-kind folder. If that add fails, the error
                        // is logged and the loop goes on.
                        default:
                            try
                            {
                                m_ObjDestFolder = f_destRootFolder.Folders.Add(folderName, rdoDefaultFolders.olFolderInbox) as RDOFolder2;
                            }
                            catch (Exception ex)
                            {
                                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                                    + "addFolders    ->  " + ex.StackTrace
                                    + Environment.NewLine
                                    + ex.Message);
                            }
                            break;
                    }
                    // Recurses only when the source child has children of its own, with the folder
                    // just created as the new parent.
                    if (folder.Folders.Count > 0)
                    {
                        addFolders(folder, m_ObjDestFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByDate    ->  "
                        + "addFolders    ->  " + ex.StackTrace
                        + Environment.NewLine
                        + ex.Message);
            }
        }

        #endregion
    }
}
