/*
 * Constants for a PST splitting tool: user prompts and errors, split option labels, the PST file
 * dialog filter, names for working folders and a CSV file, and the demo mail limit. Each is a
 * const, so its value is built into any code that reads it, and a change only takes effect once
 * that code is rebuilt.
 */
using System;

#region QUARENOR.SplitPST

namespace QUARENOR.SplitPST
{
    class Message
    {
        #region products info constants

        //Company Name
        internal const string CompanyName = "QUARENOR";

        //Product Name
        internal const string ProductName = "QUARENOR Split Magic";
        
        //Product Version
        internal const string ProductVersion = "v2.3";

        //Product Company Website
        internal const string ProductWebsite = "www.quarenor.example";

        #endregion

        #region outlook version error

        //Installed outlook version is Lower than 2003
        internal const string OutlookVersionError = "Please install higher version of MS Outlook(2003/2007) to use this feature";

        internal const string ConfirmationOnClose = "Are you sure, You like to close this wizard ?";

        /// <summary>
        /// Display names for the two Outlook file format families. They are plain text and do no
        /// version check of their own.
        /// </summary>
        internal const string OldOutlookFormat = "MS Outlook 2000/2002";

        internal const string NewOutlookFormat = "MS Outlook 2003/2007";

        #endregion

        #region Custom error /confirmation message
        /// <summary>
        /// Validation messages for a missing PST file or a missing split option.
        /// </summary>
        internal const string PSTFileError = "Please Select a PST File.";
        internal const string PSTSplitOptionError = "Please Select PST Split Option.";

        //Console use these two label to show user info on select folder form
        internal const string SelectDateLabel = "Select Date :";
        /// <summary>
        /// Each "Select ..." label is a prompt heading, and each "By ..." label names the matching
        /// split mode.
        /// </summary>
        internal const string SelectSubDateLabel = "By Date";
        internal const string SelectFolderLabel = "Select Folder(s) :";
        internal const string SelectSubFolderLabel = "By Selected Folder(s)";
        internal const string SelectSizeLabel = "Select Size :";

        #endregion

        #region Split by Size Wizard

        /// <summary>
        /// Short names of the split modes offered by the size and year choices.
        /// </summary>
        internal const string FolderLabel = "By Folder";
       
        internal const string SelectSubSizeLabel = "By Size";
        
        internal const string SelectSubYearLabel = "By Year";

        internal const string BiYearlyLabel = "Bi Yearly";

        internal const string YearlyLabel = "By Yearly";

        #endregion

        #region strings for open PST file dialog

        /// <summary>
        /// Written in the file dialog filter form "description|pattern", so the dialog lists only
        /// files that end in .pst.
        /// </summary>
        internal const string PSTFileDialogFilter = "PST files .pst|*.pst";

        #endregion
        
        #region Custom error message

        // if search path is empty

        internal const string DestinationPathError = "Please Select a Destination Path.";

        #endregion

        #region folder Name

        /// <summary>
        /// Bare folder and file names with no path parts, so the caller must combine them with a
        /// directory.
        /// </summary>
        internal const string DestinationFolderName = "QUARENOR_SplitPST";

        internal const string BeforeDateSearchFolder = "QUARENOR BeforeDate Search";
        
        internal const string AfterDateSearchFolder = "QUARENOR AftereDate Search";

        internal const string TempMailFolder = "Temp Mail";

        internal const string CSVFile = "ComparePST.csv";

        internal const string YearlySearchFolderName = "QUARENOR Yearly Search";
       

        #endregion

        //DemoVersion data string
        #region DemoVersion Messages

        internal const int DemoCount = 50;
        /// <summary>
        /// The message states the limit as text and does not read DemoCount, so both must change
        /// together. With DemoCount at 50, the message also says 50.
        /// </summary>
        internal const string DemoMsg = "Demo Version will Split First 50 Mails.";
        #endregion
    }
}

#endregion
