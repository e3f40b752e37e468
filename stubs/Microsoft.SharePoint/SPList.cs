// Stand-in for SharePoint, the host that can't run here: a plain in-memory farm with the members
// that this project calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public enum SPListTemplateType
    {
        GenericList = 100,
        DocumentLibrary = 101,
        Links = 103,
        Tasks = 107,
        PictureLibrary = 109,
        XMLForm = 115
    }

    public class SPListTemplate
    {
        internal SPListTemplate(string name, SPListTemplateType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; private set; }
        public SPListTemplateType Type { get; private set; }
    }

    /// <summary>
    /// The list templates of a German site, found by their names.
    /// </summary>
    public class SPListTemplateCollection : IEnumerable<SPListTemplate>
    {
        /// <summary>
        /// A fixed set of six templates with German names, whatever the web's language; SharePoint
        /// lists the templates that the web actually offers, named in that web's language.
        /// </summary>
        private readonly List<SPListTemplate> _templates = new List<SPListTemplate>
        {
            new SPListTemplate("Benutzerdefinierte Liste", SPListTemplateType.GenericList),
            new SPListTemplate("Dokumentbibliothek", SPListTemplateType.DocumentLibrary),
            new SPListTemplate("Hyperlinks", SPListTemplateType.Links),
            new SPListTemplate("Aufgaben", SPListTemplateType.Tasks),
            new SPListTemplate("Bildbibliothek", SPListTemplateType.PictureLibrary),
            new SPListTemplate("Formularbibliothek", SPListTemplateType.XMLForm)
        };

        public SPListTemplate this[string name]
        {
            get
            {
                SPListTemplate template = _templates.Find(t => t.Name == name);
                if (template == null)
                {
                    throw new ArgumentException("No list template " + name);
                }
                return template;
            }
        }

        public IEnumerator<SPListTemplate> GetEnumerator()
        {
            return _templates.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SPListCollection : IEnumerable<SPList>
    {
        private readonly SPWeb _web;
        private readonly List<SPList> _lists = new List<SPList>();

        internal SPListCollection(SPWeb web)
        {
            _web = web;
        }

        public int Count { get { return _lists.Count; } }

        /// <summary>
        /// The description is dropped here, while SharePoint stores it as the new list's
        /// Description.
        /// </summary>
        public Guid Add(string title, string description, SPListTemplateType templateType)
        {
            SPList list;
            switch (templateType)
            {
                case SPListTemplateType.PictureLibrary:
                    list = new SPPictureLibrary(_web, title);
                    break;
                case SPListTemplateType.DocumentLibrary:
                case SPListTemplateType.XMLForm:
                    list = new SPDocumentLibrary(_web, title);
                    break;
                default:
                    list = new SPList(_web, title);
                    break;
            }
            _lists.Add(list);
            return list.ID;
        }

        public Guid Add(string title, string description, SPListTemplate template)
        {
            return Add(title, description, template.Type);
        }

        /// <summary>
        /// fetchMetadata is ignored; in SharePoint it decides whether the list's metadata is loaded
        /// along with the list.
        /// </summary>
        public SPList GetList(Guid uniqueID, bool fetchMetadata)
        {
            return this[uniqueID];
        }

        public SPList this[Guid uniqueID]
        {
            get
            {
                SPList list = _lists.Find(l => l.ID == uniqueID);
                if (list == null)
                {
                    throw new ArgumentException("No list " + uniqueID + " in " + _web.Url);
                }
                return list;
            }
        }

        public SPList this[string title]
        {
            get
            {
                SPList list = _lists.Find(l => string.Equals(l.Title, title, StringComparison.OrdinalIgnoreCase));
                if (list == null)
                {
                    throw new ArgumentException("No list " + title + " in " + _web.Url);
                }
                return list;
            }
        }

        public void Delete(Guid uniqueID)
        {
            _lists.Remove(this[uniqueID]);
        }

        public IEnumerator<SPList> GetEnumerator()
        {
            return _lists.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A list with its fields and items; every list has ID (a counter) and Title, which a German
    /// site shows as "Titel".
    /// </summary>
    public class SPList
    {
        private int _lastItemID;

        internal SPList(SPWeb web, string title)
        {
            ID = Guid.NewGuid();
            Title = title;
            Fields = new SPFieldCollection(web, this);
            Items = new SPListItemCollection(this, null);
            // Only ID and Title are created here, plus FileLeafRef for libraries; a SharePoint
            // list also has built-in fields such as Created, Modified and Author, which this stub
            // lacks.
            Fields.Add("ID", SPFieldType.Counter, false);
            Fields.Add("Title", SPFieldType.Text, false);
            Fields["Title"].Title = web.Language == 1031 ? "Titel" : "Title";
            RootFolder = new SPFolder(this, title);
        }

        public Guid ID { get; private set; }
        public string Title { get; set; }
        public SPFieldCollection Fields { get; private set; }
        public SPListItemCollection Items { get; private set; }
        public SPFolder RootFolder { get; private set; }

        /// <summary>
        /// The items that the query's CAML selects, in the order of their IDs.
        /// </summary>
        public SPListItemCollection GetItems(SPQuery query)
        {
            return new SPListItemCollection(this, Items.Where(query));
        }

        /// <summary>
        /// Empty here, because every change to the list takes effect at once; in SharePoint,
        /// changed list properties are stored only when Update is called.
        /// </summary>
        public void Update()
        {
        }

        internal int NextItemID()
        {
            return ++_lastItemID;
        }
    }

    /// <summary>
    /// A document library: each file of its RootFolder has an item whose Name is the file name.
    /// </summary>
    public class SPDocumentLibrary : SPList
    {
        internal SPDocumentLibrary(SPWeb web, string title)
            : base(web, title)
        {
            Fields.Add("FileLeafRef", SPFieldType.File, false);
            Fields["FileLeafRef"].Title = "Name";
        }

        public string DocumentTemplateUrl { get; set; }
    }

    public class SPPictureLibrary : SPDocumentLibrary
    {
        internal SPPictureLibrary(SPWeb web, string title)
            : base(web, title)
        {
        }
    }

    public class SPFolder
    {
        internal SPFolder(SPList list, string url)
        {
            Url = url;
            Files = new SPFileCollection(list);
        }

        internal string Url { get; private set; }
        public SPFileCollection Files { get; private set; }

        /// <summary>
        /// The folder's URL relative to its web, e.g. "Produktbibliothek".
        /// </summary>
        public override string ToString()
        {
            return Url;
        }
    }

    public class SPFileCollection
    {
        private readonly SPList _list;
        private readonly List<SPFile> _files = new List<SPFile>();

        internal SPFileCollection(SPList list)
        {
            _list = list;
        }

        /// <summary>
        /// Stores the file under its URL and makes its item; an existing file is replaced only
        /// when overwrite is set.
        /// </summary>
        public SPFile Add(string urlOfFile, byte[] file, bool overwrite)
        {
            SPFile existing = _files.Find(f => string.Equals(f.Url, urlOfFile, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                if (!overwrite)
                {
                    throw new ArgumentException("The file " + urlOfFile + " exists already.");
                }
                existing.Content = file;
                return existing;
            }
            SPListItem item = _list.Items.Add();
            SPFile added = new SPFile(urlOfFile, file, item);
            item["FileLeafRef"] = added.Name;
            item.Update();
            _files.Add(added);
            return added;
        }
    }

    public class SPFile
    {
        internal SPFile(string url, byte[] content, SPListItem item)
        {
            Url = url;
            Content = content;
            Item = item;
        }

        public string Url { get; private set; }
        public string Name { get { return Url.Substring(Url.LastIndexOf('/') + 1); } }
        public SPListItem Item { get; private set; }
        internal byte[] Content { get; set; }
    }
}
