/*
 * Helpers for walking a PST store's folders through Redemption RDO objects: a timestamp string
 * builder, a recursive folder counter, recreation of a named search folder, and a comparison
 * DataTable keyed on a normalised folder path. InitialiseDatatable must run first, because it adds
 * the columns, the root row and the primary key, then adds one row per folder with its source item
 * count. AddCountOfSubFolderForSingleCopy later writes item counts from another folder tree into a
 * column named by folderPSTName, matching rows by the same path key. Every method logs exceptions
 * through ObjectHolder.m_objLogFile instead of rethrowing, and Application.DoEvents keeps the UI
 * responsive during long walks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Redemption;
using log4net;
using System.Data;
using System.Text;
using log4net.Config;

namespace QUARENOR.SplitPST
{
    /// <summary>
    /// Class to hold all the utilitarian functions
    /// </summary>
    public class UtilFunctions
    {
        #region variables

        //To hold the total count of the folders in the source PST.
        internal int m_iTotalFoldCnt;
        #endregion


        /// <summary>
        /// constructor
        /// </summary>
        public UtilFunctions()
        {
            //Initializes log4net
            XmlConfigurator.Configure();
        }

        /// <summary>
        /// Function to create datetime from day month year hour minutes and seconds.
        /// </summary>
        /// <param name="day"></param>
        /// <param name="month"></param>
        /// <param name="sec"></param>
        /// <param name="min"></param>
        /// <param name="hour"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        internal string createDateTime(int day, int month, int sec, int min, int hour, int year)
        {
            int secPrev = 0;
            string secPrev1 = "";
            string day1 = "";
            string month1 = "";
            string year1 = "";
            string hour1 = "";
            string min1 = "";
            // date stays empty unless formatting finishes, so after a logged exception the caller
            // gets an empty string.
            string date = "";

            try
            {
                year1 = year.ToString();
                Application.DoEvents();

                // Values below 10 get StringConstants.StringZero in front. Larger values, even
                // out-of-range ones such as 25 hours or 60 minutes, pass through unchecked.
                if (hour < 10)
                {
                    hour1 = StringConstants.StringZero + hour.ToString();
                }
                else
                {
                    hour1 = hour.ToString();
                }

                if (min < 10)
                {
                    min1 = StringConstants.StringZero + min.ToString();
                }
                else
                {
                    min1 = min.ToString();
                }

                // Seconds are written one lower than given, so sec 30 gives 29. Zero is kept
                // rather than borrowing from the minute, so sec 0 and sec 1 both produce the same
                // seconds text.
                if (sec > 0)
                {
                    secPrev = sec - 1;
                    if (secPrev < 10)
                    {
                        secPrev1 = StringConstants.StringZero + secPrev.ToString();
                    }
                    else
                    {
                        secPrev1 = secPrev.ToString();
                    }
                }
                else
                {
                    secPrev = sec;
                    secPrev1 = StringConstants.StringZero + secPrev.ToString();
                }

                if (day < 10)
                {
                    day1 = StringConstants.StringZero + day.ToString();
                }
                else
                {
                    day1 = day.ToString();
                }

                if (month < 10)
                {
                    month1 = StringConstants.StringZero + month.ToString();
                }
                else
                {
                    month1 = month.ToString();
                }

                Application.DoEvents();

                StringBuilder builder = new StringBuilder(100);
                // The year is written as given, with no padding. The parameter order (day, month,
                // sec, min, hour, year) differs from the output order, so callers must follow the
                // signature and not the format.
                builder.AppendFormat("{0}-{1}-{2} {3}:{4}:{5}", year1, month1, day1, hour1, min1, secPrev1);
                date = builder.ToString();
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "UtilFunctions    ->  createDateTime    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
            }

            return date;
        }

        /// <summary>
        /// Function to get the count of the folders.
        /// </summary>
        /// <param name="startFolder"></param>
        internal void GetFolderCount(RDOFolder startFolder)
        {
            // Counts every folder below startFolder, but not startFolder itself, by adding to
            // m_iTotalFoldCnt. The field is never reset here, so repeated calls keep adding; a
            // caller wanting a fresh total must zero it first.
            try
            {
                Application.DoEvents();
                foreach (RDOFolder folder in startFolder.Folders)
                {
                    m_iTotalFoldCnt++;
                    if (folder.Folders.Count > 0)
                    {
                        // A failure inside a nested call is caught there, so the outer loop goes
                        // on counting the remaining siblings.
                        GetFolderCount(folder);
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "UtilFunctions    ->  GetFolderCount    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Function to delete old and create new search folders.
        /// </summary>
        /// <param name="searchFolderName"></param>
        /// <param name="objSourceStore"></param>
        /// <returns></returns>
        internal RDOSearchFolder DeleteAndCreateSearchFolder(string searchFolderName, RDOPstStore objSourceStore)
        {
            RDOFolder searchFolder;
            RDOSearchFolder newSearchFolder;
            try
            {
                // Matching uses Contains, so a search folder named "2010" also removes any other
                // search folder whose name contains "2010". Failures on single folders are ignored
                // so that the rest are still tried.
                foreach (RDOFolder folder in objSourceStore.SearchRootFolder.Folders)
                {
                    try
                    {
                        if (folder.Name.Contains(searchFolderName))
                        {
                            folder.Delete();
                        }
                    }
                    catch (Exception)
                    {
                        //No handling as programming is throwing the exception for some non required reason.
                    }
                }

                //Search Root Folder
                searchFolder = objSourceStore.SearchRootFolder;
                Application.DoEvents();
                // The new folder is created under the store's search root even if some old ones
                // could not be deleted.
                newSearchFolder = searchFolder.Folders.AddSearchFolder(searchFolderName, null);
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "UtilFunctions    ->  DeleteAndCreateSearchFolder    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
                // Callers get null on failure and must check for it before using the folder.
                newSearchFolder = null;
            }
            return newSearchFolder;
        }

        /// <summary>
        /// Function to add the count of the sub folders if it contains any items(Used for single copy conditions)
        /// </summary>
        /// <param name="objFolder"></param>
        /// <param name="folderPSTName"></param>
        /// <param name="m_objCompareTable"></param>
        internal void AddCountOfSubFolderForSingleCopy(RDOFolder2 objFolder, string folderPSTName, ref DataTable m_objCompareTable)
        {
            try
            {
                Application.DoEvents();
                // objFolder's own count is written before its children are visited.
                addCountInCompareTable(objFolder, folderPSTName, ref m_objCompareTable);

                foreach (RDOFolder2 f_objFolder in objFolder.Folders)
                {
                    // A child with subfolders is written here and again as the first step of the
                    // recursive call. This is harmless, because addCountInCompareTable assigns the
                    // count rather than adding to it.
                    addCountInCompareTable(f_objFolder, folderPSTName, ref m_objCompareTable);
                    Application.DoEvents();
                    if (f_objFolder.Folders.Count > 0)
                    {
                        AddCountOfSubFolderForSingleCopy(f_objFolder, folderPSTName, ref m_objCompareTable);
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "SplitByYear    ->  addCountOfSubFolderForSingleCopy    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Function to add the count of the folders in the source PST file.
        /// </summary>
        /// <param name="objfolder"></param>
        /// <param name="folderPSTName"></param>
        /// <param name="m_objCompareTable"></param>
        private void addCountInCompareTable(RDOFolder2 objfolder, string folderPSTName, ref DataTable m_objCompareTable)
        {
            // Writes objfolder's item count into the folderPSTName column of the row whose
            // FolderPath key matches this folder. The column must already exist in the table; if
            // it does not, the indexer throws and the error is only logged.
            try
            {
                Application.DoEvents();
                if (objfolder == null)
                {
                    return;
                }
                Application.DoEvents();
                // The path is reduced to the same key addCompareTableRows stores. The first
                // segment is dropped so folders from different PST files map to the same row, and
                // the last segment is rebuilt from Name. A path with no inner backslash is the
                // root itself and maps to the \RootFolder row added by InitialiseDatatable.
                string FolderPath = objfolder.FolderPath;

                FolderPath = FolderPath.TrimStart(StringConstants.CharBackSlash);
                string folderName = objfolder.Name;
                if (FolderPath.IndexOf(StringConstants.CharBackSlash) > 0)
                {
                    // For example, "\Store\Inbox\Sub" is trimmed to "Store\Inbox\Sub" and cut to
                    // "\Inbox\Sub". StringTwoBackSlash is put in front, the text after the last
                    // StringBackSlash is removed, and StringBackSlash plus Name is appended.
                    FolderPath = FolderPath.Substring(FolderPath.IndexOf(StringConstants.CharBackSlash));
                    FolderPath = StringConstants.StringTwoBackSlash + FolderPath;
                    FolderPath = FolderPath.Substring(0, FolderPath.LastIndexOf(StringConstants.StringBackSlash));
                    FolderPath = FolderPath + StringConstants.StringBackSlash + folderName;
                }
                else
                {
                    FolderPath = "\\RootFolder";
                }
                // These replacements must stay identical to those in addCompareTableRows, or
                // the Find below misses the row.
                if (FolderPath != string.Empty)
                {
                    if (FolderPath.Contains("\n"))
                    {
                        FolderPath = FolderPath.Replace("\n", StringConstants.StringUnderScore);
                    }

                    if (FolderPath.Contains(StringConstants.StringComma))
                    {
                        FolderPath = FolderPath.Replace(StringConstants.StringComma, StringConstants.StringUnderScore);
                    }

                    if (FolderPath.Contains("\r"))
                    {
                        FolderPath = FolderPath.Replace("\r", StringConstants.StringUnderScore);
                    }
                }

                // Rows.Find depends on the primary key that InitialiseDatatable sets. A folder
                // with no matching row is skipped silently, leaving that cell unset.
                DataRow existingRow = m_objCompareTable.Rows.Find(FolderPath);
                if (existingRow != null)
                {
                    // The value is overwritten, not summed, so writing the same folder twice gives
                    // the same result.
                    existingRow[folderPSTName] = objfolder.Items.Count;
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "UtilFunction    ->  addCountInCompareTable    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Initialise the compare datatable with object models (Folder names)
        /// </summary>
        /// <param name="rootFolder"></param>
        /// <param name="m_objCompareTable"></param>
        internal void InitialiseDatatable(RDOFolder rootFolder, ref DataTable m_objCompareTable)
        {
            try
            {
                Application.DoEvents();
                // Adding the columns a second time to the same table throws a duplicate-name
                // error, so each table can be initialised only once; the error is only logged.
                m_objCompareTable.Columns.Add("FolderName", typeof(string));
                m_objCompareTable.Columns.Add("FolderPath", typeof(string));
                m_objCompareTable.Columns.Add("Source PST", typeof(int));
                // The root row goes in before the key exists and uses the same "\RootFolder" key
                // that addCountInCompareTable produces for a path with no inner separator.
                m_objCompareTable.Rows.Add("RootFolder", "\\RootFolder", rootFolder.Items.Count);
                // FolderPath becomes the primary key. A later folder that normalises to an
                // existing path throws inside addCompareTableRows, and that folder gets no row.
                m_objCompareTable.PrimaryKey = new DataColumn[] { m_objCompareTable.Columns[1] };

                Application.DoEvents();
                // Rows are added depth-first, parents before their children.
                addCompareTableRows(rootFolder, ref m_objCompareTable);

            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "UtilFunction    ->  populateTree    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Adds one row per folder below f_objFolder: the name with newlines, commas and carriage
        /// returns turned into underscores, the normalised path as the key, and the item count as
        /// "Source PST".
        /// </summary>
        private void addCompareTableRows(RDOFolder f_objFolder, ref DataTable m_objCompareTable)
        {
            try
            {
                //Declaring variables.
                string internalFoldName = string.Empty, displayFoldName;

                foreach (RDOFolder Folder in f_objFolder.Folders)
                {
                    try
                    {
                        Application.DoEvents();
                        // FolderPath is only available on RDOFolder2. A folder that fails the cast
                        // is logged and gets no row.
                        RDOFolder2 f_RDOFolder = (RDOFolder2)Folder;
                        displayFoldName = f_RDOFolder.FolderPath;
                        internalFoldName = Folder.Name;

                        //String manipulations.
                        displayFoldName = displayFoldName.TrimStart(StringConstants.CharBackSlash);
                        // This is the same reduction used in addCountInCompareTable: drop the
                        // first segment, prefix StringTwoBackSlash, and rebuild the last segment
                        // from Name. The two must produce identical keys for the count updates to
                        // find their rows.
                        displayFoldName = displayFoldName.Substring(displayFoldName.IndexOf(StringConstants.CharBackSlash));
                        displayFoldName = StringConstants.StringTwoBackSlash + displayFoldName;
                        displayFoldName = displayFoldName.Substring(0, displayFoldName.LastIndexOf(StringConstants.StringBackSlash));
                        displayFoldName = displayFoldName + StringConstants.StringBackSlash + Folder.Name;

                        // The name gets the same character replacements as the path, so both
                        // columns contain no commas or line breaks.
                        if (internalFoldName != string.Empty)
                        {
                            if (internalFoldName.Contains("\n"))
                            {
                                internalFoldName = internalFoldName.Replace("\n", StringConstants.StringUnderScore);
                            }

                            if (internalFoldName.Contains(StringConstants.StringComma))
                            {
                                internalFoldName = internalFoldName.Replace(StringConstants.StringComma, StringConstants.StringUnderScore);
                            }

                            if (internalFoldName.Contains("\r"))
                            {
                                internalFoldName = internalFoldName.Replace("\r", StringConstants.StringUnderScore);
                            }
                        }


                        if (displayFoldName != string.Empty)
                        {
                            if (displayFoldName.Contains("\n"))
                            {
                                displayFoldName = displayFoldName.Replace("\n", StringConstants.StringUnderScore);
                            }

                            if (displayFoldName.Contains(StringConstants.StringComma))
                            {
                                displayFoldName = displayFoldName.Replace(StringConstants.StringComma, StringConstants.StringUnderScore);
                            }

                            if (displayFoldName.Contains("\r"))
                            {
                                displayFoldName = displayFoldName.Replace("\r", StringConstants.StringUnderScore);
                            }
                        }


                        Application.DoEvents();
                        // The argument order must match the columns added in InitialiseDatatable:
                        // name, path key, then count.
                        m_objCompareTable.Rows.Add(internalFoldName, displayFoldName, Folder.Items.Count);
                    }
                    catch (Exception ex)
                    {
                        ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "UtilFunction    ->  addCompareTableRows    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
                    }

                    // Recursion happens outside the per-folder try, so a folder whose row failed
                    // is still descended into. A folder that is a COM object is released only when it
                    // had subfolders, after their walk.
                    if (Folder.Folders.Count > 0)
                    {
                        // The recursive call has its own try, so a failure deep in the tree is
                        // logged there and the walk of the remaining siblings goes on.
                        addCompareTableRows(Folder, ref m_objCompareTable);
                        if (Folder != null && System.Runtime.InteropServices.Marshal.IsComObject(Folder))
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(Folder);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ObjectHolder.m_objLogFile.Error(DateTime.Now.ToString() + "UtilFunction    ->  addCompareTableRows    ->  " + ex.StackTrace + Environment.NewLine + ex.Message);
            }
        }

    }
}
