// Stand-in for the maker's UI helper library PrinoVex.Gadgets: the help panel, which shows the
// title and text of a help file (<help><title>..</title><text>..</text></help>).
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace PrinoVex.Gadgets
{
    public class CheatSheetHelp : UserControl
    {
        private readonly Label m_title = new Label { Dock = DockStyle.Top, Height = 32, Font = new Font("Verdana", 10F, FontStyle.Bold) };
        private readonly Label m_text = new Label { Dock = DockStyle.Fill, Font = new Font("Verdana", 8.25F) };

        public CheatSheetHelp()
        {
            Controls.Add(m_text);
            Controls.Add(m_title);
        }

        /// <summary>
        /// The help file shown first.
        /// </summary>
        public string ContentsXMLPath
        {
            set { UpdateHelpPanel(value); }
        }

        public void UpdateHelpPanel(string path)
        {
            XElement help = XElement.Parse(File.ReadAllText(path));
            m_title.Text = (string)help.Element("title");
            m_text.Text = ((string)help.Element("text")).Trim();
        }
    }
}
