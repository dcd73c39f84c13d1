/*
 * Splits a PST store into one new PST file per calendar year, reporting progress to a SplitStatus
 * control as it goes. splitByYearly parses the year range, clears leftover yearly search folders
 * and hands the range to SplitByYearlyExecution, which runs splitByYear once per year on the
 * calling thread. Each year builds a temporary search folder filtered by createQuery, opens its
 * own PST, rebuilds matching folders through findFolderThreadPool and copies each found item
 * across. The older path, splitByYearlyOldFormat, instead walks the source folder tree with
 * per-folder date filters and mirrors the whole tree once per year. Both paths share the progress
 * fields (m_percent, m_pstName, m_FolderName, m_FolderCounter) that the event handlers read, and
 * both fill m_objCompareTable, which is handed to the status control at the end.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using log4net.Config;
using Redemption;
using PrinoVex.Gadgets;

namespace QUARENOR.SplitPST
{
    public class SplitByYear
    {
        #region Members

        /// <summary>
        /// Passed as both the worker-thread and completion-port limits to ThreadPool.SetMaxThreads
        /// in splitByYearly.
        /// </summary>
        private const int MAX_THREADS = 10;
        /// <summary>
        /// Source store set by both public entry points before any work; splitByYear,
        /// findSimilarFoldObj and addFolders read it.
        /// </summary>
        private RDOPstStore m_ObjSourceStore;
        /// <summary>
        /// Source session used by findFolderThreadPool to open a source folder by path and read its
        /// default item type.
        /// </summary>
        private RDOSession m_objSourceRDOSession;
        /// <summary>
        /// Text shown by updateLabels: a folder name, or "No Mails For &lt;year&gt;" when a year
        /// had no matches.
        /// </summary>
        private String m_FolderName;
        /// <summary>
        /// Grows by one per destination folder built in splitByYear, or per visited folder in the
        /// old path; nothing resets it between runs.
        /// </summary>
        private long m_FolderCounter;
        /// <summary>
        /// Progress value 0 to 100 pushed by updateProgressBarValue; computed from finished years
        /// over total years, so 3 of 4 gives 75 and 1 of 3 truncates to 33.
        /// </summary>
        public int m_percent;
        /// <summary>
        /// Count of years finished so far, the numerator of m_percent; nothing resets it between
        /// runs on the same instance.
        /// </summary>
        private int m_iyearCnt;
        private int m_itotalYearCnt;
        /// <summary>
        /// Years still to finish; set to the span of the range and decremented once per year in the
        /// finally of splitByYear.
        /// </summary>
        private int m_siNumBusy;
        /// <summary>
        /// Filled with source folder rows by UtilFunctions.InitialiseDatatable, then given one int
        /// column per year with items; written out through HideProgressBar at the end.
        /// </summary>
        public DataTable m_objCompareTable = new DataTable();
        #endregion
        #region Delegates
        /// <summary>
        /// The handlers take no arguments and instead read the shared progress fields, so a field
        /// must be set before its event is raised.
        /// </summary>
        public delegate void PercentIncrement();
        public delegate void LabelUpdate();
        public delegate void OnHideProgressBar();
        public delegate void UpdateItemCountByDate(long itemCount, string folderName, string pstName);
        #endregion
        #region Event
        /// <summary>
        /// The four events are raised without a null check, so they rely on the subscriptions the
        /// constructor makes.
        /// </summary>
        public event PercentIncrement percentEvent;
        public event LabelUpdate labelEvent;
        public event OnHideProgressBar hideProgressBarEvent;
        public event UpdateItemCountByDate itemCntByDateEvent;
        #endregion
        #region Constructor
        /// <summary>
        /// Replaced by a fresh event for every year in SplitByYearlyExecution and set by the last
        /// splitByYear to finish.
        /// </summary>
        ManualResetEvent m_yearSingleEvent;
        private UtilFunctions m_UtilFunctionControl;
        /// <summary>
        /// Configures log4net from the application config, keeps the status control and subscribes
        /// this instance's own handlers to its four events; the control is stored first because
        /// every handler forwards to it.
        /// </summary>
        public SplitByYear(SplitStatus f_SplitStatusControl)
        {
            log4net.Config.XmlConfigurator.Configure();
            SplitStatusControl = f_SplitStatusControl;
            m_UtilFunctionControl = new UtilFunctions();
            percentEvent += updateProgressBarValue;
            labelEvent += updateLabels;
            hideProgressBarEvent += SplitByYear_hideProgressBarEvent;
            itemCntByDateEvent += incrementItemCountByDate;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Forwards the running item count, destination folder name and PST name of the current
        /// year to the status control.
        /// </summary>
        public void incrementItemCountByDate(long itemCnt, string folderName, string pstName)
        {
            // Pumps the window message queue so the form keeps repainting while the split runs on
            // the same thread.
            Application.DoEvents();
            SplitStatusControl.UpdateItemCntByDate(itemCnt, folderName, pstName);
        }

        /// <summary>
        /// The CSV path is built by plain concatenation, so the destination path must end in a
        /// separator: a destination "D:\Out\" gives "D:\Out\ComparePST.csv".
        /// </summary>
        void SplitByYear_hideProgressBarEvent()
        {
            try
            {
                Application.DoEvents();
                SplitStatusControl.HideProgressBar(m_objCompareTable, m_DestinationPath + "ComparePST.csv");
            }
            catch (Exception ex)
            {
                // Errors here and in the other handlers are logged with time, method chain, stack
                // trace and message, and are not rethrown.
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  SplitByYear_hideProgressBarEvent    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        //Update progress bar
        public void updateProgressBarValue()
        {
            try
            {
                // Takes the same monitor as the item loop in splitByYear; Monitor locks are
                // reentrant, so a call from the thread already holding it does not block.
                lock (this)
                {
                    Application.DoEvents();
                    SplitStatusControl.UpdateProgressBarValue(m_percent);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  updateProgressBarValue    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }
        //Update Labels
        public void updateLabels()
        {
            try
            {
                Application.DoEvents();

                // Shows whatever m_pstName, m_FolderCounter and m_FolderName hold at the moment of
                // the call.
                SplitStatusControl.UpdateLabelText(m_pstName, m_FolderCounter, m_FolderName);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  updateLabels    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Entry point for the search-folder split; f_maxYear and f_minYear are year strings such
        /// as "2018" and "2015", and f_destPSTPath is the output folder with a trailing separator.
        /// </summary>
        public void splitByYearly(string f_destPSTPath, bool f_bIsUnicode, string f_maxYear, string f_minYear, RDOPstStore f_objSourceStore, RDOSession objrdoSession)
        {
            int l_maxYear = 0, l_minYear = 0, l_iyearCount = 0;
            try
            {
                try
                {
                    m_ObjSourceStore = f_objSourceStore;
                    m_objSourceRDOSession = objrdoSession;
                    Application.DoEvents();
                    // int.Parse throws on an empty or non-numeric year; the catch below shows an
                    // alert and returns before any folder or file is touched, though the source
                    // store and session fields are already assigned.
                    l_maxYear = int.Parse(f_maxYear);
                    l_minYear = int.Parse(f_minYear);
                    m_DestinationPath = f_destPSTPath;
                }
                catch (Exception ex)
                {
                    Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Please Select Year to Split.", Choice.OK, IconType.ERROR);
                    return;
                }

                try
                {
                    // A failure to change the pool limits is ignored and the split goes on.
                    System.Threading.ThreadPool.SetMaxThreads(MAX_THREADS, MAX_THREADS);
                }
                catch (Exception ex)
                {
                }

                // Inclusive span: 2015 to 2018 gives 4. If the minimum exceeds the maximum the
                // count is zero or less and the year loop does not run.
                m_siNumBusy = l_maxYear - l_minYear + 1;
                // Deletes search folders left by earlier runs whose names contain the yearly
                // prefix; a failure on one folder is ignored and the loop moves on.
                foreach (RDOFolder searchFolder in m_ObjSourceStore.SearchRootFolder.Folders)
                {
                    try
                    {
                        if (searchFolder.Name.Contains("QUARENOR Yearly Search"))
                        {
                            searchFolder.Delete();
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                // Denominator for the percent computed after each year in splitByYear.
                m_itotalYearCnt = l_maxYear - l_minYear + 1;
                // CreateDirectory also creates any missing parent directories.
                if (!Directory.Exists(f_destPSTPath))
                {
                    Directory.CreateDirectory(f_destPSTPath);
                }
                Application.DoEvents();
                // The last argument starts the per-year counter at 0.
                ThreadDataForYearly p_objThreadData = new ThreadDataForYearly(f_destPSTPath, f_bIsUnicode, l_maxYear, l_minYear, l_iyearCount);
                // Runs synchronously: this returns only after every year is done, the bar is
                // hidden and the final alert is closed.
                SplitByYearlyExecution(p_objThreadData);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  splitByYearly    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Casts its argument to ThreadDataForYearly; any other type throws InvalidCastException,
        /// which is logged, and the finally still reports completion.
        /// </summary>
        void SplitByYearlyExecution(object obj)
        {
            try
            {
                Application.DoEvents();
                String p_destPSTPath;
                bool f_bIsUnicode;
                int l_maxYear, l_minYear, l_iyearCount;
                ThreadDataForYearly p_objThreadData = (ThreadDataForYearly)obj;
                p_destPSTPath = p_objThreadData.m_destPSTPath;
                f_bIsUnicode = p_objThreadData.m_bIsUnicode;
                l_maxYear = p_objThreadData.m_maxYearCount;
                l_minYear = p_objThreadData.m_minYearCount;
                l_iyearCount = p_objThreadData.m_yearEventCount;
                // Rows for the source folders are set up before any year adds its column.
                m_UtilFunctionControl.InitialiseDatatable(m_ObjSourceStore.IPMRootFolder,ref m_objCompareTable) ;
                for (int iYearCount = l_minYear; iYearCount <= l_maxYear; iYearCount++)
                {
                    // A new event is made for each year, and only the one made last is waited on
                    // below. It is set in the finally of whichever year brings m_siNumBusy to
                    // zero. Each year is called directly, so that is the last year, and its event
                    // is already set by the time of the wait. The year before's event is closed.
                    if (m_yearSingleEvent != null)
                    {
                        m_yearSingleEvent.Close();
                    }
                    m_yearSingleEvent = new ManualResetEvent(false);
                    // Each year gets the current counter value, then the counter is incremented,
                    // so years 2015 to 2017 receive 0, 1 and 2.
                    ThreadPoolYearlyData p_objThreadPoolYearlyData = new ThreadPoolYearlyData(p_destPSTPath, m_ObjSourceStore.Name, m_ObjSourceStore, iYearCount, l_iyearCount, f_bIsUnicode);
                    l_iyearCount++;
                    // Each year runs to completion, including its finally, before the next one
                    // starts.
                    splitByYear(p_objThreadPoolYearlyData);
                    Application.DoEvents();
                }
                m_yearSingleEvent.WaitOne();
                m_yearSingleEvent.Close();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  splitByYearly    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
            finally
            {
                // Runs even after a logged exception, so the bar reaches 100, is hidden and the
                // success alert is shown in every case.
                m_percent = 100;
                percentEvent();
                hideProgressBarEvent();
                Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Split Done Successfully.", Choice.OK, IconType.INFORMATION);
            }
        }

        /// <summary>
        /// Splits one year: it fills a search folder with the year's items, opens the year's PST in
        /// a new session, rebuilds the source folder of each item inside it and copies the item
        /// there, then records per-folder counts and saves the store.
        /// </summary>
        void splitByYear(object obj)
        {

            Application.DoEvents();
            // Maps a folder path to its destination folder for this year only; it starts empty for
            // each year.
            Dictionary<String, RDOFolder> l_objFolderList = new Dictionary<String, RDOFolder>();
            ThreadPoolYearlyData l_objThreadPoolData = (ThreadPoolYearlyData)obj;
            string l_destpstPath = l_objThreadPoolData.m_DestinationPath;
            bool l_bIsuniCode = l_objThreadPoolData.m_IsUnicode;
            int itemCnt = 0;
            RDOSession rdosession = null;
            RDOPstStore pstDestStore = null;
            RDOFolder p_objDestFolder = null;
            RDOFolder2 l_objSourceFolder = null;
            RDOSearchFolder newSearchFolder = null;
            RDOMail newMsg = null;
            string l_sourceParentFolderPath = null;
            string query = null;
            string l_stPSTName = null;
            string msgFileName = null;
            try
            {
                Application.DoEvents();
                // One temporary search folder per year, named with the prefix and the year, e.g.
                // "QUARENOR Yearly Search2015". The finally deletes it again.
                newSearchFolder = l_objThreadPoolData.m_SourceStore.SearchRootFolder.Folders.AddSearchFolder("QUARENOR Yearly Search" + l_objThreadPoolData.m_Year, null);
                // Searches from the source IPM root; with IsRecursiveSearch set below, every
                // subfolder is included.
                newSearchFolder.SearchContainers.Add(m_ObjSourceStore.IPMRootFolder);
                Application.DoEvents();
                // The query argument is null here and is replaced by the built filter.
                query = createQuery(l_objThreadPoolData, query);
                newSearchFolder.SearchCriteria.AsSQL = query;
                newSearchFolder.IsRecursiveSearch = true;
                // IsForegroundSearch plus the loop below make the call wait until the search is
                // populated, polling IsRebuild every 500 ms; the UI is not pumped while waiting.
                newSearchFolder.IsForegroundSearch = true;
                newSearchFolder.Start();
                Application.DoEvents();
                while (newSearchFolder.IsRebuild)
                {
                    Thread.Sleep(500);
                }
                // A year with no matches creates no PST file and only updates the label text.
                if (newSearchFolder.Items.Count > 0)
                {
                    Application.DoEvents();
                    // For 2015 this gives the label name "2015.pst", the store display name "Split
                    // 2015" and the file "<destination>2015.pst"; findFolderThreadPool depends on
                    // that display name to resolve destination paths.
                    m_pstName = l_objThreadPoolData.m_Year + ".pst";
                    l_stPSTName = "Split "+ l_objThreadPoolData.m_Year;
                    l_destpstPath = l_destpstPath + l_objThreadPoolData.m_Year + ".pst";
                    // A separate session per year keeps each PST in its own logon; the finally
                    // logs it off.
                    rdosession = new RDOSession();
                    // The format flag picks Unicode or ANSI for the new PST file.
                    if (l_bIsuniCode)
                    {
                        pstDestStore = rdosession.LogonPstStore(l_destpstPath, rdoMsgFileFormat.rdoMsgFileUnicode, l_stPSTName, null, null);
                    }
                    else
                    {
                        pstDestStore = rdosession.LogonPstStore(l_destpstPath, rdoMsgFileFormat.rdoMsgFileAnsi, l_stPSTName, null, null);
                    }
                    // Removes any folders the destination store holds under its root, so only
                    // folders mirrored from the source receive items. The last goes first, so no
                    // folder is skipped.
                    for (int folderNo = pstDestStore.IPMRootFolder.Folders.Count; folderNo >= 1; folderNo--)
                    {
                        pstDestStore.IPMRootFolder.Folders[folderNo].Delete();
                    }
                    if (newSearchFolder.Items.Count > 0)
                    {
                        l_sourceParentFolderPath = ((RDOFolder2)pstDestStore.IPMRootFolder).FolderPath;
                        p_objDestFolder = pstDestStore.IPMRootFolder;
                        // l_objFolderList maps a folder path to its destination folder, so each
                        // folder is found or created once per year. It is seeded with the
                        // destination root under its own path.
                        l_objFolderList.Add(l_sourceParentFolderPath, p_objDestFolder);
                    }
                    Application.DoEvents();
                    // Items are read straight from the search folder, which holds matches from
                    // every source folder.
                    foreach (RDOMail sourceMsg in newSearchFolder.Items)
                    {
                        try
                        {
                            // Each item is handled inside a lock on this instance, the same
                            // monitor updateProgressBarValue takes.
                            lock (this)
                            {

                                // Outside the full version, copying stops once m_demoCnt passes
                                // 50; it starts at 1 and is never reset, so 50 items in total
                                // across all years and runs on this instance are copied. The break
                                // leaves the whole item loop.
                                if (!Util.IsFullVersion() && m_demoCnt > 50)
                                {
                                    break;
                                }
                                m_demoCnt++;
                                // The parent is cast to RDOFolder2 because only that type exposes
                                // FolderPath.
                                l_objSourceFolder = (RDOFolder2)sourceMsg.Parent;
                                l_sourceParentFolderPath = l_objSourceFolder.FolderPath;
                                itemCnt++;
                                Application.DoEvents();
                                // The first item seen from a source folder triggers the lookup or
                                // creation of its destination chain; later items from the same
                                // folder reuse the cached result.
                                if (!l_objFolderList.ContainsKey(l_sourceParentFolderPath))
                                {
                                    Application.DoEvents();
                                    p_objDestFolder = findFolderThreadPool(rdosession, l_objSourceFolder, l_objThreadPoolData.m_SourceStore.Name, l_stPSTName, l_sourceParentFolderPath);
                                    l_objFolderList.Add(l_sourceParentFolderPath, p_objDestFolder);
                                    // Keeps the last path segment: "\\Store\Inbox\Projects"
                                    // becomes "Projects", because the substring starts at the last
                                    // backslash and TrimStart removes it.
                                    m_FolderName = l_sourceParentFolderPath.Substring(l_sourceParentFolderPath.LastIndexOf('\\')).TrimStart('\\');
                                    m_FolderCounter++;
                                    labelEvent();
                                }
                                try
                                {
                                    // Only these exact message classes are copied directly with
                                    // CopyTo; every other class, for example "IPM.Note.SMIME", is
                                    // saved as an MSG file in the startup folder and imported into
                                    // a new item of the destination folder's default type.
                                    if (sourceMsg.MessageClass != "IPM.Note" && sourceMsg.MessageClass != "IPM.Appointment" && sourceMsg.MessageClass != "IPM.Task" && sourceMsg.MessageClass != "IPM.TaskRequest.Accept" && sourceMsg.MessageClass != "IPM.TaskRequest.Decline" && sourceMsg.MessageClass != "IPM.TaskRequest" && sourceMsg.MessageClass != "IPM.TaskRequest.Update" && sourceMsg.MessageClass != "IPM.Contact")
                                    {
                                        msgFileName = Application.StartupPath + "\\import.msg";
                                        sourceMsg.SaveAs(msgFileName, rdoSaveAsType.olMSG);
                                        newMsg = l_objFolderList[l_sourceParentFolderPath].Items.Add(l_objFolderList[l_sourceParentFolderPath].DefaultItemType);
                                        newMsg.Import(msgFileName, rdoSaveAsType.olMSG);
                                        newMsg.Save();
                                        try
                                        {
                                            // A temporary file that cannot be deleted is only
                                            // logged; the imported item stays.
                                            FileInfo m_objFileInfo = new FileInfo(msgFileName);
                                            if (m_objFileInfo.Exists)
                                            {
                                                m_objFileInfo.Delete();
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear   ->  splitByYear    ->  " + exc.StackTrace + System.Environment.NewLine + exc.Message);
                                        }
                                    }
                                    else
                                    {
                                        sourceMsg.CopyTo(l_objFolderList[l_sourceParentFolderPath]);
                                    }
                                    Application.DoEvents();
                                    // Reports the running count for this year, counting every item
                                    // reached including ones that later fail.
                                    itemCntByDateEvent(itemCnt, l_objFolderList[l_sourceParentFolderPath].Name, m_pstName);
                                }
                                catch (Exception exc)
                                {
                                    // Any failure of the direct route, including a CopyTo failure,
                                    // is retried once through an MSG file in a "Temp Mail"
                                    // subfolder of the startup folder; if that also fails the item
                                    // is logged and skipped.
                                    try
                                    {
                                        msgFileName = Application.StartupPath + "\\Temp Mail";
                                        if (!Directory.Exists(msgFileName))
                                        {
                                            Directory.CreateDirectory(msgFileName);
                                        }
                                        msgFileName = msgFileName + "\\import.msg";
                                        sourceMsg.SaveAs(msgFileName, rdoSaveAsType.olMSG);
                                        newMsg = l_objFolderList[l_sourceParentFolderPath].Items.Add(l_objFolderList[l_sourceParentFolderPath].DefaultItemType);
                                        newMsg.Import(msgFileName, rdoSaveAsType.olMSG);
                                        newMsg.Save();
                                        try
                                        {
                                            FileInfo m_objFileInfo = new FileInfo(msgFileName);
                                            if (m_objFileInfo.Exists)
                                            {
                                                m_objFileInfo.Delete();
                                            }
                                        }
                                        catch (Exception exc1)
                                        {
                                            ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear   ->  splitByYear    ->  " + exc1.StackTrace + System.Environment.NewLine + exc1.Message);
                                        }
                                        
                                    }
                                    catch (Exception exc2)
                                    {
                                        ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear   ->  splitByYear    ->  " + exc2.StackTrace + System.Environment.NewLine + exc2.Message);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  splitByYear    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
                        }
                    }
                    Application.DoEvents();
                    // Adds this year's count column only for years with items, after all copies
                    // are done.
                    m_objCompareTable.Columns.Add(l_objThreadPoolData.m_Year.ToString(), typeof(int));
                    // Counts the items of each folder in the new PST into that year's column.
                    m_UtilFunctionControl.AddCountOfSubFolderForSingleCopy((RDOFolder2)pstDestStore.IPMRootFolder, l_objThreadPoolData.m_Year.ToString(), ref m_objCompareTable);
                    // The store is saved here, before the finally logs its session off.
                    pstDestStore.Save();
                }
                else
                {
                    Application.DoEvents();
                    m_pstName = l_objThreadPoolData.m_Year + ".pst";
                    m_FolderName = "No Mails For " + l_objThreadPoolData.m_Year;
                }
                Application.DoEvents();
                // Raised for years with and without items, so the label always shows the last year
                // processed.
                labelEvent();
                m_iyearCnt++;
                {
                    // For example 2 of 4 years done gives 50; the cast to int truncates any
                    // fraction.
                    float f_percent = ((float)m_iyearCnt / (float)m_itotalYearCnt) * 100;
                    m_percent = (int)f_percent;
                    percentEvent();
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  splitByYear    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
            finally
            {
                // The store is saved before the session logs off, and the session logs off even
                // when the year failed.
                if (rdosession != null)
                {
                    // Only sessions that were opened, that is years with matches, are logged off.
                    rdosession.Logoff();
                }
                //remove the temporary search folder
                if (newSearchFolder != null)
                {
                    // The search folder is deleted even when the year failed part way.
                    newSearchFolder.Delete();
                }
                Application.DoEvents();
                ObjectHolder.m_objLogFile.Debug(l_objThreadPoolData.m_Year+" thread has done the job successfully");
                // Interlocked.Decrement returns the new value, so exactly one call sees zero and
                // sets the event that SplitByYearlyExecution waits on.
                if (Interlocked.Decrement(ref m_siNumBusy) == 0)
                {
                    m_yearSingleEvent.Set();
                }
            }
        }

        /// <summary>
        /// Builds the search filter by ORing six clauses that bound a date property to the year,
        /// for 2015 from '2015-01-01 00:00:00' to '2015-12-31 23:59:59'. The message class lists
        /// come from the app settings TaskMessageClass, CalendarMessageClass, ContactMessageClass
        /// and MailMessageClass and are spliced in verbatim, so each setting must already be valid
        /// SQL text for IN or LIKE.
        /// </summary>
        static String createQuery(ThreadPoolYearlyData threadPoolYearlyData, String query)
        {
            String taskQuery = "";
            String taskCreationQuery = "";
            String calendarQuery = "";
            String contactQuery = "";
            String mailQuery = "";
            String mailCreationQuery = "";
            try
            {
                Application.DoEvents();
                // Tasks match on StartDate; the next clause catches tasks with no StartDate by
                // their CreationTime.
                taskQuery = "(([StartDate] >= '"+threadPoolYearlyData.m_Year+"-01-01 00:00:00' AND [StartDate] <='"+threadPoolYearlyData.m_Year+"-12-31 23:59:59') AND  MessageClass IN ("+ConfigurationManager.AppSettings["TaskMessageClass"]+"))  ";
                taskCreationQuery = "(([StartDate] IS NULL)AND([CreationTime] >= '" + threadPoolYearlyData.m_Year + "-01-01 00:00:00' AND [CreationTime] <='" + threadPoolYearlyData.m_Year + "-12-31 23:59:59') AND  MessageClass IN (" + ConfigurationManager.AppSettings["TaskMessageClass"] + "))  ";
                // Calendar items match on Start and contacts on CreationTime.
                calendarQuery = "(([Start] >= '" + threadPoolYearlyData.m_Year + "-01-01 00:00:00' AND [Start] <='" + threadPoolYearlyData.m_Year + "-12-31 23:59:59') AND  MessageClass LIKE " + ConfigurationManager.AppSettings["CalendarMessageClass"] + ")  ";
                contactQuery = "((CreationTime >= '" + threadPoolYearlyData.m_Year + "-01-01 00:00:00' AND CreationTime <='" + threadPoolYearlyData.m_Year + "-12-31 23:59:59') AND  MessageClass LIKE " + ConfigurationManager.AppSettings["ContactMessageClass"] + ")  ";
                // Mail matches on ReceivedTime, or on CreationTime when ReceivedTime is null, and
                // both clauses exclude the calendar class even when the mail list contains it.
                mailQuery = "((ReceivedTime >= '" + threadPoolYearlyData.m_Year + "-01-01 00:00:00' AND ReceivedTime <='" + threadPoolYearlyData.m_Year + "-12-31 23:59:59') AND  (MessageClass IN (" + ConfigurationManager.AppSettings["MailMessageClass"] + ")) AND(MessageClass <> " + ConfigurationManager.AppSettings["CalendarMessageClass"] + "))";
                mailCreationQuery = "(([ReceivedTime] IS NULL)AND([CreationTime] >= '" + threadPoolYearlyData.m_Year + "-01-01 00:00:00' AND [CreationTime] <='" + threadPoolYearlyData.m_Year + "-12-31 23:59:59') AND  (MessageClass IN (" + ConfigurationManager.AppSettings["MailMessageClass"] + ")) AND(MessageClass <> " + ConfigurationManager.AppSettings["CalendarMessageClass"] + "))";
                // Clauses are joined by "OR" with no padding; each one ends in spaces or a closing
                // parenthesis, so the keywords stay separate.
                query = calendarQuery + "OR" + contactQuery + "OR" + taskQuery + "OR" + taskCreationQuery + "OR" + mailQuery + "OR" + mailCreationQuery;
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  splitByYear    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
            // If building throws, the incoming argument, null from splitByYear, is returned.
            return query;
        }
        #region "Code for ThreadPool"

        /// <summary>
        /// Finds or creates the destination folder matching a source path, one level at a time. For
        /// "\\Source\Inbox\Projects" and destStoreName "Split 2015" the segments are "Split 2015",
        /// "Inbox" and "Projects", and scannedPath grows to "\\Split 2015\", "\\Split 2015\Inbox\"
        /// and so on. Each level is looked up in the destination session and, if absent, created
        /// under the previous level with the folder type of the matching source folder.
        /// </summary>
        private RDOFolder findFolderThreadPool(RDOSession rdoSession, RDOFolder2 rdoSourceFolder, String sourceStoreName, String destStoreName, String folderPath)
        {
            RDOFolder rdoDestFolder = null;
            RDOFolder tempDesFolder = null;
            string scannedPath = "\\\\";
            String[] folders = null;
            RDOFolder rdoSourceTmpFolder = null;
            String sourceFolderPath = null;
            int i_defaultItemType = 0;
            try
            {
                Application.DoEvents();
                // Swaps the source store name for the destination store name while keeping the
                // rest of the path; a path with only one segment becomes just the store name.
                folderPath = folderPath.TrimStart('\\');
                if (folderPath.IndexOf('\\') > 0)
                {
                    folderPath = destStoreName + folderPath.Substring(folderPath.IndexOf('\\'));
                }
                else
                {
                    folderPath = destStoreName;
                }

                folders = folderPath.Split('\\');

                for (int currentFolder = 0; currentFolder < folders.Length; currentFolder++)
                {
                    Application.DoEvents();
                    rdoDestFolder = null;
                    scannedPath = scannedPath + folders[currentFolder] + "\\";
                    try
                    {
                        try
                        {
                            // Rebuilds the matching source path from scannedPath: "\\Split
                            // 2015\Inbox\" becomes "\\Source\Inbox" and the first level becomes
                            // "\\Source".
                            sourceFolderPath = scannedPath.TrimStart('\\');
                            if (sourceFolderPath.IndexOf('\\') < 0)
                            {
                                sourceFolderPath = "\\\\" + sourceStoreName;
                            }
                            else
                            {
                                sourceFolderPath = sourceFolderPath.Substring(sourceFolderPath.IndexOf('\\'));
                                sourceFolderPath = "\\\\" + sourceStoreName + sourceFolderPath;
                            }
                            sourceFolderPath = sourceFolderPath.TrimEnd('\\');
                            rdoSourceTmpFolder = m_objSourceRDOSession.GetFolderFromPath(sourceFolderPath);
                            i_defaultItemType = rdoSourceTmpFolder.DefaultItemType;
                        }
                        catch
                        {
                            // When the source folder cannot be opened, the item's own folder
                            // supplies the type.
                            i_defaultItemType = rdoSourceFolder.DefaultItemType;
                        }
                        // A level that does not exist makes this throw; the exception is logged
                        // and rdoDestFolder stays null, which leads to creation below.
                        rdoDestFolder = rdoSession.GetFolderFromPath(scannedPath);
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear   ->  findFolderThreadPool    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
                    }

                    if (rdoDestFolder == null)
                    {
                        // Names in FolderPath are escaped, so "A%2FB" is decoded to "A/B" before
                        // the folder is created; splitting on backslash happened first, so a
                        // decoded backslash stays inside the name.
                        folders[currentFolder] = folders[currentFolder].Replace("%2F", "/");
                        folders[currentFolder] = folders[currentFolder].Replace("%25", "%");
                        folders[currentFolder] = folders[currentFolder].Replace("%5C", "\\");
                        // Default item types 0 to 5 map to mail, calendar, contacts, tasks,
                        // journal and notes folders; any other value becomes a mail folder.
                        switch (i_defaultItemType)
                        {
                            case 0: rdoDestFolder = tempDesFolder.Folders.Add(folders[currentFolder], rdoDefaultFolders.olFolderInbox);
                                break;
                            case 1: rdoDestFolder = tempDesFolder.Folders.Add(folders[currentFolder], rdoDefaultFolders.olFolderCalendar);
                                break;
                            case 2: rdoDestFolder = tempDesFolder.Folders.Add(folders[currentFolder], rdoDefaultFolders.olFolderContacts);
                                break;
                            case 3: rdoDestFolder = tempDesFolder.Folders.Add(folders[currentFolder], rdoDefaultFolders.olFolderTasks);
                                break;
                            case 4: rdoDestFolder = tempDesFolder.Folders.Add(folders[currentFolder], rdoDefaultFolders.olFolderJournal);
                                break;
                            case 5: rdoDestFolder = tempDesFolder.Folders.Add(folders[currentFolder], rdoDefaultFolders.olFolderNotes);
                                break;
                            default: rdoDestFolder = tempDesFolder.Folders.Add(folders[currentFolder], rdoDefaultFolders.olFolderInbox);
                                break;
                        }
                    }
                    // Becomes the parent for the next level, so the store root found at the first
                    // level anchors every folder created below it.
                    tempDesFolder = rdoDestFolder;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  findFolderThreadPool    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
            // Returns the deepest level, or null if an exception stopped the walk; splitByYear
            // caches whatever comes back.
            return rdoDestFolder;
        }


        #endregion "Code for ThreadPool"

        #region Old Code

        /// <summary>
        /// Older split path: for each year it walks the whole source tree, filters each folder's
        /// items to that year, and writes them into "pst_&lt;year&gt;.pst", which is opened only
        /// once a folder with items is found and closed at the end of the year.
        /// </summary>
        public void splitByYearlyOldFormat(string f_destPSTPath, bool f_bIsUnicode, string f_maxYear, string f_minYear, RDOPstStore f_objSourceStore, RDOSession objrdoSession)
        {
            int l_maxYear = 0, l_minYear = 0;
            try
            {
                try
                {
                    m_ObjSourceStore = f_objSourceStore;
                    m_objSourceRDOSession = objrdoSession;
                    Application.DoEvents();
                    // Same parsing rule as splitByYearly: a bad year shows an alert and returns
                    // before any file is touched.
                    l_maxYear = int.Parse(f_maxYear);
                    l_minYear = int.Parse(f_minYear);
                }
                catch (Exception ex)
                {
                    Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Please Select Year to Split.", Choice.OK, IconType.ERROR);
                    return;
                }
                m_siNumBusy = l_maxYear - l_minYear + 1;
                m_itotalYearCnt = l_maxYear - l_minYear + 1;
                m_DestinationPath = f_destPSTPath;
                if (!Directory.Exists(m_DestinationPath))
                {
                    Directory.CreateDirectory(m_DestinationPath);
                }
                // Fills m_iTotalFoldCnt with the number of folders under the source root.
                getFolderCount(m_ObjSourceStore.IPMRootFolder);
                m_UtilFunctionControl.InitialiseDatatable(m_ObjSourceStore.IPMRootFolder,ref m_objCompareTable);
                Application.DoEvents();
                RDOFolder folder = null;
                for (int iYearCount = l_minYear; iYearCount <= l_maxYear; iYearCount++)
                {
                    // Cleared per year so the first folder with items in that year mirrors the
                    // full source tree into the new PST.
                    m_isFolderAdded = false;
                    // The root itself is filtered first, then each top-level folder and its
                    // subtree, depth first.
                    splitBySelYearOldFormatExec(m_ObjSourceStore.IPMRootFolder, m_ObjSourceStore.Name, f_bIsUnicode, iYearCount.ToString());
                    for (int iAllFolders = 1; iAllFolders <= m_ObjSourceStore.IPMRootFolder.Folders.Count; iAllFolders++)
                    {
                        folder = m_ObjSourceStore.IPMRootFolder.Folders[iAllFolders];
                        splitBySelYearOldFormat(folder, m_ObjSourceStore.Name, f_bIsUnicode, iYearCount.ToString());
                    }
                    if (m_DestPstStore != null)
                    {
                        // The count column is named "pst_<year>" here, while the newer path names
                        // it by the bare year.
                        m_UtilFunctionControl.AddCountOfSubFolderForSingleCopy((RDOFolder2)m_DestPstStore.IPMRootFolder, m_pstName, ref m_objCompareTable);
                        m_DestPstStore.Save();
                        try
                        {
                            // A failure to remove the store is logged and the year still
                            // completes.
                            m_DestPstStore.Remove();
                        }
                        catch (Exception exc)
                        {
                            ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear   ->  findFolderThreadPool    ->  " + exc.StackTrace + System.Environment.NewLine + exc.Message);
                        }
                        // The next year opens its own store, or has none when it has no items.
                        m_DestPstStore = null;
                    }
                    m_iyearCnt++;
                    {
                        // Same percent rule as the newer path, for example 1 of 4 years gives 25.
                        float f_percent = ((float)m_iyearCnt / (float)m_itotalYearCnt) * 100;
                        m_percent = (int)f_percent;
                        percentEvent();
                    }
                }
                // Logs off the session of the last folder that had items.
                m_objRDOSession.Logoff();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  splitByYearlyOldFormat    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
            finally
            {
                m_percent = 100;
                percentEvent();
                hideProgressBarEvent();
                Util.ShowAlert("QUARENOR", "QUARENOR Split Magic", "Split Done Successfully.", Choice.OK, IconType.INFORMATION);
            }
        }

        /// <summary>
        /// Processes one folder, then recurses into its children by 1-based index, so the whole
        /// subtree is covered depth first.
        /// </summary>
        void splitBySelYearOldFormat(RDOFolder f_startFolder, String f_storeName, bool f_bIsUnicode, String f_currYear)
        {
            try
            {
                RDOFolder tempFolder = null;
                splitBySelYearOldFormatExec(f_startFolder, f_storeName, f_bIsUnicode, f_currYear);
                for (int iFolder = 1; iFolder <= f_startFolder.Folders.Count; iFolder++)
                {
                    tempFolder = f_startFolder.Folders[iFolder];
                    splitBySelYearOldFormat(tempFolder, f_storeName, f_bIsUnicode, f_currYear);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByyear    ->  splitBySelyearOldFormat    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Copies one folder's items for one year: it picks a date property by folder type,
        /// restricts the items to the year and copies each match into the mirrored destination
        /// folder.
        /// </summary>
        void splitBySelYearOldFormatExec(RDOFolder f_startFolder, String f_storeName, bool f_bIsUnicode, String f_currYear)
        {
            try
            {
                String l_sourceFolderPath = "";
                String l_destPstPath = "";
                Int32 iMailCount = 0;
                RDOItems rdoItems;
                RDOFolder rdoFolder;
                RDOMail rdoMail;
                String l_sFieldName = null;
                String l_sDateFilterStart = null;
                String l_sDateFilterEnd = null;
                try
                {
                    l_sDateFilterStart = f_currYear + "-01-01 00:00:00";
                    l_sDateFilterEnd = f_currYear + "-12-31 23:59:59";

                    rdoFolder = f_startFolder;
                    // Counted for every visited folder, whether or not it has items for the year.
                    m_FolderCounter++;
                    m_FolderName = rdoFolder.Name;
                    {
                        // Type 1 (calendar) and 4 (journal) filter on Start, 3 (tasks) on
                        // StartDate, 2 (contacts) on CreationTime, and every other type on
                        // ReceivedTime.
                        switch (rdoFolder.DefaultItemType)
                        {
                            case 1:
                                l_sFieldName = "Start";
                                break;
                            case 3:
                                l_sFieldName = "StartDate";
                                break;
                            case 2:
                                l_sFieldName = "CreationTime";
                                break;
                            case 4:
                                l_sFieldName = "Start";
                                break;
                            default:
                                l_sFieldName = "ReceivedTime";
                                break;

                        }
                        // For a mail folder and 2015 this yields "ReceivedTime >= '2015-01-01
                        // 00:00:00' and ReceivedTime <= '2015-12-31 23:59:59'".
                        rdoItems = rdoFolder.Items.Restrict(l_sFieldName + " >= '" + l_sDateFilterStart + "' and " + l_sFieldName + " <= '" + l_sDateFilterEnd + "'");
                    }
                    if (rdoItems.Count > 0)
                    {
                        m_pstName = "pst_" + f_currYear;
                        // For 2015 the file is "<destination>pst_2015.pst".
                        l_destPstPath = m_DestinationPath + m_pstName + ".pst";
						
                        // The session of the folder before is logged off; this folder opens its own.
                        if (m_objRDOSession != null)
                        {
                            m_objRDOSession.Logoff();
                        }
                        // Every folder with items logs on to the same file path again under a
                        // fresh session.
                        m_objRDOSession = new RDOSession();

                        if (f_bIsUnicode)
                        {
                            // The destination store takes the source store's name as its display
                            // name; findSimilarFoldObj depends on that when it matches folder
                            // paths.
                            m_DestPstStore = m_objRDOSession.LogonPstStore(l_destPstPath, rdoMsgFileFormat.rdoMsgFileUnicode, f_storeName, null, null);
                        }
                        else
                        {
                            m_DestPstStore = m_objRDOSession.LogonPstStore(l_destPstPath, rdoMsgFileFormat.rdoMsgFileAnsi, f_storeName, null, null);
                        }

                        //copy all folders to destination PST
                        if (!m_isFolderAdded)
                        {
                            // Runs once per year: it deletes what sits under the destination root,
                            // rebuilds the whole source tree and adds the year's count column at
                            // the same time.
                            addFolders(m_ObjSourceStore.IPMRootFolder, (RDOFolder2)m_DestPstStore.IPMRootFolder);
                            m_objCompareTable.Columns.Add(m_pstName, typeof(int));
                            m_isFolderAdded = true;
                        }
                        labelEvent();
                        RDOFolder2 rdoSourceFolder = (RDOFolder2)rdoFolder;
                        // Sets m_ObjDestFolder to the mirrored folder that copyMail below writes
                        // into.
                        findSimilarFoldObj(m_DestPstStore.IPMRootFolder, rdoSourceFolder.FolderPath);
                        // Restrict results are indexed from 1.
                        for (Int32 iCurRecord = 1; iCurRecord <= rdoItems.Count; iCurRecord++)
                        {
                            // Same cap as the newer path, sharing the same m_demoCnt counter.
                            if (!Util.IsFullVersion() && m_demoCnt > 50)
                            {
                                break;
                            }
                            m_demoCnt++;
                            try
                            {
                                rdoMail = rdoItems[iCurRecord];
                                copyMail(rdoMail, m_ObjDestFolder);
                            }
                            catch (Exception ex)
                            {
                                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByyear    ->  splitBySelDateOldFormat    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
                            }
                            // Counts every item tried, including ones whose copy failed.
                            iMailCount++;
                            itemCntByDateEvent(iMailCount, m_ObjDestFolder.Name, l_sourceFolderPath);

                        }
                    }
                    else
                    {
                        m_pstName = "pst_" + f_currYear;
                        m_FolderName = "No Mails For " + f_currYear;
                    }

                    labelEvent();
                }
                catch (Exception ex)
                {
                    ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByyear    ->  splitBySelDateOldFormat    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  splitBySelYearOldFormat    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Routes an item like the first attempt in splitByYear: the listed classes use CopyTo and
        /// the rest go through an MSG file in the startup folder. There is no retry here; a failure
        /// is logged.
        /// </summary>
        void copyMail(RDOMail rdoMail, RDOFolder2 objDestFolder)
        {
            try
            {
                if (rdoMail.MessageClass != "IPM.Note" && rdoMail.MessageClass != "IPM.Appointment" && rdoMail.MessageClass != "IPM.Task" && rdoMail.MessageClass != "IPM.TaskRequest.Accept" && rdoMail.MessageClass != "IPM.TaskRequest.Decline" && rdoMail.MessageClass != "IPM.TaskRequest" && rdoMail.MessageClass != "IPM.TaskRequest.Update" && rdoMail.MessageClass != "IPM.Contact")
                {
                    String msgFileName = Application.StartupPath + "\\import.msg";
                    rdoMail.SaveAs(msgFileName, rdoSaveAsType.olMSG);
                    RDOMail newMsg = objDestFolder.Items.Add(objDestFolder.DefaultItemType);
                    newMsg.Import(msgFileName, rdoSaveAsType.olMSG);
                    newMsg.Save();
                }
                else
                {
                    rdoMail.CopyTo(objDestFolder);
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByDate    ->  copyMail    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Adds every folder below startFolder, at any depth, to m_iTotalFoldCnt; the counter is
        /// not reset first.
        /// </summary>
        void getFolderCount(RDOFolder startFolder)
        {
            try
            {
                Application.DoEvents();
                foreach (RDOFolder rdoFolder in startFolder.Folders)
                {
                    m_iTotalFoldCnt++;
                    if (rdoFolder.Folders.Count > 0)
                    {
                        getFolderCount(rdoFolder);

                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByDate    ->  getFolderCount    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Converts a source folder path into the path the mirrored folder has in the destination
        /// store, then searches for it. "\\Source\Inbox\Projects" becomes "\\&lt;source store
        /// name&gt;\Inbox\Projects", which matches only because the destination store was opened
        /// under the source store's name.
        /// </summary>
        public void findSimilarFoldObj(RDOFolder p_objDestFolder, String pstFolderPath)
        {
            String sourceFolderPath = null;
            String folderPath = null;
            try
            {


                folderPath = pstFolderPath.TrimStart('\\');
                if (folderPath.IndexOf('\\') < 0)
                {
                    sourceFolderPath = "\\\\" + m_ObjSourceStore.Name;
                }
                else
                {
                    folderPath = folderPath.Substring(folderPath.IndexOf('\\'));
                    sourceFolderPath = "\\\\" + m_ObjSourceStore.Name + folderPath;
                }
                sourceFolderPath = sourceFolderPath.TrimEnd('\\');


                findFolderRecur(p_objDestFolder, sourceFolderPath);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  findSimilarFoldObj    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Depth-first search that writes a match into m_ObjDestFolder, its only output; when
        /// nothing matches, the field keeps its previous value.
        /// </summary>
        void findFolderRecur(RDOFolder p_objDestFolder, String sourceFolderPath)
        {
            try
            {
                RDOFolder2 objDestFolder = (RDOFolder2)p_objDestFolder;
                if (objDestFolder.FolderPath == sourceFolderPath)
                {
                    m_ObjDestFolder = objDestFolder;
                    return;
                }
                // A direct child match stops this level's loop; a match found deeper sets the
                // field, but the loop goes on to the remaining siblings.
                foreach (RDOFolder2 tmpFolder in p_objDestFolder.Folders)
                {
                    if (tmpFolder.FolderPath == sourceFolderPath)
                    {
                        m_ObjDestFolder = tmpFolder;
                        break;
                    }
                    else
                    {
                        if (tmpFolder.Folders.Count > 0)
                        {

                            findFolderRecur(tmpFolder, sourceFolderPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear    ->  findFolderRecur    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }

        //Adding Folders.
        public void addFolders(RDOFolder f_startFolder, RDOFolder2 f_destRootFolder)
        {
            // Mirrors the folder tree under f_startFolder into f_destRootFolder, recursing into
            // subfolders with the folder just created as their parent.
            try
            {
                //To delete already created items in PST (Considering entire PST is generated for a single item copy)
                for (int iFolder = f_destRootFolder.Folders.Count; iFolder >= 1; iFolder--)
                {
                    // Deletion runs from the last index down, so removing a folder does not shift
                    // the folders not yet visited.
                    f_destRootFolder.Folders[iFolder].Delete();
                }
                String l_foldName;
                foreach (RDOFolder rdoFolder in f_startFolder.Folders)
                {
                    l_foldName = rdoFolder.Name;
                    // "%25" is decoded first, then "%2F" and "%5C", so "A%2FB" becomes "A/B".
                    l_foldName = l_foldName.Replace("%25", "%");
                    l_foldName = l_foldName.Replace("%2F", "/");
                    l_foldName = l_foldName.Replace("%5C", "\\");
                    // Same type-to-folder mapping as findFolderThreadPool; only the default branch
                    // catches its own failure and logs it.
                    switch (rdoFolder.DefaultItemType)
                    {
                        case 0:
                            m_ObjDestFolder = (RDOFolder2)f_destRootFolder.Folders.Add(l_foldName, rdoDefaultFolders.olFolderInbox);
                            break;
                        case 1:
                            m_ObjDestFolder = (RDOFolder2)f_destRootFolder.Folders.Add(l_foldName, rdoDefaultFolders.olFolderCalendar);
                            break;
                        case 2:
                            m_ObjDestFolder = (RDOFolder2)f_destRootFolder.Folders.Add(l_foldName, rdoDefaultFolders.olFolderContacts);
                            break;
                        case 3: m_ObjDestFolder = (RDOFolder2)f_destRootFolder.Folders.Add(l_foldName, rdoDefaultFolders.olFolderTasks);
                            break;
                        case 4: m_ObjDestFolder = (RDOFolder2)f_destRootFolder.Folders.Add(l_foldName, rdoDefaultFolders.olFolderJournal);
                            break;
                        case 5: m_ObjDestFolder = (RDOFolder2)f_destRootFolder.Folders.Add(l_foldName, rdoDefaultFolders.olFolderNotes);
                            break;
                        default:
                            try
                            {
                                m_ObjDestFolder = (RDOFolder2)f_destRootFolder.Folders.Add(l_foldName, rdoDefaultFolders.olFolderInbox);
                            }
                            catch (Exception ex)
                            {
                                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByYear   ->  addFolders    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
                            }
                            break;
                    }
                    // The new folder is read from m_ObjDestFolder before the recursive call
                    // reassigns it; each sibling sets the field again before it is used.
                    if (rdoFolder.Folders.Count > 0)
                    {
                        addFolders(rdoFolder, m_ObjDestFolder);
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(System.DateTime.Now + "SplitByDate    ->  addFolders    ->  " + ex.StackTrace + System.Environment.NewLine + ex.Message);
            }
        }


        #endregion

        #endregion
        #region Privates
        /// <summary>
        /// Shared demo-cap counter for both split paths; it starts at 1 and nothing resets it.
        /// </summary>
        private int m_demoCnt = 1;
        private SplitStatus SplitStatusControl;
        /// <summary>
        /// Name reported to the status control: "2015.pst" in the newer path, "pst_2015" in the
        /// older one.
        /// </summary>
        private string m_pstName;
        /// <summary>
        /// Output folder, expected to end in a separator because file names are appended to it
        /// directly.
        /// </summary>
        private string m_DestinationPath;
        /// <summary>
        /// Session of the older path; it is replaced for each folder with items and logged off at
        /// the end of splitByYearlyOldFormat.
        /// </summary>
        private RDOSession m_objRDOSession;
        /// <summary>
        /// Destination folder shared by addFolders, findFolderRecur and the copy loop of the older
        /// path.
        /// </summary>
        private RDOFolder2 m_ObjDestFolder;
        /// <summary>
        /// Tells splitBySelYearOldFormatExec whether this year's PST already has its mirrored
        /// folders and count column.
        /// </summary>
        private bool m_isFolderAdded;
        /// <summary>
        /// Destination store of the older path for the current year; set to null after each year is
        /// saved.
        /// </summary>
        private RDOPstStore m_DestPstStore;
        /// <summary>
        /// Total folder count filled by getFolderCount.
        /// </summary>
        private int m_iTotalFoldCnt;

        #endregion
    }

}
