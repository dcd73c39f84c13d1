/*
 * Groups a Redemption folder, a split size, a Unicode flag and an index into one object that the
 * constructor fills from its arguments.
 */
using System;
using Redemption;

namespace QUARENOR.SplitPST
{
    class ThreadDataBySize
    {
        /// <summary>
        /// These fields are internal, so code in the same assembly can read or reassign them after
        /// construction.
        /// </summary>
        internal RDOFolder m_objFolder;
        internal long m_sizeToSplit;
        internal bool m_bIsUnicode;
        internal Int32 m_Index;

        public ThreadDataBySize(RDOFolder objFolder,long size,bool isUnicode, Int32 index)
        {
            m_objFolder = objFolder;
            m_sizeToSplit = size;
            m_bIsUnicode = isUnicode;
            m_Index = index;
        }
    }
}
