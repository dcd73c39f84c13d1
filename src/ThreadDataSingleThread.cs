/*
 * Groups a destination PST path, a selected size, a Unicode flag, a source PST store and a
 * Redemption session into one object that the constructor fills from its arguments.
 */
using Redemption;

namespace QUARENOR.SplitPST
{
    class ThreadDataSingleThread
    {
        internal string m_destPSTPath;
        internal long m_selSize;
        internal bool m_bIsUnicode;
        internal RDOPstStore m_objSourceStore;
        internal RDOSession m_rdoSession;

        /// <summary>
        /// Each argument is stored as given, with no null or range check, so callers must pass a
        /// usable store and session.
        /// </summary>
        public ThreadDataSingleThread(string f_destPSTPath, long f_selSize, bool f_bIsUnicode, RDOPstStore f_objSourceStore, RDOSession f_rdoSession)
        {
            m_destPSTPath = f_destPSTPath;
            m_selSize = f_selSize;
            m_bIsUnicode = f_bIsUnicode;
            m_objSourceStore = f_objSourceStore;
            m_rdoSession = f_rdoSession;
        }
    }
}
