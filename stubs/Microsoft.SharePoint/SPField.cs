// Stand-in for SharePoint, the host that can't run here: a plain in-memory farm with the members
// that this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Microsoft.SharePoint
{
    public enum SPFieldType
    {
        Integer = 1,
        Text = 2,
        Note = 3,
        DateTime = 4,
        Counter = 5,
        Choice = 6,
        Lookup = 7,
        Boolean = 8,
        Number = 9,
        URL = 11,
        MultiChoice = 15,
        File = 18
    }

    /// <summary>
    /// A column, found by its internal name or by the name it is shown under (Title).
    /// </summary>
    public class SPField
    {
        internal SPField(string internalName, SPFieldType type)
        {
            InternalName = internalName;
            Title = internalName;
            Type = type;
        }

        public string InternalName { get; private set; }
        public string Title { get; set; }
        public SPFieldType Type { get; private set; }
        /// <summary>The value a new item starts with.</summary>
        public string DefaultValue { get; set; }

        /// <summary>
        /// The stand-in keeps every change at once; Update has nothing left to store.
        /// </summary>
        public void Update()
        {
        }
    }

    public class SPFieldMultiChoice : SPField
    {
        internal SPFieldMultiChoice(string internalName, SPFieldType type)
            : base(internalName, type)
        {
            Choices = new StringCollection();
        }

        public StringCollection Choices { get; private set; }
    }

    public class SPFieldChoice : SPFieldMultiChoice
    {
        internal SPFieldChoice(string internalName)
            : base(internalName, SPFieldType.Choice)
        {
        }
    }

    /// <summary>
    /// Holds the ID of an item of LookupList; an item shows it as "ID;#Title" of that item.
    /// </summary>
    public class SPFieldLookup : SPField
    {
        internal SPFieldLookup(string internalName, SPList lookupList)
            : base(internalName, SPFieldType.Lookup)
        {
            TargetList = lookupList;
        }

        internal SPList TargetList { get; private set; }
    }

    /// <summary>
    /// The site columns of a web or the fields of a list.
    /// </summary>
    public class SPFieldCollection : IEnumerable<SPField>
    {
        private readonly SPWeb _web;
        private readonly SPList _list;
        private readonly List<SPField> _fields = new List<SPField>();

        internal SPFieldCollection(SPWeb web, SPList list)
        {
            _web = web;
            _list = list;
        }

        /// <summary>
        /// Adds a field and gives the name by which it is then found.
        /// </summary>
        public string Add(string strDisplayName, SPFieldType type, bool bRequired)
        {
            SPField field;
            switch (type)
            {
                case SPFieldType.Choice:
                    field = new SPFieldChoice(strDisplayName);
                    break;
                case SPFieldType.MultiChoice:
                    field = new SPFieldMultiChoice(strDisplayName, type);
                    break;
                default:
                    field = new SPField(strDisplayName, type);
                    break;
            }
            return Add(field);
        }

        /// <summary>
        /// Adds a lookup to the list lookupListID of this web.
        /// </summary>
        public string AddLookup(string displayName, Guid lookupListID, bool bRequired)
        {
            return Add(new SPFieldLookup(displayName, _web.Lists[lookupListID]));
        }

        /// <summary>
        /// Puts a site column on a list, with its type, default and lookup target.
        /// </summary>
        public string Add(SPField field)
        {
            if (Find(field.InternalName) != null)
            {
                throw new ArgumentException("A field " + field.InternalName + " exists already.");
            }
            _fields.Add(field);
            return field.InternalName;
        }

        internal void Append(SPField field)
        {
            _fields.Add(field);
        }

        public SPField this[string name]
        {
            get
            {
                SPField field = Find(name);
                if (field == null)
                {
                    throw new ArgumentException("No field " + name + (_list != null ? " in list " + _list.Title : " in " + _web.Url));
                }
                return field;
            }
        }

        internal SPField Find(string name)
        {
            return _fields.Find(f => f.InternalName == name) ?? _fields.Find(f => f.Title == name);
        }

        public IEnumerator<SPField> GetEnumerator()
        {
            return _fields.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
