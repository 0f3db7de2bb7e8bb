// Stand-in for Aspose.Email's message classes: MailMessage and the header-only Mime writer, on MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MK = MimeKit;

namespace Aspose.Email
{
    public class MailMessage
    {
        internal MK.MimeMessage Mime = new MK.MimeMessage();
        public string Body { get; set; }
        public string HtmlBody { get; set; }
        public bool IsBodyHtml { get; set; }
        public List<AlternateView> AlternateViews { get; } = new List<AlternateView>();
        public DateTime Date => Mime.Headers.Contains(MK.HeaderId.Date) ? Mime.Date.LocalDateTime : DateTime.MinValue;

        public static MailMessage Load(string path)
        {
            var m = MK.MimeMessage.Load(path);
            return new MailMessage { Mime = m, Body = m.TextBody, HtmlBody = m.HtmlBody };
        }
    }

    public class AlternateView
    {
        public string Content { get; set; }
        public string MediaType { get; set; }
        public List<LinkedResource> LinkedResources { get; } = new List<LinkedResource>();

        public static AlternateView CreateAlternateViewFromString(string content, System.Text.Encoding encoding, string mediaType)
        {
            return new AlternateView { Content = content, MediaType = mediaType ?? "text/plain" };
        }
    }

    public class LinkedResource
    {
        public byte[] Data { get; }
        public Mime.ContentType ContentType { get; }
        public string ContentId { get; set; }

        public LinkedResource(Stream stream, Mime.ContentType contentType)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            Data = ms.ToArray();
            ContentType = contentType;
        }
    }

    public class SaveOptions
    {
        public static SaveOptions DefaultEml { get; } = new SaveOptions();
    }
}

namespace Aspose.Email.Mime
{
    public class ContentType
    {
        public string MediaType { get; set; }
        public ContentType(string mediaType) { MediaType = mediaType; }
    }

    public class MailboxAddress
    {
        internal readonly MK.MailboxAddress Inner;
        public string Name => Inner.Name;
        public string Address => Inner.Address;
        // MimeKit rejects an address it cannot parse, as the callers expect.
        public MailboxAddress(string name, string address) { Inner = new MK.MailboxAddress(name, address); }
    }

    public class AddressList : List<MailboxAddress> { }

    public class HeaderFieldCollection : List<KeyValuePair<string, string>>
    {
        public void Add(string name, string value) => Add(new KeyValuePair<string, string>(name.TrimEnd(':', ' '), value));
    }

    public class MimeEntity
    {
        public AddressList From { get; set; } = new AddressList();
        public AddressList To { get; set; } = new AddressList();
        public AddressList Cc { get; set; } = new AddressList();
        public AddressList Bcc { get; set; } = new AddressList();
        public DateTime? Date { get; set; }
        public string Subject { get; set; }
        public HeaderFieldCollection Header { get; } = new HeaderFieldCollection();
    }

    public class Mime
    {
        public MimeEntity MainEntity { get; } = new MimeEntity();

        public void ToFile(string path)
        {
            var e = MainEntity;
            var m = new MK.MimeMessage();
            foreach (var h in e.Header) m.Headers.Add(h.Key, h.Value);
            m.From.AddRange(e.From.Select(a => a.Inner));
            m.To.AddRange(e.To.Select(a => a.Inner));
            m.Cc.AddRange(e.Cc.Select(a => a.Inner));
            m.Bcc.AddRange(e.Bcc.Select(a => a.Inner));
            if (e.Date.HasValue) m.Date = e.Date.Value;
            m.Subject = e.Subject ?? "";
            m.WriteTo(path);
        }
    }
}

namespace Aspose.Email.Calendar
{
    // Only a using refers to this namespace.
    internal static class Placeholder { }
}
