using log4net;

namespace QUARENOR.SplitPST
{
    /// <summary>
    /// What the wizard pages and the split classes share: the log and the text of the chosen
    /// split option.
    /// </summary>
    public static class ObjectHolder
    {
        public static ILog m_objLogFile = LogManager.GetLogger(typeof(ObjectHolder));

        /// <summary>
        /// A date, "min - max" years, "256 (MB)", or the chosen folder names.
        /// </summary>
        public static string subSplitOptionText;
    }
}
