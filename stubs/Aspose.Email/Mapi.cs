// Stand-in for Aspose.Email's MAPI items, on MimeKit. A "Msg" file here is an .eml whose
// last part (application/x-mapi-item) holds the typed item as XML; MapiMessage.FromFile reads it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using MimeKit;
using Aspose.Email;

namespace Aspose.Email.Mapi
{
    public enum MapiRecipientType { MAPI_TO, MAPI_CC }
    public enum BodyContentType { PlainText, Html }
    public enum AppointmentSaveFormat { Msg }
    public enum ContactSaveFormat { Msg }
    public enum TaskSaveFormat { Msg }

    public class MapiRecipient
    {
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public MapiRecipientType RecipientType { get; set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
        public void Add(string address, string displayName, MapiRecipientType type) =>
            Add(new MapiRecipient { EmailAddress = address, DisplayName = displayName, RecipientType = type });
    }

    public class MapiAttachment
    {
        public string LongFileName { get; set; }
        public byte[] BinaryData { get; set; }
    }

    public class MapiAttachmentCollection : List<MapiAttachment>
    {
        public void Add(string name, byte[] data) => Add(new MapiAttachment { LongFileName = name, BinaryData = data });
    }

    public class MapiMessage
    {
        const string ItemType = "x-mapi-item";
        MimeMessage mime = new MimeMessage();
        MapiMessageItemBase item;

        public string Subject { get; set; }
        public string MessageClass { get; set; } = "IPM.Note";
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
        public DateTime DeliveryTime { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public MapiAttachmentCollection Attachments { get; } = new MapiAttachmentCollection();

        MapiMessage(MimeMessage m)
        {
            mime = m;
            Subject = m.Subject;
            var from = m.From.Mailboxes.FirstOrDefault();
            SenderName = from?.Name;
            SenderEmailAddress = from?.Address;
            if (m.Headers.Contains(HeaderId.Date)) DeliveryTime = ClientSubmitTime = m.Date.LocalDateTime;
        }

        public MapiMessage() { }

        public static MapiMessage FromMailMessage(MailMessage mm)
        {
            var b = new BodyBuilder();
            if (mm.IsBodyHtml) b.HtmlBody = mm.Body; else b.TextBody = mm.Body;
            if (mm.HtmlBody != null) b.HtmlBody = mm.HtmlBody;
            foreach (var v in mm.AlternateViews)
            {
                if (v.MediaType == "text/html") b.HtmlBody = v.Content; else b.TextBody = v.Content;
                foreach (var r in v.LinkedResources)
                    b.LinkedResources.Add(r.ContentId, r.Data, ContentType.Parse(r.ContentType.MediaType)).ContentId = r.ContentId;
            }
            var m = new MimeMessage();
            m.Headers.Clear();
            foreach (var h in mm.Mime.Headers) m.Headers.Add(h.Clone());
            m.Body = b.ToMessageBody();
            return new MapiMessage(m);
        }

        public static MapiMessage FromFile(string path)
        {
            var m = MimeMessage.Load(path);
            var msg = new MapiMessage(m);
            var part = (m.Body as Multipart)?.OfType<MimePart>().FirstOrDefault(p => p.ContentType.IsMimeType("application", ItemType));
            if (part != null)
            {
                msg.MessageClass = part.ContentType.Parameters["class"];
                var type = typeof(MapiMessage).Assembly.GetType("Aspose.Email.Mapi." + part.ContentType.Parameters["type"]);
                using (var s = new MemoryStream())
                {
                    part.Content.DecodeTo(s);
                    s.Position = 0;
                    msg.item = (MapiMessageItemBase)new XmlSerializer(type).Deserialize(s);
                }
                m.Body = ((Multipart)m.Body)[0];
            }
            return msg;
        }

        public MapiMessageItemBase ToMapiMessageItem() => item;

        public void Save(string path, SaveOptions options)
        {
            var m = new MimeMessage();
            m.Headers.Clear();
            foreach (var h in mime.Headers) m.Headers.Add(h.Clone());
            m.Subject = Subject ?? "";
            // A sender that is not a mail address (a Notes name) leaves the From header as it was.
            try { var from = new MailboxAddress(SenderName, SenderEmailAddress); m.From.Clear(); m.From.Add(from); }
            catch (Exception) { }
            if (m.From.Count == 0) m.Headers.Remove(HeaderId.From);
            if (m.To.Count == 0) m.Headers.Remove(HeaderId.To);
            var date = ClientSubmitTime != default ? ClientSubmitTime : DeliveryTime;
            if (date != default) m.Date = date;
            var body = mime.Body ?? new TextPart("plain") { Text = "" };
            if (Attachments.Count > 0)
            {
                var mixed = new Multipart("mixed") { body };
                foreach (var a in Attachments)
                    mixed.Add(new MimePart(MimeTypes.GetMimeType(a.LongFileName))
                    {
                        Content = new MimeContent(new MemoryStream(a.BinaryData)),
                        ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                        ContentTransferEncoding = ContentEncoding.Base64,
                        FileName = a.LongFileName
                    });
                body = mixed;
            }
            m.Body = body;
            m.WriteTo(path);
        }

        internal static void SaveItem(string path, MapiMessageItemBase item, string messageClass, string subject)
        {
            var xml = new MemoryStream();
            new XmlSerializer(item.GetType()).Serialize(xml, item);
            xml.Position = 0;
            var part = new MimePart("application", ItemType)
            {
                Content = new MimeContent(xml),
                ContentTransferEncoding = ContentEncoding.Base64,
                ContentDisposition = new ContentDisposition(ContentDisposition.Inline)
            };
            part.ContentType.Parameters.Add("class", messageClass);
            part.ContentType.Parameters.Add("type", item.GetType().Name);
            var b = new BodyBuilder { TextBody = item.Body ?? "", HtmlBody = item.BodyHtml };
            var m = new MimeMessage { Subject = subject ?? "", Date = DateTimeOffset.Now };
            m.Body = new Multipart("mixed") { b.ToMessageBody(), part };
            m.WriteTo(path);
        }
    }

