// Stand-in for the Redemption mail store library: folders, folder collections and search
// folders, kept in memory and written to the store's XML file on every change (search folders
// only live in memory).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Redemption
{
    public class RDOFolder
    {
        internal readonly RDOPstStore Store;
        internal readonly RDOFolder ParentFolder;
        internal readonly List<RDOFolder> SubFolders = new List<RDOFolder>();
        internal readonly List<RDOMail> MailList = new List<RDOMail>();

        internal RDOFolder(RDOPstStore store, RDOFolder parent, string name, int defaultItemType)
        {
            Store = store;
            ParentFolder = parent;
            Name = name;
            DefaultItemType = defaultItemType;
        }

        public string Name { get; }

        /// <summary>
        /// 0 mail, 1 appointment, 2 contact, 3 task, 4 journal, 5 note.
        /// </summary>
        public int DefaultItemType { get; protected set; }

        public RDOFolders Folders
        {
            get { return new RDOFolders(this); }
        }

        public RDOItems Items
        {
            get { return new RDOItems(this, MailList); }
        }

        public void Delete()
        {
            lock (Store.Lock)
            {
                ParentFolder.SubFolders.Remove(this);
            }
            ParentFolder.Changed();
        }

        /// <summary>
        /// Writes the store when this folder lies under its IPM root.
        /// </summary>
        internal void Changed()
        {
            RDOFolder top = this;
            while (top.ParentFolder != null)
            {
                top = top.ParentFolder;
            }
            if (top == Store.IPMRootFolder)
            {
                Store.Save();
            }
        }

        internal static RDOFolder2 FromXml(RDOPstStore store, RDOFolder parent, XElement xml)
        {
            RDOFolder2 folder = new RDOFolder2(store, parent, (string)xml.Attribute("name"), (int?)xml.Attribute("type") ?? 0);
            folder.MailList.AddRange(xml.Elements("item").Select(item => new RDOMail(folder, item.Attributes())));
            folder.SubFolders.AddRange(xml.Elements("folder").Select(child => FromXml(store, folder, child)));
            return folder;
        }

        internal XElement ToXml()
        {
            return new XElement("folder", new XAttribute("name", Name), new XAttribute("type", DefaultItemType),
                MailList.Select(mail => mail.ToXml()), SubFolders.Select(folder => folder.ToXml()));
        }
    }

    public class RDOFolder2 : RDOFolder
    {
        internal RDOFolder2(RDOPstStore store, RDOFolder parent, string name, int defaultItemType)
            : base(store, parent, name, defaultItemType)
        {
        }

        /// <summary>
        /// "\\Store\Folder\Sub", with '%', '/' and '\' inside names written as %25, %2F and %5C.
        /// </summary>
        public string FolderPath
        {
            get { return ParentFolder == null ? "\\\\" + Store.Name : ((RDOFolder2)ParentFolder).FolderPath + "\\" + Escape(Name); }
        }

        internal static string Escape(string name)
        {
            return name.Replace("%", "%25").Replace("/", "%2F").Replace("\\", "%5C");
        }

        /// <summary>
        /// Makes this folder hold the kind of item of an rdoDefaultFolders value.
        /// </summary>
        public void SetAsDefaultFolder(int FolderType)
        {
            DefaultItemType = RDOFolders.ItemTypeOf(FolderType);
            Changed();
        }
    }

    public class RDOFolders : IEnumerable
    {
        private readonly RDOFolder m_parent;

        internal RDOFolders(RDOFolder parent)
        {
            m_parent = parent;
        }

        public int Count
        {
            get { lock (m_parent.Store.Lock) { return m_parent.SubFolders.Count; } }
        }

        /// <summary>
        /// 1-based.
        /// </summary>
        public RDOFolder this[int Index]
        {
            get { lock (m_parent.Store.Lock) { return m_parent.SubFolders[Index - 1]; } }
        }

        /// <summary>
        /// Enumerates a snapshot, so folders may be deleted while it runs.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            lock (m_parent.Store.Lock)
            {
                return m_parent.SubFolders.ToList().GetEnumerator();
            }
        }

        /// <summary>
        /// Type is an rdoDefaultFolders value (int or enum); none gives a mail folder.
        /// </summary>
        public RDOFolder Add(string Name, object Type = null)
        {
            RDOFolder2 folder = new RDOFolder2(m_parent.Store, m_parent, Name, ItemTypeOf(Type == null ? (int)rdoDefaultFolders.olFolderInbox : Convert.ToInt32(Type)));
            lock (m_parent.Store.Lock)
            {
                m_parent.SubFolders.Add(folder);
            }
            m_parent.Changed();
            return folder;
        }

        public RDOSearchFolder AddSearchFolder(string Name, object Type = null)
        {
            RDOSearchFolder folder = new RDOSearchFolder(m_parent.Store, m_parent, Name);
            lock (m_parent.Store.Lock)
            {
                m_parent.SubFolders.Add(folder);
            }
            return folder;
        }

        internal static int ItemTypeOf(int folderType)
        {
            switch ((rdoDefaultFolders)folderType)
            {
                case rdoDefaultFolders.olFolderCalendar: return 1;
                case rdoDefaultFolders.olFolderContacts: return 2;
                case rdoDefaultFolders.olFolderTasks: return 3;
                case rdoDefaultFolders.olFolderJournal: return 4;
                case rdoDefaultFolders.olFolderNotes: return 5;
                default: return 0;
            }
        }
    }

    public class RDOSearchCriteria
    {
        public string AsSQL { get; set; }
    }

    /// <summary>
    /// Start() runs SearchCriteria.AsSQL over the items of the containers (and their subfolders
    /// when recursive); Items then holds the matches, each one still in its own folder.
    /// </summary>
    public class RDOSearchFolder : RDOFolder2
    {
        internal RDOSearchFolder(RDOPstStore store, RDOFolder parent, string name)
            : base(store, parent, name, 0)
        {
        }

        public List<RDOFolder> SearchContainers { get; } = new List<RDOFolder>();
        public RDOSearchCriteria SearchCriteria { get; } = new RDOSearchCriteria();
        public bool IsRecursiveSearch { get; set; }
        public bool IsForegroundSearch { get; set; }
        public bool IsRebuild { get; private set; }

        /// <summary>
        /// This stub runs the search synchronously: all matches are in Items and IsRebuild is false
        /// again by the time Start returns, and IsForegroundSearch is ignored. In Redemption the
        /// search is asynchronous and is done by the store, so IsRebuild can stay true and Items
        /// can still be filling after Start returns.
        /// </summary>
        public void Start()
        {
            IsRebuild = true;
            List<RDOMail> mails = new List<RDOMail>();
            foreach (RDOFolder container in SearchContainers)
            {
                collect(container, mails);
            }
            List<RDOMail> found = RDOItems.Select(mails, SearchCriteria.AsSQL);
            lock (Store.Lock)
            {
                MailList.Clear();
                MailList.AddRange(found);
            }
            IsRebuild = false;
        }

        private void collect(RDOFolder folder, List<RDOMail> mails)
        {
            mails.AddRange(folder.Items.Cast<RDOMail>());
            if (IsRecursiveSearch)
            {
                foreach (RDOFolder subFolder in folder.Folders)
                {
                    collect(subFolder, mails);
                }
            }
        }
    }
}
