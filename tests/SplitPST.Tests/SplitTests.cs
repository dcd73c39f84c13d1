/*
 * Runs the split jobs from start to finish. Each test writes a small source mailbox with the
 * Mailbox helpers into a fresh folder. It then splits the mailbox, either through the Wizard pages
 * or by calling SplitByDate directly, and reopens the output files to check which subjects landed
 * in which folder. dated and assertDated supply one fixture and one set of expectations, so the
 * wizard path and the direct path must give the same outcome. The direct path opens the source
 * through a SelectSourcePST page first, because SplitByDate.Split takes that page's store and
 * session.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUARENOR.SplitPST;
using Xunit;
using static Mailbox;

public class SplitTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder from NewFolder
    /// and its sources and outputs do not collide with other tests.
    /// </summary>
    private readonly string dir = NewFolder();

    /// <summary>
    /// Mail, calendar, contact and task folders around 2012-11-15, with an item on the boundary.
    /// </summary>
    private string dated()
    {
        // Folder's second argument comes back as each folder's DefaultItemType, which assertDated
        // checks for the calendar, contact and task folders. Each item kind is dated by its own
        // property: Start for the appointment and CreationTime for the contact and the task.
        return Write(dir,
            Folder("Inbox", 0, Mail("Old", "2012-11-14T10:00:00"), Mail("Edge", "2012-11-15T00:00:00"), Mail("New", "2012-11-15T08:00:00"),
                Folder("Projects", 0, Mail("Deep", "2013-01-01T00:00:00"))),
            Folder("Calendar", 1, Item("IPM.Appointment", "Meet", "Start", "2012-11-16T09:00:00")),
            Folder("Contacts", 2, Item("IPM.Contact", "Anna", "CreationTime", "2012-11-01T00:00:00")),
            Folder("Tasks", 3, Item("IPM.Task", "Plan", "CreationTime", "2012-12-01T00:00:00")));
    }

    private static void assertDated(string output)
    {
        string before = Path.Combine(output, "Before_2012-11-15.pst"), after = Path.Combine(output, "After_2012-11-15.pst");
        // Edge sits exactly at midnight of the split date and is expected in Before, so the
        // boundary instant counts as before. New, eight hours later, goes after.
        Assert.Equal(new[] { "Edge", "Old" }, Subjects(before, "Inbox"));
        Assert.Equal(new[] { "Anna" }, Subjects(before, "Contacts"));
        Assert.Equal(new[] { "New" }, Subjects(after, "Inbox"));
        // Deep shows that a subfolder is recreated under the same path in the After file.
        Assert.Equal(new[] { "Deep" }, Subjects(after, "Inbox/Projects"));
        Assert.Equal(new[] { "Meet" }, Subjects(after, "Calendar"));
        Assert.Equal(new[] { "Plan" }, Subjects(after, "Tasks"));
        // The output folders keep the source's DefaultItemType values, so the calendar, contact
        // and task folders stay of their kind.
        Assert.Equal(new[] { 1, 2, 3 }, new[] { Open(after, "Calendar"), Open(before, "Contacts"), Open(after, "Tasks") }.Select(folder => folder.DefaultItemType));
    }

    [Fact]
    public void ByDateFromTheWizardPutsEachItemOnOneSide()
    {
        string source = dated();
        using (Wizard wizard = new Wizard())
        {
            wizard.Source(source, "rbtnSplitBiDate");
            wizard.Find<DateTimePicker>("dtpSelectDate").Value = new DateTime(2012, 11, 15);
            string output = wizard.Run(Path.Combine(dir, "out"));
            assertDated(output);
            // The wizard run raises the demo notice as its first alert.
            Assert.Equal("Demo Version will Split First 50 Mails.", Alerts.Take()[0]);
        }
    }

    [Fact]
    public void ByDateWithSearchFoldersPutsEachItemOnOneSide()
    {
        splitWithSearchFolders(dated());
        assertDated(searchOutput);
    }

    private string searchOutput
    {
        // Split and SplitStatus receive this folder with a trailing separator, and Path.Combine
        // still joins file names onto it for the checks.
        get { return Path.Combine(dir, "out") + Path.DirectorySeparatorChar; }
    }

    /// <summary>
    /// SplitByDate.Split at 2012-11-15 into searchOutput, until its closing alert.
    /// </summary>
    private SplitByDate splitWithSearchFolders(string source)
    {
        SelectSourcePST page = new SelectSourcePST();
        page.m_SourcePSTFilePath = source;
        // OpenPST fills m_ObjSourceStore and m_ObjRDOSession, which Split needs. The alerts it
        // raises are taken and dropped next, so callers only see the alerts from the split.
        page.OpenPST();
        Alerts.Take();
        SplitByDate split = new SplitByDate(new SplitStatus(source, searchOutput));
        split.Split(new DateTime(2012, 11, 15), page.m_ObjSourceStore, page.m_ObjRDOSession, searchOutput, true);
        // The outputs are read as soon as this returns, so the helper first waits for the split's
        // closing alert.
        Alerts.WaitFor("Split Done Successfully.");
        return split;
    }

    /// <summary>
    /// Posts go through a message file; the two jobs copy theirs at the same time, and each
    /// lands in its own file.
    /// </summary>
    [Fact]
    public void ByDateWithSearchFoldersKeepsEachJobApart()
    {
        // 25 posts on each side make 50 in all, which stays within the 50-item demo limit, so
        // every post is expected to arrive.
        string[] before = Enumerable.Range(1, 25).Select(i => "B" + i).ToArray(), after = Enumerable.Range(1, 25).Select(i => "A" + i).ToArray();
        string source = Write(dir, Folder("Inbox", 0, before.Select(s => Item("IPM.Post", s, "ReceivedTime", "2012-11-01T00:00:00"))
            .Concat(after.Select(s => Item("IPM.Post", s, "ReceivedTime", "2012-12-01T00:00:00"))).ToArray()));
        SplitByDate split = splitWithSearchFolders(source);
        Assert.Equal(before.OrderBy(s => s), Subjects(Path.Combine(searchOutput, "Before_2012-11-15.pst"), "Inbox"));
        Assert.Equal(after.OrderBy(s => s), Subjects(Path.Combine(searchOutput, "After_2012-11-15.pst"), "Inbox"));
        Assert.Equal(new[] { "Split Done Successfully." }, Alerts.Take());
        // The Inbox row is found by its folder path. After FolderName, FolderPath and the source
        // count, the columns from index 3 on hold one count per output file. Sorting them makes
        // the check independent of column order.
        Assert.Equal(new object[] { 25, 25 }, split.m_objCompareTable.Rows.Find("\\\\\\Inbox").ItemArray.Skip(3).OrderBy(n => n));
    }

    /// <summary>
    /// The new format splits with search folders into "2011.pst", the old one with Restrict into
    /// "pst_2011.pst"; a year without items gets no file.
    /// </summary>
    [Theory]
    [InlineData(true, "")]
    [InlineData(false, "pst_")]
    public void ByYearMakesOneFilePerYearWithItems(bool unicode, string prefix)
    {
        // Y2014 falls just past the 2013 maximum and should appear in no file. 2012 has no items,
        // so no 2012 file is expected.
        string source = Write(dir,
            Folder("Inbox", 0, Mail("Y2011", "2011-03-04T09:00:00"), Mail("Y2013", "2013-12-31T23:00:00"), Mail("Y2014", "2014-01-01T00:00:00")),
            Folder("Calendar", 1, Item("IPM.Appointment", "Meet", "Start", "2013-05-20T09:00:00")));
        using (Wizard wizard = new Wizard())
        {
            // The third argument picks the file format, which decides whether the output names
            // carry the prefix.
            wizard.Source(source, "rbtnSplitbyYearly", unicode);
            wizard.Find<ComboBox>("cbxMinYear").SelectedItem = "2011";
            wizard.Find<ComboBox>("cbxMaxYear").SelectedItem = "2013";
            string output = wizard.Run(Path.Combine(dir, "out"));
            Assert.Equal(new[] { prefix + "2011.pst", prefix + "2013.pst" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal(new[] { "Y2011" }, Subjects(Path.Combine(output, prefix + "2011.pst"), "Inbox"));
            Assert.Equal(new[] { "Y2013" }, Subjects(Path.Combine(output, prefix + "2013.pst"), "Inbox"));
            Assert.Equal(new[] { "Meet" }, Subjects(Path.Combine(output, prefix + "2013.pst"), "Calendar"));
        }
    }

    [Fact]
    public void BySizeRollsOverAndSkipsAnItemLargerThanAFile()
    {
        // 100 * 1000 * 1024 is 102,400,000 bytes per mail. A, B and C total 307,200,000, yet all
        // three are expected in PST_1. Huge, at 314,572,800 bytes, is expected in neither file,
        // and the Sent mails open PST_2.
        const int hundredMB = 100 * 1000 * 1024;
        string source = Write(dir,
            Folder("Inbox", 0, Mail("A", "2012-01-01T00:00:00", hundredMB), Mail("B", "2012-01-02T00:00:00", hundredMB),
                Mail("C", "2012-01-03T00:00:00", hundredMB), Mail("Huge", "2012-01-04T00:00:00", 300 * 1024 * 1024)),
            Folder("Sent", 0, Mail("D", "2012-01-05T00:00:00"), Mail("E", "2012-01-06T00:00:00")));
        using (Wizard wizard = new Wizard())
        {
            wizard.Source(source, "rbtnSplitBySize");
            string output = wizard.Run(Path.Combine(dir, "out"));
            Assert.Equal(new[] { "PST_1.pst", "PST_2.pst" }, Directory.GetFiles(output).Select(Path.GetFileName).OrderBy(name => name));
            Assert.Equal(new[] { "A", "B", "C" }, Subjects(Path.Combine(output, "PST_1.pst"), "Inbox"));
            Assert.Equal(new[] { "D", "E" }, Subjects(Path.Combine(output, "PST_2.pst"), "Sent"));
            // After the run, the progress labels show the last file written and its item count.
            Assert.Equal("PST File : PST_2.pst", wizard.Find<Label>("lblPstName").Text);
            Assert.Equal("Items : 2", wizard.Find<Label>("lblItemCount").Text);
            // Cancel after the run returns the wizard to the first page.
            wizard.Click("btnCancel");
            Assert.IsType<SelectSourcePST>(wizard.Page);
        }
    }

    [Fact]
    public void TheDemoVersionSplitsTheFirstFiftyItems()
    {
        // The source has 60 mails against the 50-item demo limit, so only 50 are expected to reach
        // PST_1.
        string source = Write(dir, Folder("Inbox", 0, Enumerable.Range(1, 60).Select(i => Mail("M" + i, "2012-01-01T00:00:00")).ToArray()));
        using (Wizard wizard = new Wizard())
        {
            wizard.Source(source, "rbtnSplitBySize");
            string output = wizard.Run(Path.Combine(dir, "out"));
            Assert.Equal(50, Open(Path.Combine(output, "PST_1.pst"), "Inbox").Items.Count);
        }
    }

    [Fact]
    public void CreateDateTimePadsEachPartAndTakesOneSecondOff()
    {
        UtilFunctions util = new UtilFunctions();
        // The arguments run day, month, seconds, minutes, hours, year, and each part is padded to
        // two digits. Seconds of 30 come out as 29, while 0 stays 00.
        Assert.Equal("2012-03-05 09:07:00", util.createDateTime(5, 3, 0, 7, 9, 2012));
        Assert.Equal("2012-11-15 14:37:29", util.createDateTime(15, 11, 30, 37, 14, 2012));
    }
}
