// Stand-in for the Redemption mail store library, which is a Windows COM library and can't be
// had here. It holds only the members that the program calls. A store is a plain XML file:
// <store format="Unicode|ANSI"> around the IPM root <folder name="..." type="0..5">, whose
// nested folders hold <item MessageClass=".." Subject=".." ReceivedTime="2012-11-15T14:37:30"
// Size="1024" .../> elements. Every change is written to the file as it is made.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Redemption
{
    public enum rdoMsgFileFormat
    {
        rdoMsgFileAnsi = 0, rdoMsgFileUnicode = 1
    }

    public enum rdoDefaultFolders
    {
        olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10,
        olFolderJournal = 11, olFolderNotes = 12, olFolderTasks = 13
    }

    public enum rdoSaveAsType { olMSG = 3 }

    public class RDOSession
    {
        public RDOStores Stores { get; } = new RDOStores();

        /// <summary>
        /// Opens the store file, or creates it in the given format when it does not exist.
        /// </summary>
        public RDOPstStore LogonPstStore(string Path, rdoMsgFileFormat Format, string DisplayName, object Password = null, object Encryption = null)
        {
            RDOPstStore store = new RDOPstStore(this, Path, Format, DisplayName);
            lock (Stores.List)
            {
                Stores.List.Add(store);
            }
            return store;
        }

        /// <summary>
        /// Resolves "\\Store\Folder\Sub" (a trailing '\' allowed) among this session's stores.
        /// </summary>
        public RDOFolder GetFolderFromPath(string Path)
        {
            string[] names = Path.TrimStart('\\').TrimEnd('\\').Split('\\');
            RDOPstStore store;
            lock (Stores.List)
            {
                store = Stores.List.FirstOrDefault(s => s.Name == names[0]);
            }
            RDOFolder folder = store == null ? null : store.IPMRootFolder;
            for (int i = 1; folder != null && i < names.Length; i++)
            {
                folder = folder.Folders.Cast<RDOFolder2>().FirstOrDefault(f => RDOFolder2.Escape(f.Name) == names[i]);
            }
            if (folder == null)
            {
                throw new ArgumentException("Could not open the folder " + Path);
            }
            return folder;
        }

        public void Logoff()
        {
            lock (Stores.List)
            {
                Stores.List.Clear();
            }
        }
    }

    public class RDOSessionClass : RDOSession
    {
    }

    public class RDOStores
    {
        internal readonly List<RDOPstStore> List = new List<RDOPstStore>();

        public RDOPstStore DefaultStore
        {
            get { lock (List) { return List.FirstOrDefault(); } }
        }
    }

    public interface IRDOPstStore
    {
        string PstPath { get; }
    }

    public class RDOPstStore : IRDOPstStore
    {
        internal readonly object Lock = new object();
        private readonly RDOSession m_session;
        private readonly bool m_unicode;

        internal RDOPstStore(RDOSession session, string path, rdoMsgFileFormat format, string displayName)
        {
            m_session = session;
            PstPath = path;
            Name = string.IsNullOrEmpty(displayName) ? System.IO.Path.GetFileNameWithoutExtension(path) : displayName;
            SearchRootFolder = new RDOFolder2(this, null, "Search Root", 0);
            if (File.Exists(path))
            {
                XElement xml = XElement.Parse(File.ReadAllText(path));
                m_unicode = (string)xml.Attribute("format") != "ANSI";
                IPMRootFolder = RDOFolder2.FromXml(this, null, xml.Element("folder"));
            }
            else
            {
                m_unicode = format == rdoMsgFileFormat.rdoMsgFileUnicode;
                IPMRootFolder = new RDOFolder2(this, null, "Root", 0);
                Save();
            }
        }

        public string Name { get; }
        public string PstPath { get; }
        public RDOFolder IPMRootFolder { get; }
        public RDOFolder SearchRootFolder { get; }

        public void Save()
        {
            lock (Lock)
            {
                new XElement("store", new XAttribute("format", m_unicode ? "Unicode" : "ANSI"), ((RDOFolder2)IPMRootFolder).ToXml()).Save(PstPath);
            }
        }

        /// <summary>
        /// Takes the store out of its session; the file stays.
        /// </summary>
        public void Remove()
        {
            lock (m_session.Stores.List)
            {
                m_session.Stores.List.Remove(this);
            }
        }
    }
}
