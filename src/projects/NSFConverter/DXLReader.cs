using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace TorbeTo.projects.NSFConverter
{
    public class NodeDataValue
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class dxlfiledataobject
    {
        public List<NodeDataValue> dxldata { get; set; } = new List<NodeDataValue>();
    }

    /// <summary>
    /// Reads a DXL export given as its lines: one Key/Value pair per item value, in document order.
    /// Rich text comes back as HTML, a MIME tree as its raw MIME text, other values as their text.
    /// </summary>
    public class DXLReader
    {
        public dxlfiledataobject dxlfilereader(string[] lines)
        {
            var x = new XmlDocument();
            x.LoadXml(string.Join("\n", lines));
            var r = new dxlfiledataobject();
            foreach (XmlElement item in x.GetElementsByTagName("item"))
                foreach (XmlNode v in item.ChildNodes)
                    if (v is XmlElement e)
                        r.dxldata.Add(new NodeDataValue
                        {
                            Key = item.GetAttribute("name"),
                            Value = e.LocalName == "richtext" ? WebUtility.HtmlEncode(e.InnerText.Trim()).Replace("\n", "<br>") : e.LocalName == "mime" ? Mime(e) : e.InnerText
                        });
            return r;
        }

        static string Mime(XmlElement m)
        {
            string s = "Content-Type: " + m.GetAttribute("type") + "\r\n" + (m.HasAttribute("encoding") ? "Content-Transfer-Encoding: " + m.GetAttribute("encoding") + "\r\n" : "") + "\r\n";
            if (m["mime"] == null) return s + m.InnerText.Trim().Replace("\r\n", "\n").Replace("\n", "\r\n") + "\r\n";
            foreach (XmlNode c in m.ChildNodes)
                if (c is XmlElement e) s += Mime(e);
            return s;
        }
    }
}
