/*
 * Walks the wizard form page by page through the Wizard helper. The tests check which page is
 * shown, the help title, the alerts each Next or Cancel raises and the values a page leaves for
 * later steps. Alerts collects message boxes so a test can read them with Take, and its Answer and
 * Dialog settings reply to confirmations and modal forms. The chosen split option is read from
 * ObjectHolder.subSplitOptionText, a static that the pages fill and the split reads.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QUARENOR.SplitPST;
using Xunit;
using static Mailbox;
using Message = QUARENOR.SplitPST.Message;

public class WizardTests
{
    private readonly string dir = NewFolder();

    [Fact]
    public void StartsOnPageOneWithItsHelp()
    {
        using (Wizard wizard = new Wizard())
        {
            // The window title carries the demo marker from the start.
            Assert.Equal("QUARENOR Split Magic v2.3 - Demo Version", wizard.Form.Text);
            Assert.IsType<SelectSourcePST>(wizard.Page);
            Assert.Equal("Select Source PST", wizard.HelpTitle);
        }
    }

    [Fact]
    public void WalksToPageThreeAndBackWithTheCheckOfEachPage()
    {
        string source = Write(dir, Folder("Inbox", 0, Mail("A", "2012-01-01T00:00:00")));
        using (Wizard wizard = new Wizard())
        {
            // The first Next is pressed with no path and the second with a path but no split
            // option. Between them the two clicks raise exactly these two alerts.
            wizard.Click("btnNext");
            wizard.Find<TextBox>("txtSourcePST").Text = source;
            wizard.Click("btnNext");
            Assert.Equal(new[] { Message.PSTFileError, Message.PSTSplitOptionError }, Alerts.Take());

            wizard.Source(source, "rbtnSplitBySize");
            Assert.IsType<Split_Option>(wizard.Page);
            Assert.Equal("Split Option", wizard.HelpTitle);
            wizard.Click("btnNext");
            // Next from the option page without a destination is refused with one alert.
            Assert.Equal(new[] { Message.DestinationPathError }, Alerts.Take());

            wizard.Find<TextBox>("txtDestination").Text = dir;
            wizard.Click("btnNext");
            Assert.IsType<PSTDetails>(wizard.Page);
            Assert.Equal("PST Details", wizard.HelpTitle);
            // Neither this Previous nor the Next before it raises an alert, since the following
            // Take holds only the two confirmations.
            wizard.Click("btnPrevious");
            Assert.IsType<Split_Option>(wizard.Page);

            // Cancel asks for confirmation. Answering No keeps the current page, and answering Yes
            // goes back to page one.
            Alerts.Answer = "No";
            wizard.Click("btnCancel");
            Assert.IsType<Split_Option>(wizard.Page);
            Alerts.Answer = "Yes";
            wizard.Click("btnCancel");
            Assert.Equal(new[] { Message.ConfirmationOnClose, Message.ConfirmationOnClose }, Alerts.Take());
            Assert.IsType<SelectSourcePST>(wizard.Page);
            Assert.Equal("Select Source PST", wizard.HelpTitle);

            // The source is still set, so Next goes straight to the option page. Cancel from page
            // three asks once more and returns to page one.
            wizard.Click("btnNext");
            wizard.Find<TextBox>("txtDestination").Text = dir;
            wizard.Click("btnNext");
            wizard.Click("btnCancel");
            Assert.IsType<SelectSourcePST>(wizard.Page);
            // On page one, both the exit menu item and Cancel ask whether to close the
            // application. Answering No keeps the form visible.
            Alerts.Answer = "No";
            wizard.Form.exitMenuItem.PerformClick();
            wizard.Click("btnCancel");
            Assert.True(wizard.Form.Visible);
            Assert.Equal(new[] { Message.ConfirmationOnClose, "Are you sure, you like to close this application ?",
                "Are you sure, you like to close this application ?" }, Alerts.Take());
        }
    }

    /// <summary>
    /// Each option's page leaves the text that MainForm parses when the split starts.
    /// </summary>
    [Theory]
    [InlineData("rbtnSplitBiDate", "By Date")]
    [InlineData("rbtnSplitbyYearly", "By Yearly")]
    [InlineData("rbtnSplitBiYearly", "Bi Yearly")]
    [InlineData("rbtnSplitBySize", "By Size")]
    [InlineData("rbtnSplitByFolder", "By Folder")]
    public void EachOptionReachesPageThreeWithItsText(string option, string shown)
    {
        // An empty Inbox is enough, because the test stops at page three.
        string source = Write(dir, Folder("Inbox", 0));
        using (Wizard wizard = new Wizard())
        {
            wizard.Source(source, option);
            wizard.Find<TextBox>("txtDestination").Text = dir;
            wizard.Click("btnNext");
            Assert.Equal("Split Option : " + shown, wizard.Find<Label>("lblSplitOption").Text);
            string text = ObjectHolder.subSplitOptionText;
            switch (option)
            {
                case "rbtnSplitBiDate":
                    // The date option defaults to today's date.
                    Assert.Equal(DateTime.Today, DateTime.Parse(text));
                    break;
                case "rbtnSplitBySize":
                    Assert.Equal("256 (MB)", text);
                    break;
                case "rbtnSplitByFolder":
                    Assert.Equal("", text);
                    break;
                default:
                    // Both yearly options default to the range 1990 to 2015.
                    Assert.Equal("1990 - 2015", text);
                    break;
            }
        }
    }

    [Fact]
    public void SelectedFolderTreeChecksSubfoldersAndNamesThem()
    {
        string source = Write(dir, Folder("Inbox", 0, Mail("A", "2012-01-01T00:00:00"),
            Folder("Projects", 0, Mail("B", "2012-01-01T00:00:00"), Mail("C", "2012-01-01T00:00:00")), Folder("Archive", 0)),
            Folder("Sent", 0, Folder("Archive", 0)));
        using (Wizard wizard = new Wizard())
        {
            wizard.Source(source, "rbtnSplitSelFolder");
            TreeNode root = wizard.Find<TreeView>("tvwPSTFile").Nodes[0];
            Assert.StartsWith("Source [", root.Text);
            TreeNode inbox = root.Nodes[0];
            // Checking a node checks its children as well.
            inbox.Checked = true;
            Assert.True(inbox.Nodes[0].Checked);
            Assert.False(root.Nodes[1].Checked);
            // Sent's "Archive [0]" reads as Inbox's does; unchecking it leaves Inbox's chosen.
            root.Nodes[1].Checked = true;
            root.Nodes[1].Checked = false;
            Assert.False(root.Nodes[1].Nodes[0].Checked);

            wizard.Find<TextBox>("txtDestination").Text = dir;
            wizard.Click("btnNext");
            // Each name carries its item count in brackets, and the names are joined by commas.
            // There are only three entries, so Sent's Archive is left out. The order is not fixed,
            // hence the sort.
            Assert.Equal(new[] { "Archive [0]", "Inbox [1]", "Projects [2]" }, ObjectHolder.subSplitOptionText.Split(',').OrderBy(name => name));
        }
    }

    [Fact]
    public void HelpMenuAnswersAndTheLicenceStaysInForce()
    {
        using (Wizard wizard = new Wizard())
        {
            // Dialog handles the modal form that a menu item opens: it enters a key, presses
            // Activate and closes the form.
            Alerts.Dialog = form =>
            {
                form.Controls.OfType<TextBox>().Single().Text = "ABCD-1234-EFGH-5678";
                form.Controls.OfType<Button>().Single(button => button.Text == "Activate").PerformClick();
                form.Close();
            };
            // Every entry under Help is clicked in turn.
            foreach (ToolStripItem item in wizard.Form.helpMenuItem.DropDownItems)
            {
                item.PerformClick();
            }
            // Lets queued window messages from the clicks run before the alerts are read.
            Application.DoEvents();
            // Expected are three alerts: the about text on three lines, the refused key and the
            // reply about registration.
            Assert.Equal(new[] { "QUARENOR Split Magic v2.3" + Environment.NewLine + "QUARENOR" + Environment.NewLine + "www.quarenor.com",
                "The activation key was refused.", "The stand-in mail component needs no registration." }, Alerts.Take());
            // The refused key leaves the window title unchanged.
            Assert.Equal("QUARENOR Split Magic v2.3 - Demo Version", wizard.Form.Text);
        }
    }

    [Fact]
    public void CompareWritesOneRowPerSourceFolderAndOneColumnPerFile()
    {
        string source = Write(dir, Folder("Inbox", 0, Mail("Old", "2011-05-01T00:00:00"), Mail("New", "2013-05-01T00:00:00"),
            Folder("Projects", 0, Mail("Plan", "2013-06-01T00:00:00"))), Folder("Sent", 0, Mail("Reply", "2011-05-02T00:00:00")));
        using (Wizard wizard = new Wizard())
        {
            wizard.Source(source, "rbtnSplitBiDate");
            wizard.Find<DateTimePicker>("dtpSelectDate").Value = new DateTime(2012, 1, 1);
            string output = wizard.Run(Path.Combine(dir, "out"));
            // After the run the wizard shows the progress report page with the bar hidden.
            Assert.Equal("Progress Report", wizard.HelpTitle);
            Assert.False(wizard.Find<ProgressBar>("progressBar").Visible);
            wizard.Click("btnCompare");
            // Inbox holds Old before 2012-1-1 and New after it, giving 2,1,1. Projects' one 2013
            // mail counts only under After, and Sent's 2011 reply only under Before. The root row
            // is all zeros. Unlike the file names, the header dates are not zero-padded.
            Assert.Equal(new[]
            {
                "FolderName,FolderPath,Source PST,Before_2012-1-1,After_2012-1-1",
                "RootFolder,\\RootFolder,0,0,0",
                "Inbox,\\\\\\Inbox,2,1,1",
                "Projects,\\\\\\Inbox\\Projects,1,0,1",
                "Sent,\\\\\\Sent,1,1,0",
            }, File.ReadAllLines(Path.Combine(output, "ComparePST.csv")));
        }
    }
}
