// Stand-in for the Notes (Domino) COM interop: reads a mail database kept in this plain XML form.
// The Notes stand-in's database file (read by stubs/Domino; samples in stubs/samples/*.nsf):
//   <notesdatabase>                              root element; any other file is "not a Notes mail database"
//     <folder name="($Inbox)">                   one Notes folder; nested: name="Projects\Acme"
//       <document>                               documents in folder order (GetNthEntry(1) is the first)
//         <item name="SendTo"><text>CN=Ann Lee/OU=Sales/O=Acme</text><text>bob@example.com</text></item>
//         <item name="PostedDate"><datetime>2024-03-01T09:30:00</datetime></item>   (also <number>)
//         <item name="Body"><richtext>Plain text; Values gives it as one string</richtext></item>
//         <item name="Body"><mime type="multipart/related">                        a MIME tree
//             <mime type="text/html" encoding="base64">PGh0bWw+...</mime>          content as stored
//             <mime type="image/png" encoding="base64">iVBORw...</mime></mime></item>
//         <item name="$FILE"><file name="report.txt">base64 of the bytes</file></item>  one per attachment
// One value per <text>/<datetime>/<number>; item names match without case; several "Received"
// items give the Received lines. The converter treats folders whose names hold "Contact",
// "Calendar" or "Tasks" as contacts, appointments and tasks. The stand-in's DXL export is
// <document xmlns='http://www.lotus.com/dxl'> around the same <item> elements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Domino
{
    public enum MIME_ENCODING { ENC_NONE, ENC_BASE64, ENC_QUOTED_PRINTABLE, ENC_IDENTITY_7BIT, ENC_IDENTITY_8BIT, ENC_IDENTITY_BINARY }

    public class NotesSession : ISession
    {
        public bool ConvertMime { get; set; }
        public string UserName => "CN=" + Environment.UserName;
        public void Initialize(string pPassword = "") { }
        public NotesDXLExporter CreateDXLExporter() => new NotesDXLExporter();

        public NotesDatabase GetDatabase(string pServer, string pFile, bool bCreateonfail = true)
        {
            var x = new XmlDocument();
            try { using (var r = File.OpenRead(pFile)) x.Load(r); }
            catch (XmlException e) { throw new Exception(pFile + " is not a Notes mail database: " + e.Message); }
            if (x.DocumentElement.Name != "notesdatabase")
                throw new Exception(pFile + " is not a Notes mail database: root element is <" + x.DocumentElement.Name + ">");
            var db = new NotesDatabase();
            foreach (XmlElement f in x.DocumentElement.SelectNodes("folder"))
            {
                var v = new NotesView { Name = f.GetAttribute("name") };
                foreach (XmlElement d in f.SelectNodes("document"))
                    v.Docs.Add(new NotesDocument(db, v, d.SelectNodes("item").Cast<XmlElement>().Select(i => new NotesItem(i))));
                db.Folders.Add(v);
            }
            return db;
        }
    }

    public class NotesDatabase
    {
        internal List<NotesView> Folders = new List<NotesView>();
        internal List<NotesDocument> Created = new List<NotesDocument>();
        public object Views => Folders.ToArray<object>();
        public NotesView GetView(string name) => Folders.FirstOrDefault(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        public NotesDocument CreateDocument()
        {
            var d = new NotesDocument(this, null, new NotesItem[0]);
            Created.Add(d);
            return d;
        }
    }

    public class NotesView
    {
        internal List<NotesDocument> Docs = new List<NotesDocument>();
        public string Name { get; internal set; }
        public bool IsFolder => true;
        public NotesViewEntryCollection AllEntries => new NotesViewEntryCollection { Docs = Docs.ToList() };
    }

    public class NotesViewEntryCollection
    {
        internal List<NotesDocument> Docs;
        public int Count => Docs.Count;
        public NotesViewEntry GetNthEntry(int n) => n >= 1 && n <= Docs.Count ? new NotesViewEntry { Document = Docs[n - 1] } : null;
    }

    public class NotesViewEntry
    {
        public NotesDocument Document { get; internal set; }
    }

    public class NotesDocument : IDocument
    {
        NotesDatabase db; NotesView folder;
        internal List<NotesItem> items;
        internal NotesDocument(NotesDatabase db, NotesView folder, IEnumerable<NotesItem> items) { this.db = db; this.folder = folder; this.items = items.ToList(); }

        public string UniversalID { get; set; } = Guid.NewGuid().ToString("N").ToUpper();
        public bool HasEmbedded => items.Any(i => i.Name == "$FILE");
        public object Items => items.ToArray<object>();
        public NotesItem GetFirstItem(string pName) => items.FirstOrDefault(i => string.Equals(i.Name, pName, StringComparison.OrdinalIgnoreCase));
        public object GetItemValue(string pName) => GetFirstItem(pName)?.ValueArray() ?? new object[] { "" };
        public NotesMIMEEntity GetMIMEEntity(string pName = "Body") => GetFirstItem(pName)?.GetMIMEEntity();
        public object GetReceivedItemText() => items.Where(i => i.Name.Equals("Received", StringComparison.OrdinalIgnoreCase)).SelectMany(i => i.ValueArray()).ToArray();
        public NotesEmbeddedObject GetAttachment(string pFilename)
        {
            var f = items.Where(i => i.Name == "$FILE").Select(i => i.Element["file"]).FirstOrDefault(e => e != null && e.GetAttribute("name") == pFilename);
            return f == null ? null : new NotesEmbeddedObject { data = Convert.FromBase64String(f.InnerText) };
        }
        public void CopyAllItems(NotesDocument pIDoc, bool bReplace = false)
        {
            if (bReplace) pIDoc.items.RemoveAll(t => items.Any(i => i.Name.Equals(t.Name, StringComparison.OrdinalIgnoreCase)));
            pIDoc.items.AddRange(items);
        }
        public bool Remove(bool bForce)
        {
            folder?.Docs.Remove(this);
            db.Created.Remove(this);
            return true;
        }
    }

    public class NotesItem
    {
        internal XmlElement Element;
        internal NotesItem(XmlElement x) { Element = x; }
        public string Name => Element.GetAttribute("name");

        // Rich text and MIME items give their text as one string; other items an object[] of values.
        public object Values
        {
            get
            {
                if (Element["richtext"] != null) return Element["richtext"].InnerText.Trim();
                var m = GetMIMEEntity();
                return m != null ? m.PlainText() : ValueArray();
            }
        }

        internal object[] ValueArray()
        {
            if (Element["richtext"] != null || Element["mime"] != null) return new object[] { Values };
            return Element.ChildNodes.OfType<XmlElement>().Select(e =>
                e.Name == "datetime" ? DateTime.Parse(e.InnerText, CultureInfo.InvariantCulture)
                : e.Name == "number" ? double.Parse(e.InnerText, CultureInfo.InvariantCulture)
                : e.Name == "file" ? e.GetAttribute("name") : (object)e.InnerText).ToArray();
        }

        public NotesMIMEEntity GetMIMEEntity() => NotesMIMEEntity.Of(Element["mime"]);
    }

    public class NotesMIMEEntity
    {
        XmlElement x;
        internal static NotesMIMEEntity Of(XmlNode n) => n is XmlElement e && e.Name == "mime" ? new NotesMIMEEntity { x = e } : null;
        public string ContentType => x.GetAttribute("type").Split('/')[0];
        public string ContentSubType => x.GetAttribute("type").Split('/').ElementAtOrDefault(1) ?? "";
        public MIME_ENCODING Encoding
        {
            get
            {
                switch (x.GetAttribute("encoding").ToLower())
                {
                    case "base64": return MIME_ENCODING.ENC_BASE64;
                    case "quoted-printable": return MIME_ENCODING.ENC_QUOTED_PRINTABLE;
                    case "7bit": return MIME_ENCODING.ENC_IDENTITY_7BIT;
                    case "8bit": return MIME_ENCODING.ENC_IDENTITY_8BIT;
                    case "binary": return MIME_ENCODING.ENC_IDENTITY_BINARY;
                    default: return MIME_ENCODING.ENC_NONE;
                }
            }
        }
        public string ContentAsText => x["mime"] != null ? "" : x.InnerText.Trim();
        public NotesMIMEEntity GetFirstChildEntity() => Of(x["mime"]);
        public NotesMIMEEntity GetNextSibling()
        {
            for (var n = x.NextSibling; n != null; n = n.NextSibling) if (n is XmlElement) return Of(n);
            return null;
        }
        public NotesMIMEEntity GetParentEntity() => Of(x.ParentNode);

        // The text/plain parts, decoded, as Notes shows a MIME body's text.
        internal string PlainText()
        {
            if (ContentType == "multipart")
            {
                var sb = new StringBuilder();
                for (var c = GetFirstChildEntity(); c != null; c = c.GetNextSibling()) sb.Append(c.PlainText());
                return sb.ToString();
            }
            if (ContentType != "text" || ContentSubType != "plain") return "";
            return Encoding == MIME_ENCODING.ENC_BASE64 ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(ContentAsText)) : ContentAsText;
        }
    }

    public class NotesEmbeddedObject
    {
        internal byte[] data;
        public void ExtractFile(string path) => File.WriteAllBytes(path, data);
    }

    public class NotesDXLExporter
    {
        // The document's items in the database file's own form, inside a DXL document element.
        public string Export(NotesDocument doc) =>
            "<?xml version='1.0' encoding='utf-8'?>\n<document xmlns='http://www.lotus.com/dxl' unid='" + doc.UniversalID + "'>\n"
            + string.Join("\n", doc.items.Select(i => i.Element.OuterXml)) + "\n</document>\n";
    }
}
