using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUARENOR.SplitPST;
using Redemption;
using Xunit;

// The wizard, its alerts and the shared option text are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Answers the program's alerts as a user would: a watcher clicks a button of each open message
/// box (Yes or No as Answer says, else OK) and keeps its text; other dialogs go to Dialog.
/// </summary>
static class Alerts
{
    public static string Answer = "Yes";
    public static Action<Form> Dialog;
    private static readonly List<string> seen = new List<string>();
    private static readonly HashSet<Form> handled = new HashSet<Form>();

    static Alerts()
    {
        // The program reads its help files from beside the running executable: here, the test host.
        string help = Path.Combine(Application.StartupPath, "XML");
        Directory.CreateDirectory(help);
        foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML")))
        {
            File.Copy(file, Path.Combine(help, Path.GetFileName(file)), true);
        }
        new Thread(watch) { IsBackground = true }.Start();
    }

    public static string[] Take()
    {
        lock (seen)
        {
            string[] texts = seen.ToArray();
            seen.Clear();
            return texts;
        }
    }

    private static string[] seenSoFar()
    {
        lock (seen)
        {
            return seen.ToArray();
        }
    }

    /// <summary>
    /// Pumps this thread's messages until an alert with that text has been answered.
    /// </summary>
    public static void WaitFor(string text)
    {
        DateTime end = DateTime.Now.AddSeconds(60);
        while (!Array.Exists(seenSoFar(), alert => alert == text))
        {
            Assert.True(DateTime.Now < end, "no alert: " + text);
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    private static void watch()
    {
        while (true)
        {
            Thread.Sleep(50);
            try
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form is MainForm || !form.Visible || !handled.Add(form))
                    {
                        continue;
                    }
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (text == null)
                    {
                        form.BeginInvoke(Dialog, form);
                        continue;
                    }
                    Button button = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text == Answer) ?? form.Controls.OfType<Button>().First();
                    form.BeginInvoke(new Action(() =>
                    {
                        lock (seen)
                        {
                            seen.Add((string)text.GetValue(form));
                        }
                        button.PerformClick();
                    }));
                }
            }
            catch (InvalidOperationException)
            {
                // The open forms changed while they were read; the next round sees them again.
            }
        }
    }
}

/// <summary>
/// Mailboxes in the stand-in store's XML form, and reading the files a split made.
/// </summary>
static class Mailbox
{
    public static string Write(string folder, params string[] content)
    {
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, "Source.pst");
        File.WriteAllText(path, "<store format=\"Unicode\"><folder name=\"Root\" type=\"0\">" + string.Concat(content) + "</folder></store>");
        return path;
    }

    public static string Folder(string name, int type, params string[] content)
    {
        return "<folder name=\"" + name + "\" type=\"" + type + "\">" + string.Concat(content) + "</folder>";
    }

    public static string Item(string messageClass, string subject, string dateField, string date, int size = 1024)
    {
        return "<item MessageClass=\"" + messageClass + "\" Subject=\"" + subject + "\" " + dateField + "=\"" + date + "\" Size=\"" + size + "\" />";
    }

    public static string Mail(string subject, string received, int size = 1024)
    {
        return Item("IPM.Note", subject, "ReceivedTime", received, size);
    }

    /// <summary>
    /// The folder at "Inbox/Sub" below the IPM root of a store file.
    /// </summary>
    public static RDOFolder Open(string file, string folderPath = "")
    {
        RDOFolder folder = new RDOSession().LogonPstStore(file, rdoMsgFileFormat.rdoMsgFileUnicode, "Read").IPMRootFolder;
        foreach (string name in folderPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
        {
            folder = folder.Folders.Cast<RDOFolder>().Single(f => f.Name == name);
        }
        return folder;
    }

    public static string[] Subjects(string file, string folderPath = "")
    {
        return Open(file, folderPath).Items.Cast<RDOMail>().Select(mail => mail.Subject).OrderBy(s => s).ToArray();
    }

    public static string NewFolder()
    {
        return Path.Combine(Path.GetTempPath(), "splitpst-" + Guid.NewGuid().ToString("N"));
    }
}

/// <summary>
/// The main window, driven through its pages as a user drives it.
/// </summary>
sealed class Wizard : IDisposable
{
    public readonly MainForm Form = new MainForm();

    public Wizard()
    {
        Alerts.Take();
        Form.Show();
        Application.DoEvents();
    }

    public Control Page
    {
        get { return Form.leftPanel.Controls[0]; }
    }

    public string HelpTitle
    {
        get { return Form.CheatSheetPanel.Controls[0].Controls[1].Text; }
    }

    public T Find<T>(string name) where T : Control
    {
        return (T)Form.Controls.Find(name, true).Single();
    }

    public void Click(string name)
    {
        Find<Button>(name).PerformClick();
        Application.DoEvents();
    }

    /// <summary>
    /// Page 1 with a source and an option, then Next.
    /// </summary>
    public void Source(string file, string option, bool unicode = true)
    {
        Find<TextBox>("txtSourcePST").Text = file;
        Find<RadioButton>(unicode ? "rbtnUnicodeFormat" : "rbtnAnsiFormat").Checked = true;
        Find<RadioButton>(option).Checked = true;
        Click("btnNext");
    }

    /// <summary>
    /// Page 2 with a destination, then Next and Start; returns the run's output folder.
    /// </summary>
    public string Run(string destination)
    {
        Find<TextBox>("txtDestination").Text = destination;
        Click("btnNext");
        Click("btnStart");
        Alerts.WaitFor("Split Done Successfully.");
        return Directory.GetDirectories(destination).Single();
    }

    public void Dispose()
    {
        Alerts.Answer = "Yes";
        Form.Close();
        Form.Dispose();
    }
}
