// Stand-in for SharePoint, the host that can't run here: a plain in-memory farm with the members
// that this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Microsoft.SharePoint
{
    /// <summary>
    /// A list item; its values are kept under the fields' internal names.
    /// </summary>
    public class SPListItem
    {
        private readonly SPList _list;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        internal SPListItem(SPList list)
        {
            _list = list;
            foreach (SPField field in list.Fields)
            {
                if (field.DefaultValue != null)
                {
                    _values[field.InternalName] = field.DefaultValue;
                }
            }
        }

        public int ID { get; private set; }

        /// <summary>
        /// A field's value, by its shown or internal name; a lookup is written as an item ID and
        /// read as "ID;#Title" of that item.
        /// </summary>
        public object this[string fieldName]
        {
            get
            {
                SPField field = _list.Fields[fieldName];
                object value;
                _values.TryGetValue(field.InternalName, out value);
                SPFieldLookup lookup = field as SPFieldLookup;
                if (lookup != null && value != null)
                {
                    SPListItem target = lookup.TargetList.Items.FindByID(Convert.ToInt32(value, CultureInfo.InvariantCulture));
                    value = target == null ? null : target.ID + ";#" + target["Title"];
                }
                return value;
            }
            set
            {
                _values[_list.Fields[fieldName].InternalName] = value;
            }
        }

        /// <summary>
        /// Stores a new item in its list, with the next ID of that list.
        /// </summary>
        public void Update()
        {
            if (ID == 0)
            {
                ID = _list.NextItemID();
                _values["ID"] = ID;
                _list.Items.Store(this);
            }
        }
    }

    public class SPListItemCollection : IEnumerable<SPListItem>
    {
        private readonly SPList _list;
        private readonly List<SPListItem> _items;

        internal SPListItemCollection(SPList list, List<SPListItem> items)
        {
            _list = list;
            _items = items ?? new List<SPListItem>();
        }

        public int Count { get { return _items.Count; } }

        public SPListItem this[int index] { get { return _items[index]; } }

        /// <summary>
        /// A new item of the list, stored by its Update.
        /// </summary>
        public SPListItem Add()
        {
            return new SPListItem(_list);
        }

        internal void Store(SPListItem item)
        {
            _items.Add(item);
        }

        internal SPListItem FindByID(int id)
        {
            return _items.Find(i => i.ID == id);
        }

        /// <summary>
        /// Evaluates the CAML &lt;Where&gt;&lt;Eq&gt;&lt;FieldRef Name='…'/&gt;&lt;Value Type='…'&gt;…&lt;/Value&gt;&lt;/Eq&gt;&lt;/Where&gt;;
        /// a lookup compares by the looked-up title, Counter, Integer and Number values as numbers.
        /// An empty query selects every item.
        /// </summary>
        internal List<SPListItem> Where(SPQuery query)
        {
            if (string.IsNullOrEmpty(query.Query))
            {
                return new List<SPListItem>(_items);
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Query>" + query.Query + "</Query>");
            XmlElement eq = (XmlElement)doc.SelectSingleNode("/Query/Where/Eq");
            if (eq == null || doc.SelectSingleNode("/Query/Where").ChildNodes.Count != 1)
            {
                throw new NotSupportedException("The stand-in evaluates only <Where><Eq>: " + query.Query);
            }
            string fieldName = ((XmlElement)eq.SelectSingleNode("FieldRef")).GetAttribute("Name");
            XmlElement valueNode = (XmlElement)eq.SelectSingleNode("Value");
            string type = valueNode.GetAttribute("Type");
            bool numeric = type == "Counter" || type == "Integer" || type == "Number";
            bool lookup = _list.Fields[fieldName] is SPFieldLookup;

            return _items.FindAll(item =>
            {
                object value = item[fieldName];
                if (value == null)
                {
                    return false;
                }
                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                if (lookup)
                {
                    text = text.Substring(text.IndexOf(";#", StringComparison.Ordinal) + 2);
                }
                if (numeric)
                {
                    double number;
                    return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                        && number == double.Parse(valueNode.InnerText, CultureInfo.InvariantCulture);
                }
                return text == valueNode.InnerText;
            });
        }

        public IEnumerator<SPListItem> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SPQuery
    {
        /// <summary>The CAML of the query's Where clause.</summary>
        public string Query { get; set; }
    }
}
