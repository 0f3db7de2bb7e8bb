// Stand-in for the EWS Managed API items: Save writes <folder>/<n>.eml for MIME content, else <n>.xml of the set properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum BodyType { HTML, Text }
    public class MessageBody
    {
        public MessageBody(BodyType bodyType, string text) { BodyType = bodyType; Text = text; }
        public BodyType BodyType { get; set; }
        public string Text { get; set; }
        public override string ToString() => Text;
    }
    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content) { CharacterSet = characterSet; Content = content; }
        public string CharacterSet { get; set; }
        public byte[] Content { get; set; }
    }
    public class EmailAddress
    {
        public EmailAddress(string smtpAddress) { Address = smtpAddress; }
        public EmailAddress(string name, string smtpAddress) { Name = name; Address = smtpAddress; }
        public string Name { get; set; }
        public string Address { get; set; }
    }
    public class Attendee : EmailAddress
    {
        public Attendee(string name, string smtpAddress) : base(name, smtpAddress) { }
    }
    public class AttendeeCollection : List<Attendee> { }
    public class StringList : List<string> { public StringList() { } public StringList(IEnumerable<string> strings) : base(strings) { } }
    public enum EmailAddressKey { EmailAddress1, EmailAddress2, EmailAddress3 }
    public enum PhoneNumberKey { BusinessPhone, BusinessPhone2, HomePhone, CarPhone, Pager, TtyTddPhone, BusinessFax, HomeFax }
    public enum PhysicalAddressKey { Home, Business, Other }
    public class EmailAddressDictionary : Dictionary<EmailAddressKey, EmailAddress> { }
    public class PhoneNumberDictionary : Dictionary<PhoneNumberKey, string> { }
    public class PhysicalAddressDictionary : Dictionary<PhysicalAddressKey, PhysicalAddressEntry> { }
    public class PhysicalAddressEntry
    {
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string CountryOrRegion { get; set; }
    }
    public enum SendInvitationsMode { SendToNone }

    public abstract class Item
    {
        internal Item(ExchangeService service, string itemClass) { Service = service; ItemClass = itemClass; }
        internal ExchangeService Service { get; }
        public string ItemClass { get; set; }
        public string Subject { get; set; }
        public MessageBody Body { get; set; }
        public MimeContent MimeContent { get; set; }

        /// <summary>
        /// Each call adds a new file and leaves the item without an Id, unlike EWS, which sets Id
        /// on save.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            FolderId p = parentFolderId.Resolve(Service);
            string dir = Store.Dir(p.Mailbox, p.Path);
            int n = Directory.GetFiles(dir).Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out int i) ? i : 0).DefaultIfEmpty(0).Max() + 1;
            if (MimeContent != null) File.WriteAllBytes(Path.Combine(dir, n + ".eml"), MimeContent.Content);
            else ToXml(GetType().Name, this).Save(Path.Combine(dir, n + ".xml"));
        }

        static XElement ToXml(string name, object v)
        {
            var e = new XElement(name);
            if (v is string || v is Enum || v.GetType().IsPrimitive) e.Value = v.ToString();
            else if (v is DateTime d) e.Value = d.ToString("o");
            else if (v is IDictionary dict) foreach (DictionaryEntry x in dict) { if (x.Value != null) e.Add(ToXml(x.Key.ToString(), x.Value)); }
            else if (v is IEnumerable list) foreach (object x in list) { if (x != null) e.Add(ToXml("Value", x)); }
            else foreach (PropertyInfo p in v.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && p.Name != "MimeContent").OrderBy(p => p.DeclaringType != typeof(Item)))
                {
                    object x = p.GetValue(v);
                    if (x != null && !(x is ICollection c && c.Count == 0)) e.Add(ToXml(p.Name, x));
                }
            return e;
        }
    }

    public class EmailMessage : Item { public EmailMessage(ExchangeService service) : base(service, "IPM.Note") { } }

    public class Contact : Item
    {
        public Contact(ExchangeService service) : base(service, "IPM.Contact") { }
        public string DisplayName { get; set; }
        public string Alias { get; set; }
        public string GivenName { get; set; }
        public string Surname { get; set; }
        public string Initials { get; set; }
        public string NickName { get; set; }
        public string CompanyName { get; set; }
        public string Department { get; set; }
        public string JobTitle { get; set; }
        public string SpouseName { get; set; }
        public StringList Children { get; set; }
        public DateTime? Birthday { get; set; }
        public DateTime? WeddingAnniversary { get; set; }
        public EmailAddressDictionary EmailAddresses { get; } = new EmailAddressDictionary();
        public PhoneNumberDictionary PhoneNumbers { get; } = new PhoneNumberDictionary();
        public PhysicalAddressDictionary PhysicalAddresses { get; } = new PhysicalAddressDictionary();
    }

    public class Appointment : Item
    {
        public Appointment(ExchangeService service) : base(service, "IPM.Appointment") { }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string Location { get; set; }
        public AttendeeCollection RequiredAttendees { get; } = new AttendeeCollection();
        public AttendeeCollection OptionalAttendees { get; } = new AttendeeCollection();
        public void Save(FolderId destinationFolderId, SendInvitationsMode sendInvitationsMode) => Save(destinationFolderId);
    }

    public class Task : Item
    {
        public Task(ExchangeService service) : base(service, "IPM.Task") { }
        public DateTime? StartDate { get; set; }
        public DateTime? DueDate { get; set; }
    }
}
