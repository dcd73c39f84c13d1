using Redemption;

namespace QUARENOR.SplitPST
{
    /// <summary>
    /// Class to hold thread data.
    /// </summary>
    internal class ThreadDataForYearly
    {
        /// <summary>
        /// Job data for one worker in the yearly split: destination path, the Unicode flag, the
        /// year range bounds and an event count. The constructor stores them as given, without
        /// checks.
        /// </summary>
        internal string m_destPSTPath;
        internal bool m_bIsUnicode;
        internal int m_maxYearCount;
        internal int m_minYearCount;
        internal int m_yearEventCount;

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="f_destPSTPath"></param>
        /// <param name="f_bIsUnicode"></param>
        /// <param name="f_maxYearCount"></param>
        /// <param name="f_minYearCount"></param>
        /// <param name="f_yearEventCount"></param>
        public ThreadDataForYearly(string f_destPSTPath, bool f_bIsUnicode, int f_maxYearCount, int f_minYearCount, int f_yearEventCount)
        {
            m_destPSTPath = f_destPSTPath;
            m_bIsUnicode = f_bIsUnicode;
            m_maxYearCount = f_maxYearCount;
            m_minYearCount = f_minYearCount;
            m_yearEventCount = f_yearEventCount;
        }
    }

    /// <summary>
    /// Class to hold thread pool data for the yearly split.
    /// </summary>
    internal class ThreadPoolYearlyData
    {
        /// <summary>
        /// Data for one queued per-year job. m_SourceStore holds a reference to the source store
        /// object, so every job built from the same store shares that one object.
        /// </summary>
        internal bool m_IsUnicode;
        internal RDOPstStore m_SourceStore;
        internal int m_Year;
        internal int m_ThreadCount;
        internal string m_DestinationPath;
        internal string m_StoreName;

        /// <summary>
        /// Public constructor
        /// </summary>
        /// <param name="f_destPath"></param>
        /// <param name="f_storeName"></param>
        /// <param name="f_sourceStore"></param>
        /// <param name="f_year"></param>
        /// <param name="f_threadCount"></param>
        /// <param name="f_isUnicode"></param>
        public ThreadPoolYearlyData(string f_destPath, string f_storeName, RDOPstStore f_sourceStore, int f_year, int f_threadCount, bool f_isUnicode)
        {
            m_DestinationPath = f_destPath;
            m_StoreName = f_storeName;
            m_SourceStore = f_sourceStore;
            m_Year = f_year;
            m_ThreadCount = f_threadCount;
            m_IsUnicode = f_isUnicode;
        }
    }
}
