// Stand-in for the Redemption mail store library: item collections, filters and items. A
// filter is the SQL the program builds, evaluated by System.Data over a table of the items'
// fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Redemption
{
    public class RDOItems : IEnumerable
    {
        private static readonly string[] TextFields = { "MessageClass", "Subject", "SenderEmailAddress", "ReceivedByName" };
        private static readonly string[] DateFields = { "ReceivedTime", "CreationTime", "Start", "StartDate" };
        private static readonly string[] ItemClasses = { "IPM.Note", "IPM.Appointment", "IPM.Contact", "IPM.Task", "IPM.Activity", "IPM.StickyNote" };
        private readonly List<RDOMail> m_mails;

        internal RDOItems(RDOFolder parent, List<RDOMail> mails)
        {
            Parent = parent;
            m_mails = mails;
        }

        public RDOFolder Parent { get; }

        public int Count
        {
            get { lock (Parent.Store.Lock) { return m_mails.Count; } }
        }

        /// <summary>
        /// 1-based.
        /// </summary>
        public RDOMail this[int Index]
        {
            get { lock (Parent.Store.Lock) { return m_mails[Index - 1]; } }
        }

        public IEnumerator GetEnumerator()
        {
            lock (Parent.Store.Lock)
            {
                return m_mails.ToList().GetEnumerator();
            }
        }

        /// <summary>
        /// A new item of the message class of that item type; it joins the folder on Save.
        /// </summary>
        public RDOMail Add(object Type)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            fields["MessageClass"] = ItemClasses[Convert.ToInt32(Type)];
            return new RDOMail(Parent, fields);
        }

        public RDOItems Restrict(string Filter)
        {
            return new RDOItems(Parent, Select(this.Cast<RDOMail>().ToList(), Filter));
        }

        /// <summary>
        /// The mails that the filter selects, in their order.
        /// </summary>
        internal static List<RDOMail> Select(List<RDOMail> mails, string filter)
        {
            DataTable table = new DataTable();
            foreach (string field in TextFields)
            {
                table.Columns.Add(field, typeof(string));
            }
            foreach (string field in DateFields)
            {
                table.Columns.Add(field, typeof(DateTime));
            }
            table.Columns.Add("Size", typeof(int));
            table.Columns.Add("Position", typeof(int));
            for (int i = 0; i < mails.Count; i++)
            {
                DataRow row = table.NewRow();
                foreach (string field in TextFields.Concat(DateFields).Concat(new[] { "Size" }))
                {
                    string value;
                    if (mails[i].Fields.TryGetValue(field, out value) && value.Length > 0)
                    {
                        row[field] = Convert.ChangeType(value, table.Columns[field].DataType, CultureInfo.InvariantCulture);
                    }
                }
                row["Position"] = i;
                table.Rows.Add(row);
            }
            return table.Select(filter).Select(row => mails[(int)row["Position"]]).ToList();
        }
    }

    public class RDOMail
    {
        internal readonly Dictionary<string, string> Fields;

        internal RDOMail(RDOFolder parent, Dictionary<string, string> fields)
        {
            Parent = parent;
            Fields = fields;
        }

        internal RDOMail(RDOFolder parent, IEnumerable<XAttribute> fields)
            : this(parent, fields.ToDictionary(field => field.Name.LocalName, field => field.Value))
        {
        }

        public RDOFolder Parent { get; }

        public string MessageClass { get { return field("MessageClass"); } }
        public string Subject { get { return field("Subject"); } }
        public string SenderEmailAddress { get { return field("SenderEmailAddress"); } }
        public string ReceivedByName { get { return field("ReceivedByName"); } }

        public DateTime? ReceivedTime
        {
            get { return field("ReceivedTime") == null ? (DateTime?)null : DateTime.Parse(field("ReceivedTime"), CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Bytes.
        /// </summary>
        public int Size
        {
            get { return field("Size") == null ? 0 : int.Parse(field("Size"), CultureInfo.InvariantCulture); }
        }

        private string field(string name)
        {
            string value;
            return Fields.TryGetValue(name, out value) ? value : null;
        }

        public RDOMail CopyTo(RDOFolder DestFolder)
        {
            RDOMail copy = new RDOMail(DestFolder, new Dictionary<string, string>(Fields));
            copy.Save();
            return copy;
        }

        /// <summary>
        /// Type is ignored here and the item is written as this stub's XML; Redemption writes the
        /// file in the format that Type names, such as a MSG file for olMSG.
        /// </summary>
        public void SaveAs(string Path, object Type)
        {
            ToXml().Save(Path);
        }

        /// <summary>
        /// Takes every field from a file that SaveAs wrote.
        /// </summary>
        public void Import(string Path, object Type)
        {
            // Type is ignored and the file must be this stub's XML; Redemption reads the file in
            // the format that Type names.
            Fields.Clear();
            foreach (XAttribute field in XElement.Parse(File.ReadAllText(Path)).Attributes())
            {
                Fields[field.Name.LocalName] = field.Value;
            }
        }

        public void Save()
        {
            lock (Parent.Store.Lock)
            {
                if (!Parent.MailList.Contains(this))
                {
                    Parent.MailList.Add(this);
                }
            }
            Parent.Changed();
        }

        internal XElement ToXml()
        {
            return new XElement("item", Fields.Select(field => new XAttribute(field.Key, field.Value)));
        }
    }
}
