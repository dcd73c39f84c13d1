/*
 * Writes a DataTable to a comma-separated text file. The first line holds one field per column,
 * then each row becomes one line. Null cells become empty fields, and a few percent-escapes in
 * values are turned back into their characters.
 */
using System;
using System.Data;
using System.IO;

namespace QUARENOR.SplitPST
{
    public class CSVReport
    {
        /// <summary>
        /// Function to create the CSV file from the datatable.
        /// </summary>
        /// <param name="dtable"></param>
        /// <param name="strFilePath"></param>
        public void CreateCSVfile(DataTable dtable, string strFilePath)
        {
            string strRowData = null;

            // Passing false overwrites any existing file at strFilePath instead of appending to
            // it.
            StreamWriter myFile = new StreamWriter(strFilePath, false);

            // The file is closed even when writing fails, so it is not left locked.
            try
            {
                int iColCount = dtable.Columns.Count;

                for (int i = 0; i < iColCount; i++)
                {
                    myFile.Write(dtable.Columns[i]);
                    // A separator goes only between fields, so no line ends with a trailing comma.
                    if (i < iColCount - 1)
                    {
                        myFile.Write(StringConstants.StringComma);
                    }
                }
                myFile.Write(myFile.NewLine);

                foreach (DataRow dr in dtable.Rows)
                {
                    for (int i = 0; i < iColCount; i++)
                    {
                        // A DBNull cell writes nothing but still gets its separator, so later
                        // fields stay in their columns.
                        if (!Convert.IsDBNull(dr[i]))
                        {
                            strRowData = dr[i].ToString();
                            // Only one level of escaping is undone. "%2F" is replaced before
                            // "%25", so a value "%252F" comes out as "%2F", not "/".
                            strRowData = strRowData.Replace("%2F", "/");
                            strRowData = strRowData.Replace("%25", "%");
                            strRowData = strRowData.Replace("%5C", "\\");
                            myFile.Write(strRowData);
                        }
                        if (i < iColCount - 1)
                        {
                            myFile.Write(StringConstants.StringComma);
                        }
                    }
                    myFile.Write(myFile.NewLine);
                }
            }
            finally
            {
                myFile.Close();
            }
        }
    }
}
