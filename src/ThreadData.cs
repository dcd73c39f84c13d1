/*
 * Bundles a Redemption session with date, PST name and Unicode settings in two plain holder
 * objects that run no logic of their own.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;
using Redemption;


namespace QUARENOR.SplitPST
{
    //Thread calling for get date
    class ThreadData
    {
        internal DateTime SelectedDate;
        internal string SelDateString;
        internal bool IsUnicode;
        internal RDOSession rdoSourceSession;
    }

    //Thread Calling for Split By date
    class ThreadSplitByDate
    {
        internal string m_PSTName;
        internal bool m_IsUnicode;
        internal RDOSearchFolder m_SearchFolder;
        internal RDOSession m_rdoSourceSession;
        /// <summary>
        /// Copies its four arguments into the fields unchecked, so a null session or search folder
        /// is stored as given.
        /// </summary>
        internal ThreadSplitByDate(String pstName, bool f_isUnicode, RDOSearchFolder f_searchFolder, RDOSession rdoSourceSession)
        {
            this.m_IsUnicode = f_isUnicode;
            this.m_PSTName = pstName;
            this.m_SearchFolder = f_searchFolder;
            this.m_rdoSourceSession = rdoSourceSession;
        }
    }
}