    public abstract class MapiMessageItemBase
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }

        public void SetBodyContent(string content, BodyContentType type)
        {
            if (type == BodyContentType.Html) BodyHtml = content; else Body = content;
        }
    }

    public class MapiNote : MapiMessageItemBase { }

    public class MapiTask : MapiMessageItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public MapiRecipientCollection Recipients { get; set; } = new MapiRecipientCollection();
        public void Save(string path, TaskSaveFormat format) => MapiMessage.SaveItem(path, this, "IPM.Task", Subject);
    }

    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; set; } = new MapiRecipientCollection();
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public MapiCalendarAttendees Attendees { get; set; }
        public void Save(string path, AppointmentSaveFormat format) => MapiMessage.SaveItem(path, this, "IPM.Appointment", Subject);
    }

    public class MapiContactName { public string GivenName { get; set; } public string Surname { get; set; } public string Initials { get; set; } public string Nickname { get; set; } }
    public class MapiContactWork { public string CompanyName { get; set; } public string Title { get; set; } public string DepartmentName { get; set; } }
    public class MapiContactPersonal { public string SpouseName { get; set; } public string[] Children { get; set; } public string PersonalHomePage { get; set; } }
    public class MapiContactEvents { public DateTime Birthday { get; set; } public DateTime WeddingAnniversary { get; set; } }

    public class MapiContactPhones
    {
        public string BusinessTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string PagerTelephoneNumber { get; set; }
        public string TtyTddPhoneNumber { get; set; }
    }

    public class MapiContactAddress
    {
        public string Address { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string StateOrProvince { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class MapiContactAddresses
    {
        public MapiContactAddress HomeAddress { get; set; } = new MapiContactAddress();
        public MapiContactAddress WorkAddress { get; set; } = new MapiContactAddress();
        public MapiContactAddress OtherAddress { get; set; } = new MapiContactAddress();
    }

    public class MapiContactElectronicAddress { public string DisplayName { get; set; } public string EmailAddress { get; set; } public string FaxNumber { get; set; } }

    public class MapiContactElectronicAddresses
    {
        public MapiContactElectronicAddress Email1 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email2 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress Email3 { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress BusinessFax { get; set; } = new MapiContactElectronicAddress();
        public MapiContactElectronicAddress HomeFax { get; set; } = new MapiContactElectronicAddress();
    }

    public class MapiContact : MapiMessageItemBase
    {
        public MapiContactName NameInfo { get; set; } = new MapiContactName();
        public MapiContactWork ProfessionalInfo { get; set; } = new MapiContactWork();
        public MapiContactPersonal PersonalInfo { get; set; } = new MapiContactPersonal();
        public MapiContactPhones Telephones { get; set; } = new MapiContactPhones();
        public MapiContactAddresses PhysicalAddresses { get; set; } = new MapiContactAddresses();
        public MapiContactElectronicAddresses ElectronicAddresses { get; set; } = new MapiContactElectronicAddresses();
        public MapiContactEvents Events { get; set; } = new MapiContactEvents();

        public void Save(string path, ContactSaveFormat format)
        {
            string name = string.Join(" ", new[] { NameInfo.GivenName, NameInfo.Surname }.Where(s => !string.IsNullOrEmpty(s)));
            foreach (var s in new[] { NameInfo.Nickname, ProfessionalInfo.CompanyName, ElectronicAddresses.Email1.EmailAddress })
                if (string.IsNullOrEmpty(name)) name = s;
            MapiMessage.SaveItem(path, this, "IPM.Contact", Subject ?? name);
        }
    }
}
