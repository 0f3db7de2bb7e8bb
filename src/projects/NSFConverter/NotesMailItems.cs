/*
 * Converts Notes documents, reached through view entries, into Aspose MAPI objects: mail notes,
 * contacts, tasks and appointments. CreateMapiMessage reads the address, subject and date items
 * and normalises addresses through GetNSFEMails, which can map hierarchical names via nscnList. It
 * writes a header-only EML into tempPath with createeml, extracts $FILE attachments beside it,
 * reloads the EML as a MailMessage and then picks a branch from FolderName. Bodies come from
 * GetMessageBody, which walks the Body MIME tree and falls back to a DXL export of a scratch copy;
 * calendar entries also pull ICS text from DXL. The contact, task and appointment builders each
 * save a .msg under a GetFormNumber name in tempPath and reload it. The second CreateMapiMessage
 * overload only fills a header object and returns a bodiless note.
 */
using Aspose.Email.Mapi;
using Aspose.Email;
using Domino;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Aspose.Email.Mime;
using Aspose.Email.Calendar;
using MailAddress = System.Net.Mail.MailAddress;
using System.IO;

namespace TorbeTo.projects.NSFConverter
{
    /// <summary>
    /// Holds caller-set state read by the conversion methods; no constructor sets it, so each
    /// property starts null or false and must be configured before conversion, FolderName above
    /// all.
    /// </summary>
    class NotesMailItems
    {
        /// <summary>
        /// Working folder for the .eml and .msg files and extracted attachments. Each Create method
        /// replaces a null or empty value with the system temp path, and the new value stays for
        /// later calls.
        /// </summary>
        public string tempPath
        {
            get; set;
        }

        /// <summary>
        /// Database in which the DXL readers create their scratch copy of a document; when it is
        /// null both DXL readers return an empty string without exporting.
        /// </summary>
        public NotesDatabase notesDatabase { get; set; }

        /// <summary>
        /// Exporter used to turn the scratch copy into DXL text; it must also be non-null for
        /// either DXL reader to do anything.
        /// </summary>
        public NotesDXLExporter exporter
        {
            get; set;
        }

        /// <summary>
        /// Receives the last non-empty ICS text passed to CreateMapiAppointment; within this class
        /// it is only assigned.
        /// </summary>
        public string ics_calendar_mimecontent
        {
            get; set;
        }

        public bool extactBodyByDXL
        {
            get; set;
        }

        /// <summary>
        /// When true, message bodies are attached as an HTML alternate view whose embedded base64
        /// images become linked resources (ContentToAlternateView). When false, the HTML string is
        /// assigned directly to HtmlBody or Body.
        /// </summary>
        public bool importtoGmail
        {
            get; set;
        }

        /// <summary>
        /// When true, names containing "cn=" are passed through GetCNSMTPAddress before parsing,
        /// both in GetNSFEMails and in the appointment attendee loops.
        /// </summary>
        public bool translate_cn_smtp
        {
            get; set;
        }

        /// <summary>
        /// Lookup table for GetCNSMTPAddress. When it is null that method does no lookup and only
        /// cuts the common name out of the hierarchical name.
        /// </summary>
        public List<NSSMTPCN> nscnList { get; set; }

        /// <summary>
        /// Selects the conversion branch by substring: "Contact" is matched case-sensitively, while
        /// "tasks", "alarms", "calendar" and "meetings by category" are matched on the lower-cased
        /// name. Both CreateMapiMessage overloads dereference it without a null check.
        /// </summary>
        public string FolderName
        {
            get; set;
        }

        /// <summary>
        /// Splits append on backslashes and combines each non-empty segment onto sourcePath, so
        /// doubled or leading separators add nothing. For example, PathCombine(@"C:\t",
        /// @"x\\y.msg") gives C:\t\x\y.msg. A null or empty append returns sourcePath unchanged.
        /// Segments such as ".." are combined as they are, which is why attachment paths built from
        /// document data are checked with IsWithinFolder.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (String.IsNullOrEmpty(append) == false)
            {
                // Only backslash is a separator here, so a forward slash inside a segment is left
                // for Path.Combine to keep as part of the name.
                string[] appendParts = append.Split(new char[] { '\\' });
                foreach (string tmp in appendParts)
                {
                    if (String.IsNullOrEmpty(tmp) == false)
                    {
                        sourcePath = System.IO.Path.Combine(sourcePath, tmp);
                    }
                }
            }
            return sourcePath;
        }

        /// <summary>
        /// Resolves both paths to full form and tests, ignoring case, whether path starts with the
        /// base folder plus a trailing separator. The separator is added so that a sibling such as
        /// C:\temp2\f is not accepted under C:\temp. A path equal to the base folder itself also
        /// fails, because it lacks the trailing separator.
        /// </summary>
        private bool IsWithinFolder(string baseFolder, string path)
        {
            string basePath = Path.GetFullPath(baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds a header-only MIME message (From, To, Bcc, Cc, Date, Subject, Received) and
        /// writes it to emlpath; CreateMapiMessage later loads this file as its base MailMessage.
        /// Each address list has its own catch, so an address the MailboxAddress constructor
        /// rejects ends only the rest of that list. Every failure, including in ToFile, is
        /// swallowed and emlpath is still returned, so callers test File.Exists instead of the
        /// return value.
        /// </summary>
        private string createeml(string emlpath, List<NSFEmailAddress> emlfrom, List<NSFEmailAddress> emlto, List<NSFEmailAddress> emlbcc, List<NSFEmailAddress> emailcc, string emldate, string subject, object Received)
        {
            try
            {
                Mime mm = new Mime();
                MimeEntity me = mm.MainEntity;
                // Each address list is created empty before its input is checked, so the header
                // object exists even when the input list is null.
                me.From = new AddressList();
                if (emlfrom != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress tmp in emlfrom)
                        {
                            if (tmp != null) me.From.Add(new MailboxAddress(tmp.Name, tmp.Address));
                        }
                    }
                    catch { }
                }
                me.To = new AddressList();
                if (emlto != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress tmp in emlto)
                        {
                            if (tmp != null) me.To.Add(new MailboxAddress(tmp.Name, tmp.Address));
                        }
                    }
                    catch { }
                }
                me.Bcc = new AddressList();
                if (emlbcc != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress tmp in emlbcc)
                        {
                            if (tmp != null) me.Bcc.Add(new MailboxAddress(tmp.Name, tmp.Address));
                        }
                    }
                    catch { }
                }
                me.Cc = new AddressList();
                if (emailcc != null)
                {
                    try
                    {
                        foreach (NSFEmailAddress tmp in emailcc)
                        {
                            if (tmp != null) me.Cc.Add(new MailboxAddress(tmp.Name, tmp.Address));
                        }
                    }
                    catch { }
                }

                // Parsed with DateTime.Parse under the current culture; a text it cannot parse
                // leaves the Date header unset and does not stop the file from being written.
                if (emldate != null && emldate != "")
                {
                    try
                    {
                        me.Date = DateTime.Parse(emldate);
                    }
                    catch { }
                }

                if (subject != null) me.Subject = subject;

                // Each element from ConvertToDisplayStringArray becomes its own Received header. A
                // value that is not an object[], or one with a null element, throws inside that
                // helper and is caught here, so no Received headers are written and the rest of
                // the message is kept.
                try
                {
                    if (Received != null)
                    {
                        foreach (string tmp in ConvertToDisplayStringArray(Received))
                        {
                            me.Header.Add("Received:", tmp);
                        }
                    }
                }
                catch
                {

                }

                // The write comes last, so every header set above is in the file; when it throws,
                // the caller's File.Exists test decides whether any body work follows.
                mm.ToFile(emlpath);
            }
            catch { }
            return emlpath;
        }

        /// <summary>
        /// Folds a fresh GUID into 32 bits by XOR-ing its four 4-byte words. The result is returned
        /// as upper-case hex without leading zeros, so it is one to eight characters long; for
        /// example 0x00A1B2C3 gives "A1B2C3". It is used for temp file names and for inline image
        /// content IDs.
        /// </summary>
        public string GetFormNumber()
        {
            Guid gid = Guid.NewGuid();
            byte[] gidArray = gid.ToByteArray();
            UInt32 n = BitConverter.ToUInt32(gidArray, 0) ^
                       BitConverter.ToUInt32(gidArray, 4) ^
                       BitConverter.ToUInt32(gidArray, 8) ^
                       BitConverter.ToUInt32(gidArray, 12);
            return n.ToString("X");
        }

        /// <summary>
        /// Copies each character that char.IsWhiteSpace rejects into a buffer as long as the input
        /// and returns the filled prefix, so tabs and line breaks are removed along with spaces;
        /// for example, "a b\tc" gives "abc". Null or empty input returns "".
        /// </summary>
        public string RemoveWhitespace(string input)
        {
            if (String.IsNullOrEmpty(input) == false)
            {
                int j = 0, inputlen = input.Length;
                char[] newarr = new char[inputlen];

                for (int i = 0; i < inputlen; ++i)
                {
                    char tmp = input[i];

                    if (!char.IsWhiteSpace(tmp))
                    {
                        newarr[j] = tmp;
                        ++j;
                    }
                }
                return new string(newarr, 0, j);
            }
            else
            {
                return "";
            }
        }

        private string GetCNSMTPAddress(string cn_address)
        {
            string ads = cn_address;
            try
            {
                if (nscnList != null)
                {
                    foreach (NSSMTPCN nscn in nscnList)
                    {
                        if (nscn.cn_address != null)
                        {
                            string ads1 = nscn.cn_address.ToString();
                            if (String.IsNullOrEmpty(ads1) == false)
                            {
                                ads1 = ads1.ToLower();
                                ads1 = RemoveWhitespace(ads1);
                            }
                            string ads2 = cn_address.ToString();
                            if (String.IsNullOrEmpty(ads2) == false)
                            {
                                ads2 = ads2.ToLower();
                                ads2 = RemoveWhitespace(ads2);
                            }
                            // Matching uses the normalised forms, but the returned name is cut
                            // from the original input, so its case and inner spaces are kept.
                            if (ads1.Equals(ads2))
                            {
                                string commonName = cn_address.Split('/')[0];
                                commonName = commonName.Replace("CN=", ""); commonName = commonName.Replace("cn=", "");
                                if (String.IsNullOrEmpty(nscn.smtp_address) == false)
                                {
                                    ads = commonName + " <" + nscn.smtp_address + ">";
                                    break;
                                }
                                ads = commonName;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // With no lookup table, the same cut-out of the common name is returned,
                    // trimmed; "CN=Ann Lee/O=Org" gives "Ann Lee".
                    ads = cn_address.Split('/')[0].Replace("CN=", "").Replace("cn=", "").Trim();
                }
            }
            catch { }
            return ads;
        }

        /// <summary>
        /// Turns a Notes item value, expected to be an object[], into NSFEmailAddress entries. Null
        /// input returns null, and a value that cannot be cast gives an empty list through the
        /// outer catch. For each non-empty element, DisplayString keeps the raw text. Names
        /// containing "cn=" are optionally mapped, stripped of CN= and cut at the first "OU=",
        /// "/O=" or "/C=", then parsed with MailAddress. Example: "CN=Ann Lee/O=Org" is cut to "Ann
        /// Lee", which has no '@', so the catch sets Name, Address and DisplayString all to "Ann
        /// Lee".
        /// </summary>
        private List<NSFEmailAddress> GetNSFEMails(object o)
        {
            List<NSFEmailAddress> NSFEmailAddress_result = new List<NSFEmailAddress>();
            string emlist = "";
            if (o == null) return null;

            try
            {
                // A non-array value throws InvalidCastException here, and the outer catch returns
                // the still-empty result list.
                object[] objList = (object[])o;
                if (objList.Count() > 0)
                {
                    foreach (object tmp in objList)
                    {

                        if (tmp != null)
                        {
                            emlist = tmp.ToString();

                            if (!String.IsNullOrEmpty(emlist))
                            {
                                NSFEmailAddress nsfEmail = new NSFEmailAddress();
                                nsfEmail.DisplayString = emlist;
                                try
                                {
                                    if (!String.IsNullOrEmpty(emlist) && emlist.ToLower().Contains("cn="))
                                    {
                                        if (translate_cn_smtp)
                                        {
                                            emlist = GetCNSMTPAddress(emlist);
                                        }
                                        emlist = emlist.Replace("CN=", "");
                                        emlist = emlist.Replace("cn=", "");
                                        // RemoveEmptyEntries makes a leading separator harmless,
                                        // but a text that splits into nothing throws on [0]. That
                                        // exception lands in the catch below, which keeps the
                                        // already-stripped text.
                                        emlist = emlist.Split(new string[] { "OU=", "OU=", "/O=", "/C=" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                                    }

                                    MailAddress mailAddress = new MailAddress(emlist);
                                    nsfEmail.Address = mailAddress.Address;
                                    nsfEmail.Name = mailAddress.DisplayName;
                                    if (String.IsNullOrEmpty(mailAddress.DisplayName))
                                    {
                                        nsfEmail.Name = mailAddress.Address;
                                    }
                                }
                                catch
                                {
                                    if (!String.IsNullOrEmpty(emlist))
                                    {
                                        emlist = emlist.Replace("CN=", "");
                                        emlist = emlist.Replace("OU=", "");
                                        emlist = emlist.Replace("/O=", "/");
                                        emlist = emlist.Replace("/C=", "/");
                                    }

                                    if (String.IsNullOrEmpty(nsfEmail.Address) && String.IsNullOrEmpty(nsfEmail.Name))
                                    {
                                        nsfEmail.Name = emlist;
                                        nsfEmail.Address = emlist;
                                        nsfEmail.DisplayString = emlist;
                                    }
                                }

                                // Rewrites a raw hierarchical DisplayString for display; for
                                // example "CN=Ann/OU=Sales/O=Org" becomes "Ann/Sales/Org". A name
                                // without "/OU=" keeps its prefixes in DisplayString.
                                if (nsfEmail.DisplayString.Contains("CN=") && nsfEmail.DisplayString.Contains("/OU="))
                                {
                                    nsfEmail.DisplayString = nsfEmail.DisplayString.Replace("CN=", "");
                                    nsfEmail.DisplayString = nsfEmail.DisplayString.Replace("OU=", "");
                                    nsfEmail.DisplayString = nsfEmail.DisplayString.Replace("/O=", "/");
                                    nsfEmail.DisplayString = nsfEmail.DisplayString.Replace("/C=", "/");
                                }

                                NSFEmailAddress_result.Add(nsfEmail);
                            }

                        }
                    }
                }
            }
            catch
            {

            }
            return NSFEmailAddress_result;
        }

        /// <summary>
        /// Returns the literal text "null" for a null value, the one element's text for a
        /// single-element array, or all elements joined with ';'. It then removes "CN=", "OU=" and
        /// "O=" everywhere, so "CN=Ann/O=Org" becomes "Ann/Org". A non-array value, or a non-string
        /// element in a multi-element array (the foreach casts each element to string), ends in the
        /// catch, which returns the partial text built so far. Because "null" is not empty, callers
        /// that test IsNullOrEmpty treat it as a real value.
        /// </summary>
        private static string ConvertToDisplayString(object o)
        {
            string emlist = "";

            if (o == null) return "null";

            try
            {
                object[] emails = (object[])o;
                if (emails.Count() > 0)
                {
                    // A single element is converted with ToString, so non-string values such as
                    // dates work only on this path; the join path below casts each element to
                    // string.
                    if (emails.Count() == 1)
                    {
                        if (emails[0] != null)
                        {
                            emlist = emails[0].ToString();
                        }
                    }
                    else
                    {
                        foreach (string email in emails)
                        {
                            emlist += email + ";";
                        }
                        if (emlist.Length > 0)
                        {
                            // Drops the trailing ';' added after the last element, so ["a","b"]
                            // gives "a;b".
                            emlist = emlist.Substring(0, emlist.Length - 1);
                        }
                    }
                }

                if (!String.IsNullOrEmpty(emlist))
                {
                    emlist = emlist.Replace("CN=", "");
                    emlist = emlist.Replace("OU=", "");
                    emlist = emlist.Replace("O=", "");
                }
            }
            catch
            {

            }
            return emlist;
        }

        /// <summary>
        /// Returns one ToString per element, or null for null input. A non-array value throws
        /// InvalidCastException and a null element throws NullReferenceException, both passed to
        /// the caller; createeml catches them.
        /// </summary>
        private List<string> ConvertToDisplayStringArray(object o)
        {
            List<string> emlist = new List<string>();
            if (o == null) return null;
            object[] emails = (object[])o;
            foreach (object email in emails)
            {
                emlist.Add(email.ToString());
            }

            return emlist;
        }

        private string Base64Decode(string base64EncodedData)
        {
            // Invalid base64 gives an empty string, so one bad part does not stop the body walk.
            try
            {
                // The decoded bytes are read as UTF-8 whatever charset the MIME part declares.
                byte[] base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
                return Encoding.UTF8.GetString(base64EncodedBytes);
            }
            catch (FormatException)
            {
                return "";
            }
        }

        /// <summary>
        /// Builds the HTML and text bodies from the MIME entity of the document's Body item,
        /// falling back to "wBody" when Body has none. A multipart entity is walked depth-first:
        /// each html or plain part is appended, and base64 parts are decoded first. After that,
        /// TextBody is replaced by the Body item's Values text, HTMLBody is cleaned with
        /// RemoveHexCode, and an HTML body that is still empty falls back to extactDXLBody. The
        /// result is an empty NSFMessageBody when the entry, the document or the Body item is
        /// missing.
        /// </summary>
        public NSFMessageBody GetMessageBody(NotesViewEntry viewEntry)
        {
            NSFMessageBody nsfMessageBody = new NSFMessageBody();
            if (viewEntry != null)
            {
                NotesDocument doc = viewEntry.Document;
                if (doc != null)
                {
                    // Everything below, including the wBody and DXL fallbacks, runs only when a
                    // Body item exists.
                    NotesItem bodyitem = doc.GetFirstItem("Body");
                    NotesMIMEEntity mimeentity = null;
                    if (bodyitem != null)
                    {
                        mimeentity = bodyitem.GetMIMEEntity() as NotesMIMEEntity;
                        if (mimeentity == null)
                        {
                            mimeentity = doc.GetMIMEEntity("wBody") as NotesMIMEEntity;
                        }

                        if (mimeentity != null)
                        {
                            // Only the top-level type is compared here; subtypes such as html or
                            // plain decide, per part, which body receives the content.
                            if (mimeentity.ContentType.ToLower() == "multipart")
                            {
                                NotesMIMEEntity child = mimeentity.GetFirstChildEntity();
                                while (child != null)
                                {
                                    // Encoding is compared by its enum name. Base64 parts keep
                                    // only the "html" and "plain" subtypes, so other base64 parts
                                    // such as images add nothing to either body.
                                    if (child.Encoding.ToString() == "ENC_BASE64")
                                    {
                                        if (child.ContentSubType.ToLower() == "html")
                                        {
                                            if (child.ContentAsText != null)
                                            {
                                                nsfMessageBody.HTMLBody = nsfMessageBody.HTMLBody + Base64Decode(child.ContentAsText) + "";
                                            }
                                        }
                                        else
                                        {
                                            if (child.ContentSubType.ToLower() == "plain")
                                            {
                                                if (child.ContentAsText != null)
                                                {
                                                    nsfMessageBody.TextBody = nsfMessageBody.TextBody + Base64Decode(child.ContentAsText) + "";
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (child.ContentSubType != null)
                                        {
                                            if (child.ContentSubType.ToLower() == "html")
                                            {
                                                if (child.ContentAsText != null)
                                                {
                                                    nsfMessageBody.HTMLBody = nsfMessageBody.HTMLBody + child.ContentAsText + "";
                                                }
                                            }
                                            else
                                            {
                                                // A child with subtype "alternative" that has text
                                                // content appends that same text to both bodies.
                                                if (child.ContentSubType.ToLower() == "alternative")
                                                {
                                                    if (child.ContentAsText != null)
                                                    {
                                                        nsfMessageBody.TextBody = nsfMessageBody.TextBody + child.ContentAsText + "";
                                                        nsfMessageBody.HTMLBody = nsfMessageBody.HTMLBody + child.ContentAsText + "";
                                                    }
                                                }
                                                else
                                                {
                                                    if (child.ContentSubType.ToLower() == "plain")
                                                    {
                                                        if (child.ContentAsText != null)
                                                        {
                                                            nsfMessageBody.TextBody = nsfMessageBody.TextBody + child.ContentAsText + "";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Picks the next node depth-first: the first child, else the
                                    // next sibling, else the parent's next sibling. Example for
                                    // root→[A→[A1], B]: it visits A, then A1; A1 has no sibling,
                                    // so it moves to A's sibling B; B has no child or sibling, and
                                    // the root has no sibling, so the walk ends.
                                    NotesMIMEEntity nextentity = child.GetFirstChildEntity();
                                    if (nextentity == null)
                                    {
                                        nextentity = child.GetNextSibling();
                                        if (nextentity == null)
                                        {
                                            nextentity = child.GetParentEntity();
                                            if (nextentity != null)
                                            {
                                                nextentity = nextentity.GetNextSibling();
                                            }
                                        }
                                    }
                                    child = nextentity;
                                }
                            }
                            else
                            {
                                // A single, non-multipart entity gets the same html and plain
                                // rules. Each branch has its own catch, so a null subtype quietly
                                // ends the attempt instead of failing the method.
                                if (mimeentity.Encoding.ToString() == "ENC_BASE64")
                                {
                                    try
                                    {
                                        if (mimeentity.ContentSubType.ToLower() == "html")
                                        {
                                            if (mimeentity.ContentAsText != null)
                                            {
                                                nsfMessageBody.HTMLBody = nsfMessageBody.HTMLBody + Base64Decode(mimeentity.ContentAsText) + "";
                                            }
                                        }
                                        else
                                        {
                                            if (mimeentity.ContentSubType.ToLower() == "plain")
                                            {
                                                if (mimeentity.ContentAsText != null)
                                                {
                                                    nsfMessageBody.TextBody = nsfMessageBody.TextBody + Base64Decode(mimeentity.ContentAsText) + "";
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        if (mimeentity.ContentSubType != null)
                                        {
                                            if (mimeentity.ContentSubType.ToLower() == "html")
                                            {
                                                if (mimeentity.ContentAsText != null)
                                                {
                                                    nsfMessageBody.HTMLBody = nsfMessageBody.HTMLBody + mimeentity.ContentAsText + "";
                                                }
                                            }
                                            else
                                            {
                                                if (mimeentity.ContentSubType.ToLower() == "plain")
                                                {
                                                    if (mimeentity.ContentAsText != null)
                                                    {
                                                        nsfMessageBody.TextBody = nsfMessageBody.TextBody + mimeentity.ContentAsText + "";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {

                                    }
                                }

                            }
                        }
                        // This runs whether or not a MIME entity was found. When Values is
                        // non-null, its text overwrites any TextBody collected from MIME parts
                        // above.
                        try
                        {
                            if (bodyitem.Values != null)
                            {
                                nsfMessageBody.TextBody = bodyitem.Values.ToString();
                            }
                            // Escapes are removed before the emptiness test, so HTML made only of
                            // soft line breaks or removed codes counts as empty and sends the
                            // method to the DXL fallback.
                            nsfMessageBody.HTMLBody = RemoveHexCode(nsfMessageBody.HTMLBody);
                            if (string.IsNullOrEmpty(nsfMessageBody.HTMLBody))
                            {
                                // The DXL fallback needs exporter and notesDatabase to be set;
                                // without them it returns "" and HTMLBody stays empty.
                                nsfMessageBody.HTMLBody = extactDXLBody(doc);
                            }
                            if (string.IsNullOrEmpty(nsfMessageBody.HTMLBody))
                            {
                                if (bodyitem.Values != null)
                                {
                                    nsfMessageBody.TextBody = bodyitem.Values.ToString();
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            return nsfMessageBody;
        }

        /// <summary>
        /// Returns the ICS text that extactDXLICSContent finds for the entry's document. A null
        /// entry or document gives "", and any exception also gives "".
        /// </summary>
        public string GetICSContent(NotesViewEntry viewEntry)
        {
            string ret = "";
            try
            {
                if (viewEntry != null)
                {
                    NotesDocument doc = viewEntry.Document;
                    if (doc != null)
                    {
                        ret = extactDXLICSContent(doc);
                    }
                }
            }
            catch
            {

            }
            return ret;
        }

        //$ICAL_ORIG_STREAM_STALE
        public string extactDXLICSContent(NotesDocument doc)
        {
            // Copies every item of doc into a new document created in notesDatabase, exports that
            // copy as DXL and removes the copy. It returns the concatenated values of all DXL
            // entries keyed "$ICAL_ORIG_STREAM_STALE". Without exporter or notesDatabase, and on
            // any error, it returns "".
            string ret = "";
            try
            {
                if (exporter != null && notesDatabase != null)
                {
                    NotesDocument newnd = this.notesDatabase.CreateDocument();
                    doc.CopyAllItems(newnd, false);
                    string dxlcontent = exporter.Export(newnd);
                    // The default DXL namespace declaration is removed from the text before it is
                    // split on '\n' and handed line by line to DXLReader.
                    dxlcontent = dxlcontent.Replace("xmlns='http://www.lotus.com/dxl'", "");
                    string[] array = dxlcontent.Split('\n');
                    DXLReader dxlreader = new DXLReader();
                    dxlfiledataobject dxlfile = dxlreader.dxlfilereader(array);
                    try
                    {
                        // The scratch copy is removed right after parsing. A failure here is
                        // ignored, so the parsed data is still searched.
                        newnd.Remove(true);
                    }
                    catch
                    {

                    }
                    if (dxlfile != null)
                    {
                        if (dxlfile.dxldata != null)
                        {
                            foreach (NodeDataValue tmp in dxlfile.dxldata)
                            {
                                if (tmp.Key == "$ICAL_ORIG_STREAM_STALE")
                                {
                                    ret = ret + tmp.Value;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            return ret;
        }

        /// <summary>
        /// Makes the same scratch-copy DXL export as extactDXLICSContent but gathers the values
        /// keyed "Body". HTML containing inline data:image attributes has each png data URI
        /// rewritten. A plain-text MIME dump has its header-like lines dropped and carriage returns
        /// turned into &lt;br&gt;. Without exporter or notesDatabase it returns "".
        /// </summary>
        public string extactDXLBody(NotesDocument doc)
        {
            string result = "";
            bool tagfound = false;
            try
            {
                if (exporter != null && notesDatabase != null)
                {
                    NotesDocument newnd = this.notesDatabase.CreateDocument();
                    doc.CopyAllItems(newnd, false);
                    string dxlcontent = exporter.Export(newnd);
                    dxlcontent = dxlcontent.Replace("xmlns='http://www.lotus.com/dxl'", "");
                    string[] array = dxlcontent.Split('\n');
                    DXLReader dxlreader = new DXLReader();
                    dxlfiledataobject dxlfile = dxlreader.dxlfilereader(array);
                    try
                    {
                        newnd.Remove(true);
                    }
                    catch
                    {

                    }
                    if (dxlfile != null)
                    {
                        if (dxlfile.dxldata != null)
                        {
                            foreach (NodeDataValue tmp in dxlfile.dxldata)
                            {
                                if (tmp.Key == "Body")
                                {
                                    // Values from every Body key are appended, and the rewrites
                                    // below run on the whole accumulated text each time a Body key
                                    // is met.
                                    result = result + tmp.Value;
                                    if (result != null)
                                    {
                                        try
                                        {
                                            if (result.Contains("src=\"data:image"))
                                            {
                                                // The empty-payload form
                                                // src="data:image/png;base64,"> first becomes src=".
                                                // The loop then finds the text between
                                                // "data:image/png;base64," and the next "\">" and
                                                // replaces that span with the payload followed by "
                                                // </img>". Example:
                                                // src="data:image/png;base64,QUJD"> becomes
                                                // src="QUJD </img>. Because tagfound is declared
                                                // outside the key loop, once one pass ends the loop
                                                // is skipped for later Body keys.
                                                result = result.Replace("src=\"data:image/png;base64,\">", "src=\"");

                                                while (!tagfound)
                                                {
                                                    String data = GetBetweenTwoString(result, "data:image/png;base64,", "\">");
                                                    if (!string.IsNullOrEmpty(data))
                                                    {
                                                        result = result.Replace("data:image/png;base64," + data + "\">", data + " </img>");
                                                    }
                                                    else
                                                    {
                                                        tagfound = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Applies when the text has a text/plain
                                                // content-type header, with or without a space after
                                                // the colon. Lines are split on '\n'; empty lines
                                                // and lines mentioning text/plain,
                                                // content-transfer-encoding, charset= or
                                                // "content-disposition: inline" (case-insensitive)
                                                // are dropped, and the rest are joined without
                                                // separators. Example: "Hi\r\nthere\r\n" gives
                                                // "Hi\rthere\r", which then becomes
                                                // "Hi<br>there<br>".
                                                if (result.ToLower().Contains("content-type: text/plain") || result.ToLower().Contains("content-type:text/plain"))
                                                {
                                                    string newstr = "";
                                                    string[] lines = result.Split('\n');
                                                    foreach (string tmpline in lines)
                                                    {
                                                        if (!String.IsNullOrEmpty(tmpline) && tmpline.ToLower().Contains("text/plain") == false && tmpline.ToLower().Contains("content-transfer-encoding") == false && tmpline.ToLower().Contains("charset=") == false && tmpline.ToLower().Contains("content-disposition: inline") == false)
                                                        {
                                                            newstr = newstr + tmpline;

                                                        }
                                                    }
                                                    newstr = newstr.Replace("\r", "<br>");
                                                    result = newstr;
                                                }
                                            }

                                        }
                                        catch
                                        {

                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            return result;
        }

        /// <summary>
        /// Returns the text between the first startString and the first endString after it, or ""
        /// when either string is absent from content. Example: ("a[x]b[y]", "[", "]") gives "x". If
        /// endString occurs only before startString, IndexOf returns -1 and Substring throws to the
        /// caller.
        /// </summary>
        private string GetBetweenTwoString(string content, string startString, string endString)
        {
            int startIndex = 0, endIndex = 0;
            if (content.Contains(startString) && content.Contains(endString))
            {
                startIndex = content.IndexOf(startString, 0) + startString.Length;
                endIndex = content.IndexOf(endString, startIndex);
                return content.Substring(startIndex, endIndex - startIndex);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Removes quoted-printable style "=XX" codes by fixed string replacement, not with a
        /// general decoder. Listed printable ASCII codes become their characters, codes 9E to FF
        /// become numeric HTML entities of the same byte value, =C2 is dropped, and control codes
        /// =00 to =0F and =1A to =1F are removed. Codes not in the table, such as =31, stay in the
        /// text. Null input returns null.
        /// </summary>
        private string RemoveHexCode(string messageText)
        {
            if (messageText == null) return messageText;
            // "=3D" is replaced first, so an encoded "=3D41" becomes "=41", and no later rule
            // matches that.
            messageText = messageText.Replace("=3D", "=");
            messageText = messageText.Replace("=20", " ");
            messageText = messageText.Replace("=21", "!");
            messageText = messageText.Replace("=22", "\"");
            messageText = messageText.Replace("=23", "#");
            messageText = messageText.Replace("=24", "$");
            messageText = messageText.Replace("=25", "%");
            messageText = messageText.Replace("=26", "&");
            messageText = messageText.Replace("=27", "'");
            messageText = messageText.Replace("=28", "(");
            messageText = messageText.Replace("=29", ")");
            messageText = messageText.Replace("=2A", "*");
            messageText = messageText.Replace("=2B", "+");
            messageText = messageText.Replace("=2C", ",");
            messageText = messageText.Replace("=2D", "-");
            messageText = messageText.Replace("=2E", ".");
            messageText = messageText.Replace("=2F", "/");
            messageText = messageText.Replace("=30", "0");
            messageText = messageText.Replace("=3A", ":");
            messageText = messageText.Replace("=3B", ";");
            messageText = messageText.Replace("=3C", "<");
            messageText = messageText.Replace("=3E", ">");
            messageText = messageText.Replace("=3F", "?");
            // Each of these maps a byte to the HTML entity of the same number; for example "=E9"
            // becomes "&#233;".
            messageText = messageText.Replace("=9E", "&#158;");
            messageText = messageText.Replace("=9F", "&#159;");
            messageText = messageText.Replace("=A0", "&#160;");
            messageText = messageText.Replace("=A1", "&#161;");
            messageText = messageText.Replace("=A2", "&#162;");
            messageText = messageText.Replace("=A3", "&#163;");
            messageText = messageText.Replace("=A4", "&#164;");
            messageText = messageText.Replace("=A5", "&#165;");
            messageText = messageText.Replace("=A6", "&#166;");
            messageText = messageText.Replace("=A7", "&#167;");
            messageText = messageText.Replace("=A8", "&#168;");
            messageText = messageText.Replace("=A9", "&#169;");
            messageText = messageText.Replace("=AA", "&#170;");
            messageText = messageText.Replace("=AB", "&#171;");
            messageText = messageText.Replace("=AC", "&#172;");
            messageText = messageText.Replace("=AD", "&#173;");
            messageText = messageText.Replace("=AE", "&#174;");
            messageText = messageText.Replace("=AF", "&#175;");
            messageText = messageText.Replace("=B0", "&#176;");
            messageText = messageText.Replace("=B1", "&#177;");
            messageText = messageText.Replace("=B2", "&#178;");
            messageText = messageText.Replace("=B3", "&#179;");
            messageText = messageText.Replace("=B4", "&#180;");
            messageText = messageText.Replace("=B5", "&#181;");
            messageText = messageText.Replace("=B6", "&#182;");
            messageText = messageText.Replace("=B7", "&#183;");
            messageText = messageText.Replace("=B8", "&#184;");
            messageText = messageText.Replace("=B9", "&#185;");
            messageText = messageText.Replace("=BA", "&#186;");
            messageText = messageText.Replace("=BB", "&#187;");
            messageText = messageText.Replace("=BC", "&#188;");
            messageText = messageText.Replace("=BD", "&#189;");
            messageText = messageText.Replace("=BE", "&#190;");
            messageText = messageText.Replace("=BF", "&#191;");
            messageText = messageText.Replace("=C0", "&#192;");
            messageText = messageText.Replace("=C1", "&#193;");
            // Dropping =C2 leaves the following code's entity in place; for example "=C2=A0" has
            // already become "=C2&#160;" at this point and ends as "&#160;".
            messageText = messageText.Replace("=C2", "");
            messageText = messageText.Replace("=C3", "&#195;");
            messageText = messageText.Replace("=C4", "&#196;");
            messageText = messageText.Replace("=C5", "&#197;");
            messageText = messageText.Replace("=C6", "&#198;");
            messageText = messageText.Replace("=C7", "&#199;");
            messageText = messageText.Replace("=C8", "&#200;");
            messageText = messageText.Replace("=C9", "&#201;");
            messageText = messageText.Replace("=CA", "&#202;");
            messageText = messageText.Replace("=CB", "&#203;");
            messageText = messageText.Replace("=CC", "&#204;");
            messageText = messageText.Replace("=CD", "&#205;");
            messageText = messageText.Replace("=CE", "&#206;");
            messageText = messageText.Replace("=CF", "&#207;");
            messageText = messageText.Replace("=D0", "&#208;");
            messageText = messageText.Replace("=D1", "&#209;");
            messageText = messageText.Replace("=D2", "&#210;");
            messageText = messageText.Replace("=D3", "&#211;");
            messageText = messageText.Replace("=D4", "&#212;");
            messageText = messageText.Replace("=D5", "&#213;");
            messageText = messageText.Replace("=D6", "&#214;");
            messageText = messageText.Replace("=D7", "&#215;");
            messageText = messageText.Replace("=D8", "&#216;");
            messageText = messageText.Replace("=D9", "&#217;");
            messageText = messageText.Replace("=DA", "&#218;");
            messageText = messageText.Replace("=DB", "&#219;");
            messageText = messageText.Replace("=DC", "&#220;");
            messageText = messageText.Replace("=DD", "&#221;");
            messageText = messageText.Replace("=DE", "&#222;");
            messageText = messageText.Replace("=DF", "&#223;");
            messageText = messageText.Replace("=E0", "&#224;");
            messageText = messageText.Replace("=E1", "&#225;");
            messageText = messageText.Replace("=E2", "&#226;");
            messageText = messageText.Replace("=E3", "&#227;");
            messageText = messageText.Replace("=E4", "&#228;");
            messageText = messageText.Replace("=E5", "&#229;");
            messageText = messageText.Replace("=E6", "&#230;");
            messageText = messageText.Replace("=E7", "&#231;");
            messageText = messageText.Replace("=E8", "&#232;");
            messageText = messageText.Replace("=E9", "&#233;");
            messageText = messageText.Replace("=EA", "&#234;");
            messageText = messageText.Replace("=EB", "&#235;");
            messageText = messageText.Replace("=EC", "&#236;");
            messageText = messageText.Replace("=ED", "&#237;");
            messageText = messageText.Replace("=EE", "&#238;");
            messageText = messageText.Replace("=EF", "&#239;");
            messageText = messageText.Replace("=F0", "&#240;");
            messageText = messageText.Replace("=F1", "&#241;");
            messageText = messageText.Replace("=F2", "&#242;");
            messageText = messageText.Replace("=F3", "&#243;");
            messageText = messageText.Replace("=F4", "&#244;");
            messageText = messageText.Replace("=F5", "&#245;");
            messageText = messageText.Replace("=F6", "&#246;");
            messageText = messageText.Replace("=F7", "&#247;");
            messageText = messageText.Replace("=F8", "&#248;");
            messageText = messageText.Replace("=F9", "&#249;");
            messageText = messageText.Replace("=FA", "&#250;");
            messageText = messageText.Replace("=FB", "&#251;");
            messageText = messageText.Replace("=FC", "&#252;");
            messageText = messageText.Replace("=FD", "&#253;");
            messageText = messageText.Replace("=FE", "&#254;");
            messageText = messageText.Replace("=FF", "&#255;");
            // Re-joins &nbsp; entities split by a soft line break.
            messageText = messageText.Replace("&nbs=\r\np;", "&nbsp;");
            messageText = messageText.Replace("&nbs\np;", "&nbsp;");

            // Control codes are removed, not decoded, so an encoded line feed such as "=0A" adds
            // no line break.
            messageText = messageText.Replace("=00", "");
            messageText = messageText.Replace("=01", "");
            messageText = messageText.Replace("=02", "");
            messageText = messageText.Replace("=03", "");
            messageText = messageText.Replace("=04", "");
            messageText = messageText.Replace("=05", "");
            messageText = messageText.Replace("=06", "");
            messageText = messageText.Replace("=07", "");
            messageText = messageText.Replace("=08", "");
            messageText = messageText.Replace("=09", "");
            messageText = messageText.Replace("=0A", "");
            messageText = messageText.Replace("=0B", "");
            messageText = messageText.Replace("=0C", "");
            messageText = messageText.Replace("=0D", "");
            messageText = messageText.Replace("=0E", "");
            messageText = messageText.Replace("=0F", "");
            messageText = messageText.Replace("=1A", "");
            messageText = messageText.Replace("=1B", "");
            messageText = messageText.Replace("=1C", "");
            messageText = messageText.Replace("=1D", "");
            messageText = messageText.Replace("=1E", "");
            messageText = messageText.Replace("=1F", "");
            // Soft line breaks (after CRLF or LF) are removed last of the escape rules, joining the
            // split line, then CRLF is normalised to LF. An "=" at the end of a line therefore
            // does not leave a stray character.
            messageText = messageText.Replace("=\r\n", "");
            messageText = messageText.Replace("=\n", "");
            messageText = messageText.Replace("\r\n", "\n");

            //delete LF
            messageText = messageText.Replace("= 0A", "");
            messageText = messageText.Replace("=0A", "");

            return messageText;
        }

        /// <summary>
        /// Parses with DateTime.Parse under the current culture. Null, empty or unparseable input
        /// returns DateTime.Now, so a missing date becomes the time of conversion instead of an
        /// error.
        /// </summary>
        public DateTime convertStringToDateTime(string dateTimeInString)
        {
            try
            {
                if (!string.IsNullOrEmpty(dateTimeInString))
                {
                    return DateTime.Parse(dateTimeInString);
                }
            }
            catch
            {

            }
            return DateTime.Now;
        }

        /// <summary>
        /// Returns the Value of the first item whose Name equals Finder after both are lower-cased,
        /// or "" when the list is null or nothing matches. With duplicate names, the first in list
        /// order wins; a null Name or Finder throws.
        /// </summary>
        public string getNItems(List<NItems> NItemList, string Finder)
        {
            string ret = "";

            if (NItemList != null)
            {
                foreach (NItems tmp in NItemList)
                {
                    if (tmp.Name.ToLower() == Finder.ToLower())
                    {
                        ret = tmp.Value;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds a MapiCalendar from item name/value pairs (end and start times, location,
        /// subject, attendees, body) plus the HTML body. It saves the calendar as a .msg under
        /// tempPath and returns it reloaded with MapiMessage.FromFile. icscontent is only stored in
        /// ics_calendar_mimecontent. All field work sits inside catches, but the save and reload do
        /// not, so their exceptions reach the caller.
        /// </summary>
        public MapiMessage CreateMapiAppointment(List<NItems> appointmentInfoData, NotesDocument document, string HtmlBody, string icscontent)
        {
            if (tempPath == "" || tempPath == null)
            {
                tempPath = Path.GetTempPath();
            }

            // Each call gets a fresh GetFormNumber name, so a reloaded message does not read a
            // file written by an earlier call under the same name.
            string appointmentMsgPath = PathCombine(tempPath, GetFormNumber() + ".msg");

            MapiCalendar calendar = new MapiCalendar();
            try
            {
                if (!string.IsNullOrEmpty(icscontent))
                {
                    ics_calendar_mimecontent = icscontent;
                }
            }
            catch
            {

            }
            if (appointmentInfoData != null)
            {
                try
                {
                    // Item names are looked up ignoring case, so "EndDateTime" and "STARTDATETIME"
                    // both match however the document spells them. Unparseable times become the
                    // current time.
                    string tmpstr = getNItems(appointmentInfoData, "EndDateTime");
                    if (!String.IsNullOrEmpty(tmpstr))
                    {
                        calendar.EndDate = convertStringToDateTime(tmpstr);
                    }
                    tmpstr = getNItems(appointmentInfoData, "STARTDATETIME");
                    if (!String.IsNullOrEmpty(tmpstr))
                    {
                        calendar.StartDate = convertStringToDateTime(tmpstr);
                    }

                    tmpstr = getNItems(appointmentInfoData, "Location");
                    if (!String.IsNullOrEmpty(tmpstr))
                    {
                        calendar.Location = tmpstr;
                    }

                    tmpstr = getNItems(appointmentInfoData, "Subject");
                    if (!String.IsNullOrEmpty(tmpstr))
                    {
                        calendar.Subject = tmpstr;
                    }

                    try
                    {
                        string required = getNItems(appointmentInfoData, "RequiredAttendees");
                        if (!String.IsNullOrEmpty(required))
                        {
                            string[] requiredsplit = required.Split(';');
                            foreach (string tmp1 in requiredsplit)
                            {
                                try
                                {
                                    string emailad = tmp1;
                                    if (!string.IsNullOrEmpty(emailad))
                                    {
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(emailad) && emailad.ToLower().Contains("cn="))
                                            {
                                                if (translate_cn_smtp)
                                                {
                                                    emailad = GetCNSMTPAddress(emailad);
                                                }
                                                emailad = emailad.Replace("CN=", "");
                                                emailad = emailad.Replace("cn=", "");
                                                emailad = emailad.Split(new string[] { "OU=", "OU=", "/O=", "/C=" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                                            }


                                            // The attendee collection is created only if it is
                                            // still null, and each parsed address is added as a TO
                                            // recipient.
                                            MailAddress rep = new MailAddress(emailad);
                                            // The attendee collection is created for the first
                                            // required attendee; later ones are added to it.
                                            if (calendar.Attendees == null) calendar.Attendees = new MapiCalendarAttendees();
                                            calendar.Attendees.AppointmentRecipients.Add(rep.Address, rep.DisplayName, MapiRecipientType.MAPI_TO);
                                        }
                                        catch
                                        {
                                            if (!string.IsNullOrEmpty(emailad))
                                            {
                                                emailad = emailad.Replace("CN=", "");
                                                emailad = emailad.Replace("OU=", "");
                                                emailad = emailad.Replace("/O=", "/");
                                                emailad = emailad.Replace("/C=", "/");
                                            }
                                            MailAddress rep = new MailAddress(emailad);
                                            if (calendar.Attendees == null) calendar.Attendees = new MapiCalendarAttendees();
                                            calendar.Attendees.AppointmentRecipients.Add(rep.Address, rep.DisplayName, MapiRecipientType.MAPI_TO);
                                        }


                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        // INetRequiredNames entries go into the same collection, but it is never
                        // created here. When Attendees is still null, each entry's exception is
                        // caught and that entry is skipped.
                        string required = getNItems(appointmentInfoData, "INetRequiredNames");
                        if (!String.IsNullOrEmpty(required))
                        {
                            string[] requiredsplit = required.Split(';');
                            foreach (string tmp1 in requiredsplit)
                            {
                                try
                                {
                                    string emailad = tmp1;
                                    if (!string.IsNullOrEmpty(emailad))
                                    {
                                        try
                                        {
                                            if (!string.IsNullOrEmpty(emailad) && emailad.ToLower().Contains("cn="))
                                            {
                                                if (translate_cn_smtp)
                                                {
                                                    emailad = GetCNSMTPAddress(emailad);
                                                }
                                                emailad = emailad.Replace("CN=", "");
                                                emailad = emailad.Replace("cn=", "");
                                                emailad = emailad.Split(new string[] { "OU=", "OU=", "/O=", "/C=" }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                                            }


                                            MailAddress rep = new MailAddress(emailad);
                                            calendar.Attendees.AppointmentRecipients.Add(rep.Address, rep.DisplayName, MapiRecipientType.MAPI_TO);
                                        }
                                        catch
                                        {
                                            if (!string.IsNullOrEmpty(emailad))
                                            {
                                                emailad = emailad.Replace("CN=", "");
                                                emailad = emailad.Replace("OU=", "");
                                                emailad = emailad.Replace("/O=", "/");
                                                emailad = emailad.Replace("/C=", "/");
                                            }
                                            MailAddress rep = new MailAddress(emailad);
                                            calendar.Attendees.AppointmentRecipients.Add(rep.Address, rep.DisplayName, MapiRecipientType.MAPI_TO);
                                        }
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    // The plain Body item text is applied first; a non-empty HtmlBody from
                    // GetMessageBody is then set as HTML content.
                    tmpstr = getNItems(appointmentInfoData, "Body");
                    if (!String.IsNullOrEmpty(tmpstr))
                    {
                        calendar.Body = tmpstr;
                    }

                    if (!string.IsNullOrEmpty(HtmlBody))
                    {
                        calendar.SetBodyContent(HtmlBody, BodyContentType.Html);
                    }
                    try
                    {
                        // Builds a fresh attendee set from SendTo (TO) and SMTPOriginator (CC).
                        // Assigning it replaces the attendees added from RequiredAttendees and
                        // INetRequiredNames whenever both loops finish. A null from GetNSFEMails
                        // throws in the foreach, and the catch then keeps the earlier attendees.
                        MapiCalendarAttendees attendees = new MapiCalendarAttendees();
                        foreach (NSFEmailAddress participants in GetNSFEMails(document.GetItemValue("SendTo")))
                        {
                            attendees.AppointmentRecipients.Add(participants.Address, participants.Name, MapiRecipientType.MAPI_TO);
                        }
                        foreach (NSFEmailAddress participants in GetNSFEMails(document.GetItemValue("SMTPOriginator")))
                        {
                            attendees.AppointmentRecipients.Add(participants.Address, participants.Name, MapiRecipientType.MAPI_CC);
                        }
                        calendar.Attendees = attendees;
                    }
                    catch
                    {

                    }
                }
                catch
                {

                }
            }
            // The .msg stays in tempPath after it is reloaded; this method does not remove it.
            calendar.Save(appointmentMsgPath, AppointmentSaveFormat.Msg);
            return MapiMessage.FromFile(appointmentMsgPath);
        }

        /// <summary>
        /// Maps Notes contact item names onto MapiContact fields, one guarded assignment each, so a
        /// bad value such as an unparseable Birthday skips only its own field. Several fields are
        /// written more than once and the last write wins. GivenName is set from FullName, then
        /// FirstName; Initials from Title, then MiddleInitial; Surname from Suffix, then LastName.
        /// HomeAddress.Address is set from Location, HomeAddress, then MailAddress; Body from
        /// Comment, then Body; Email1.DisplayName from Form, then MailAddress. The method saves a
        /// .msg and returns it reloaded, or null if saving or loading fails.
        /// </summary>
        public MapiMessage CreateMapiContact(List<NItems> contactItems, NotesDocument document)
        {
            if (tempPath == "" || tempPath == null)
            {
                tempPath = Path.GetTempPath();
            }

            string contactMsgPath = PathCombine(tempPath, GetFormNumber() + ".msg");

            MapiContact contact = new MapiContact();
            if (contact != null)
            {
                try
                {
                    string Body = getNItems(contactItems, "Body");
                    string ShortName = getNItems(contactItems, "ShortName");
                    string CompanyName = getNItems(contactItems, "CompanyName");
                    string JobTitle = getNItems(contactItems, "JobTitle");
                    string Department = getNItems(contactItems, "Department");
                    string Location = getNItems(contactItems, "Location");
                    string Comment = getNItems(contactItems, "Comment");
                    string Spouse = getNItems(contactItems, "Spouse");
                    string Children = getNItems(contactItems, "Children");
                    string OfficePhoneNumber = getNItems(contactItems, "OfficePhoneNumber");
                    string OfficeFAXPhoneNumber = getNItems(contactItems, "OfficeFAXPhoneNumber");
                    string CellPhoneNumber = getNItems(contactItems, "CellPhoneNumber");
                    string PhoneNumber_6 = getNItems(contactItems, "PhoneNumber_6");
                    string PhoneNumber = getNItems(contactItems, "PhoneNumber");
                    string HomeFAXPhoneNumber = getNItems(contactItems, "HomeFAXPhoneNumber");
                    string WebSite = getNItems(contactItems, "WebSite");
                    string OfficeZIP = getNItems(contactItems, "OfficeZIP");
                    string OfficeCountry = getNItems(contactItems, "OfficeCountry");
                    string Zip = getNItems(contactItems, "Zip");
                    string country = getNItems(contactItems, "country");
                    string Birthday = getNItems(contactItems, "Birthday");
                    string Form = getNItems(contactItems, "Form");
                    string HomeAddress = getNItems(contactItems, "HomeAddress");
                    string FullName = getNItems(contactItems, "FullName");
                    string MiscPhone1 = getNItems(contactItems, "MiscPhone1");
                    string PersPager = getNItems(contactItems, "PersPager");
                    string Anniversary = getNItems(contactItems, "Anniversary");
                    string Title = getNItems(contactItems, "Title");
                    string Suffix = getNItems(contactItems, "Suffix");
                    string OfficeStreetAddress = getNItems(contactItems, "OfficeStreetAddress");
                    string OfficeCity = getNItems(contactItems, "OfficeCity");
                    string OfficeState = getNItems(contactItems, "OfficeState");
                    string StreetAddress = getNItems(contactItems, "StreetAddress");
                    string City = getNItems(contactItems, "City");
                    string State = getNItems(contactItems, "State");
                    string FirstName = getNItems(contactItems, "FirstName");
                    string MiddleInitial = getNItems(contactItems, "MiddleInitial");
                    string LastName = getNItems(contactItems, "LastName");
                    // This local string named MailAddress hides the System.Net.Mail alias for the
                    // rest of the block.
                    string MailAddress = getNItems(contactItems, "MailAddress");
                    string InternetAddress = getNItems(contactItems, "InternetAddress");
                    string BusinessAddress = getNItems(contactItems, "BusinessAddress");
                    string Work1Email = getNItems(contactItems, "Work1Email");

                    try
                    {
                        if (String.IsNullOrEmpty(ShortName) == false)
                        {
                            contact.NameInfo.Nickname = ShortName;
                        }
                    }
                    catch
                    {

                    }
                    try
                    {
                        if (String.IsNullOrEmpty(CompanyName) == false)
                        {
                            contact.ProfessionalInfo.CompanyName = CompanyName;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(JobTitle) == false)
                        {
                            contact.ProfessionalInfo.Title = JobTitle;
                        }
                    }
                    catch
                    {

                    }



                    try
                    {
                        if (String.IsNullOrEmpty(Department) == false)
                        {
                            contact.ProfessionalInfo.DepartmentName = Department;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(Location) == false)
                        {
                            contact.PhysicalAddresses.HomeAddress.Address = Location;
                        }
                    }
                    catch
                    {

                    }


                    try
                    {
                        if (String.IsNullOrEmpty(Comment) == false)
                        {
                            contact.Body = Comment;
                        }
                    }
                    catch
                    {

                    }


                    try
                    {
                        if (String.IsNullOrEmpty(Spouse) == false)
                        {
                            contact.PersonalInfo.SpouseName = Spouse;
                        }
                    }
                    catch
                    {

                    }


                    try
                    {
                        if (String.IsNullOrEmpty(Children) == false)
                        {
                            // Children is split on ',' without trimming, so "Ann, Bob" gives "Ann"
                            // and " Bob".
                            contact.PersonalInfo.Children = Children.Split(',');
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(OfficePhoneNumber) == false)
                        {
                            contact.Telephones.BusinessTelephoneNumber = OfficePhoneNumber;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(OfficeFAXPhoneNumber) == false)
                        {
                            contact.ElectronicAddresses.BusinessFax.FaxNumber = OfficeFAXPhoneNumber;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(CellPhoneNumber) == false)
                        {
                            contact.Telephones.CarTelephoneNumber = CellPhoneNumber;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(PhoneNumber_6) == false)
                        {
                            contact.Telephones.Business2TelephoneNumber = PhoneNumber_6;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(PhoneNumber) == false)
                        {
                            contact.Telephones.HomeTelephoneNumber = PhoneNumber;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(HomeFAXPhoneNumber) == false)
                        {
                            contact.ElectronicAddresses.HomeFax.FaxNumber = HomeFAXPhoneNumber;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(WebSite) == false)
                        {
                            contact.PersonalInfo.PersonalHomePage = WebSite;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(OfficeZIP) == false)
                        {
                            contact.PhysicalAddresses.WorkAddress.PostalCode = OfficeZIP;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(OfficeCountry) == false)
                        {
                            contact.PhysicalAddresses.WorkAddress.Country = OfficeCountry;
                        }
                    }
                    catch
                    {

                    }


                    try
                    {
                        if (String.IsNullOrEmpty(Zip) == false)
                        {
                            contact.PhysicalAddresses.HomeAddress.PostalCode = Zip;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(country) == false)
                        {
                            contact.PhysicalAddresses.HomeAddress.Country = country;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(Birthday) == false)
                        {
                            // Parsed under the current culture; on failure the catch leaves
                            // Birthday unset and the remaining fields are still mapped.
                            contact.Events.Birthday = DateTime.Parse(Birthday);
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(Form) == false)
                        {
                            contact.ElectronicAddresses.Email1.DisplayName = Form;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(MailAddress) == false)
                        {
                            // MailAddress fills both Email1 fields, so it overrides any display
                            // name set from Form just above.
                            contact.ElectronicAddresses.Email1.EmailAddress = MailAddress;
                            contact.ElectronicAddresses.Email1.DisplayName = MailAddress;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(Work1Email) == false)
                        {
                            contact.ElectronicAddresses.Email3.DisplayName = Work1Email;
                            contact.ElectronicAddresses.Email3.EmailAddress = Work1Email;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(InternetAddress) == false)
                        {
                            contact.ElectronicAddresses.Email2.DisplayName = InternetAddress;
                            contact.ElectronicAddresses.Email2.EmailAddress = InternetAddress;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(HomeAddress) == false)
                        {
                            contact.PhysicalAddresses.HomeAddress.Address = HomeAddress;
                        }
                    }
                    catch
                    {

                    }


                    try
                    {
                        if (String.IsNullOrEmpty(FullName) == false)
                        {
                            contact.NameInfo.GivenName = FullName;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(MiscPhone1) == false)
                        {
                            contact.Telephones.TtyTddPhoneNumber = MiscPhone1;
                        }
                    }
                    catch
                    {

                    }



                    try
                    {
                        if (String.IsNullOrEmpty(PersPager) == false)
                        {
                            contact.Telephones.PagerTelephoneNumber = PersPager;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(Anniversary) == false)
                        {
                            contact.Events.WeddingAnniversary = DateTime.Parse(Anniversary);
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(Title) == false)
                        {
                            contact.NameInfo.Initials = Title;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(Suffix) == false)
                        {
                            contact.NameInfo.Surname = Suffix;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(OfficeStreetAddress) == false)
                        {
                            contact.PhysicalAddresses.WorkAddress.Street = OfficeStreetAddress;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(OfficeCity) == false)
                        {
                            contact.PhysicalAddresses.WorkAddress.City = OfficeCity;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(OfficeState) == false)
                        {
                            contact.PhysicalAddresses.WorkAddress.StateOrProvince = OfficeState;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(StreetAddress) == false)
                        {
                            contact.PhysicalAddresses.HomeAddress.Street = StreetAddress;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(City) == false)
                        {
                            contact.PhysicalAddresses.HomeAddress.City = City;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(State) == false)
                        {
                            contact.PhysicalAddresses.HomeAddress.StateOrProvince = State;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(FirstName) == false)
                        {
                            contact.NameInfo.GivenName = FirstName;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(MiddleInitial) == false)
                        {
                            contact.NameInfo.Initials = MiddleInitial;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(LastName) == false)
                        {
                            contact.NameInfo.Surname = LastName;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(MailAddress) == false)
                        {
                            contact.PhysicalAddresses.HomeAddress.Address = MailAddress;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(InternetAddress) == false)
                        {
                            contact.PhysicalAddresses.OtherAddress.Address = InternetAddress;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(BusinessAddress) == false)
                        {
                            contact.PhysicalAddresses.WorkAddress.Address = BusinessAddress;
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        if (String.IsNullOrEmpty(Body) == false)
                        {
                            contact.Body = Body + "";
                        }
                    }
                    catch
                    {

                    }
                }

                catch
                {

                }

            }
            try
            {
                // Both the save and the reload are inside this catch, so any failure returns null,
                // and callers test for that before setting sender fields.
                contact.Save(contactMsgPath, ContactSaveFormat.Msg);
                return MapiMessage.FromFile(contactMsgPath);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sets due and start dates (unparseable values become the current time through
        /// convertStringToDateTime), subject and body from the item list. It then adds SendTo
        /// entries as TO recipients and SMTPOriginator entries as CC. If GetNSFEMails returns null,
        /// the foreach throws and the catch skips the remaining recipients. The task is saved as a
        /// .msg under tempPath and returned reloaded; save errors reach the caller.
        /// </summary>
        public MapiMessage CreateMapiTask(List<NItems> taskItems, NotesDocument document)
        {
            if (tempPath == "" || tempPath == null)
            {
                tempPath = Path.GetTempPath();
            }

            string taskMsgPath = PathCombine(tempPath, GetFormNumber() + ".msg");

            MapiTask task = new MapiTask();
            if (task != null)
            {
                try
                {
                    string DueDate = getNItems(taskItems, "DueDate");
                    string StartDate = getNItems(taskItems, "StartDate");

                    string TaskSubject = getNItems(taskItems, "Subject");
                    string Body = getNItems(taskItems, "Body");

                    if (String.IsNullOrEmpty(DueDate) == false)
                    {
                        task.DueDate = convertStringToDateTime(DueDate);
                    }

                    if (String.IsNullOrEmpty(StartDate) == false)
                    {
                        task.StartDate = convertStringToDateTime(StartDate);
                    }

                    if (String.IsNullOrEmpty(TaskSubject) == false)
                    {
                        task.Subject = TaskSubject;
                    }

                    if (String.IsNullOrEmpty(Body) == false)
                    {
                        task.Body = Body;
                    }

                    try
                    {
                        foreach (NSFEmailAddress participants in GetNSFEMails(document.GetItemValue("SendTo")))
                        {
                            task.Recipients.Add(participants.Address, participants.Name, MapiRecipientType.MAPI_TO);
                        }
                        foreach (NSFEmailAddress participants in GetNSFEMails(document.GetItemValue("SMTPOriginator")))
                        {
                            task.Recipients.Add(participants.Address, participants.Name, MapiRecipientType.MAPI_CC);
                        }
                    }
                    catch
                    {

                    }
                }

                catch
                {

                }

            }
            task.Save(taskMsgPath, TaskSaveFormat.Msg);
            return MapiMessage.FromFile(taskMsgPath);
        }

        /// <summary>
        /// Removes CRLF pairs and spaces from base64 text before it is decoded; a lone LF or a tab
        /// is kept. A null Image throws.
        /// </summary>
        public string FixBase64ForImage(string Image)
        {
            StringBuilder sbText = new StringBuilder(Image, Image.Length);
            sbText.Replace("\r\n", String.Empty);
            sbText.Replace(" ", String.Empty);
            return sbText.ToString();
        }

        /// <summary>
        /// Decodes the cleaned text into a new MemoryStream positioned at 0. Invalid base64 throws
        /// FormatException to the caller, which ContentToAlternateView does not catch.
        /// </summary>
        public Stream Base64ToImageStream(string base64String)
        {
            byte[] bytes = Convert.FromBase64String(FixBase64ForImage(base64String));
            return new MemoryStream(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// For each &lt;img ...&gt; tag whose inner text has ":type;base64,payload\"", it replaces
        /// that inner text with src="cid:ID" and attaches the decoded bytes as a LinkedResource
        /// with that content ID, so the images travel inline. Example: &lt;img
        /// src="data:image/png;base64,QUJD"&gt; gives type "image/png" and payload "QUJD" and
        /// becomes &lt;img src="cid:ID"&gt;. Tags lacking a type or a payload stay unchanged.
        /// </summary>
        private AlternateView ContentToAlternateView(string content)
        {
            List<LinkedResource> attachments = new List<LinkedResource>();
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(content, @"<img(?<value>.*?)>"))
            {
                String contentId = GetFormNumber();
                String imgTag = m.Groups["value"].Value;
                // The lazy match begins at the first ':' in the tag text and stops at ";base64,",
                // so with a data URI in src it captures the MIME type, such as image/png.
                string type = System.Text.RegularExpressions.Regex.Match(imgTag, @":(?<type>.*?);base64,").Groups["type"].Value;
                string base64 = System.Text.RegularExpressions.Regex.Match(imgTag, @"base64,(?<base64>.*?)""").Groups["base64"].Value;

                if (!String.IsNullOrEmpty(type) && !String.IsNullOrEmpty(base64))
                {
                    string replace = " src=\"cid:" + contentId + "\"";
                    content = content.Replace(imgTag, replace);
                    LinkedResource linkedImage = new LinkedResource(Base64ToImageStream(base64), new Aspose.Email.Mime.ContentType(type))
                    {
                        ContentId = contentId
                    };
                    attachments.Add(linkedImage);
                }
            }

            // The view is built from the rewritten HTML, and the resources are added to it
            // afterwards, so each cid reference has a resource with the same content ID.
            AlternateView htmlView = AlternateView.CreateAlternateViewFromString(content, null, "text/html");

            foreach (LinkedResource image in attachments)
            {
                htmlView.LinkedResources.Add(image);
            }

            return htmlView;
        }

        /// <summary>
        /// Converts one view entry into a MAPI message. It reads the address, subject and date
        /// items (with contact-specific fallbacks) and writes a header-only EML with createeml. It
        /// extracts $FILE attachments into tempPath, reads the body through GetMessageBody and
        /// records every item as a name/display-text pair. It then reloads the EML and branches on
        /// FolderName: contacts, tasks and calendar entries come from the matching builder, and
        /// other mail comes from the EML with its body. Attachments and the EML date are added
        /// last. A null entry returns null.
        /// </summary>
        public MapiMessage CreateMapiMessage(NotesViewEntry viewEntry)
        {
            if (tempPath == "" || tempPath == null)
            {
                tempPath = Path.GetTempPath();
            }

            MapiMessage msg = new MapiMessage();
            // Each call uses a fresh random EML name under tempPath; the file is not deleted in
            // this method.
            string emlPath = PathCombine(tempPath, GetFormNumber() + ".eml");

            NSFMessageBody nsfMessageBody = null;
            MailMessage newmessage = null;
            object receivedItems = null;
            List<NSFEmailAddress> NSFEmailAddress_Sender = null;
            List<NSFEmailAddress> NSFEmailAddress_Recipient = null;
            List<NSFEmailAddress> NSFEmailAddress_CC = null;
            List<NSFEmailAddress> NSFEmailAddress_BCC = null;
            // Extracted attachments are recorded here and read back from disk only after the final
            // message exists.
            List<AttachmentList> AttachmentListInfo = new List<AttachmentList>();
            if (viewEntry != null)
            {
                NotesDocument doc = viewEntry.Document;
                if (doc != null)
                {
                    //get addresses
                    NSFEmailAddress_Sender = GetNSFEMails(doc.GetItemValue("from"));
                    NSFEmailAddress_Recipient = GetNSFEMails(doc.GetItemValue("Sendto"));
                    NSFEmailAddress_CC = GetNSFEMails(doc.GetItemValue("CopyTo"));
                    NSFEmailAddress_BCC = GetNSFEMails(doc.GetItemValue("BlindCopyTo"));
                    // The delivery date tries DeliveredDate, then $Created, then PostedDate, each
                    // fallback only when the previous text is empty.
                    string subject = ConvertToDisplayString(doc.GetItemValue("subject"));
                    string deliveryDate = ConvertToDisplayString(doc.GetItemValue("DeliveredDate"));
                    if (string.IsNullOrEmpty(deliveryDate))
                    {
                        deliveryDate = ConvertToDisplayString(doc.GetItemValue("$Created"));
                    }
                    if (string.IsNullOrEmpty(deliveryDate))
                    {
                        deliveryDate = ConvertToDisplayString(doc.GetItemValue("PostedDate"));
                    }

                    // The contact test is case-sensitive on "Contact". The sender becomes
                    // ShortName, else FirstName, else LastName. The subject then falls through a
                    // fixed list of contact fields, in order, until one is non-empty.
                    if (FolderName.IndexOf("Contact") != -1)
                    {
                        NSFEmailAddress_Sender = GetNSFEMails(doc.GetItemValue("ShortName"));
                        if (NSFEmailAddress_Sender.Count == 0)
                        {
                            NSFEmailAddress_Sender = GetNSFEMails(doc.GetItemValue("FirstName"));
                        }
                        if (NSFEmailAddress_Sender.Count == 0)
                        {
                            NSFEmailAddress_Sender = GetNSFEMails(doc.GetItemValue("LastName"));
                        }


                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("CompanyName"));
                        }
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("MailAddress"));
                        }
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("MiddleInitial"));
                        }
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("OfficePhoneNumber"));
                        }
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("Department"));
                        }
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("BusinessAddress"));
                        }
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("InternetAddress"));
                        }
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("FirstName"));
                        }
                        if (string.IsNullOrEmpty(subject))
                        {
                            subject = ConvertToDisplayString(doc.GetItemValue("LastName"));
                        }
                    }

                    try
                    {
                        // Any failure leaves receivedItems null, so createeml writes no Received
                        // headers.
                        receivedItems = doc.GetReceivedItemText();
                    }
                    catch
                    {

                    }
                    // The EML is written before attachments and body are read. MailMessage.Load
                    // reads this file later, and if it is missing, all body and branch work below
                    // is skipped.
                    createeml(emlPath, NSFEmailAddress_Sender, NSFEmailAddress_Recipient, NSFEmailAddress_BCC, NSFEmailAddress_CC, deliveryDate, subject, receivedItems);
                }
                //extract embedded file
                if (doc.HasEmbedded)
                {
                    // Each "$FILE" item names one attachment in its first value. The file is
                    // extracted under tempPath only when the combined path stays inside tempPath,
                    // so a name such as "..\x" resolves outside and is skipped.
                    foreach (NotesItem tmp in (object[])doc.Items)
                    {
                        if (tmp.Name.Equals("$FILE"))
                        {
                            try
                            {
                                object[] values = (object[])tmp.Values;
                                string filename = "";
                                if (values[0] != null)
                                {
                                    filename = values[0].ToString();
                                }
                                else
                                {
                                    filename = "";
                                }
                                if (!String.IsNullOrEmpty(filename))
                                {
                                    string filepath = PathCombine(tempPath, filename);
                                    if (!IsWithinFolder(tempPath, filepath))
                                    {
                                        continue;
                                    }
                                    // The record is added before extraction; if ExtractFile fails,
                                    // the record stays, and the later File.Exists test skips it.
                                    AttachmentList attlist = new AttachmentList();
                                    attlist.fileName = filename;
                                    attlist.filepath = filepath;
                                    AttachmentListInfo.Add(attlist);
                                    doc.GetAttachment(filename).ExtractFile(filepath);
                                }
                            }
                            catch
                            {

                            }
                            
                        }
                    }
                }

                // GetMessageBody reads the same entry's document again on its own.
                nsfMessageBody = GetMessageBody(viewEntry);
                // Every item is stored as its name plus the ConvertToDisplayString text, so
                // multi-value items become ';'-joined strings. The builders look them up by name
                // with getNItems.
                object[] allItems = doc.Items as object[];
                List<NItems> NItemList = new List<NItems>();
                foreach (object itemobj in allItems)
                {
                    NotesItem item = itemobj as NotesItem;
                    if (item != null)
                    {
                        NItems nit = new NItems() { Name = item.Name, Value = ConvertToDisplayString(doc.GetItemValue(item.Name)) };
                        NItemList.Add(nit);
                    }
                }

                if (File.Exists(emlPath))
                {
                    newmessage = MailMessage.Load(emlPath);
                    if (newmessage != null)
                    {
                        // The contact body is an HTML listing "<b>Name:</b>Value<br>" of every
                        // non-empty item, and msg becomes the result of CreateMapiContact.
                        if (FolderName.IndexOf("Contact") != -1)
                        {
                            string messages = "";
                            foreach (NItems mes in NItemList)
                            {
                                if (!String.IsNullOrEmpty(mes.Value))
                                {
                                    messages += "<b>" + mes.Name + ":</b>" + mes.Value + "<br>";
                                }
                            }
                            if (importtoGmail)
                            {
                                newmessage.IsBodyHtml = true;
                                newmessage.AlternateViews.Add(ContentToAlternateView(messages));
                            }
                            else
                            {
                                newmessage.HtmlBody = messages;
                            }
                            msg = CreateMapiContact(NItemList, doc);
                            if (msg != null)
                            {
                                // The loop overwrites the sender fields on each pass, so the last
                                // entry of the sender list is the one kept.
                                foreach (NSFEmailAddress sender in NSFEmailAddress_Sender)
                                {
                                    msg.SenderName = sender.Name;
                                    msg.SenderEmailAddress = sender.Address;
                                }
                                msg.MessageClass = "IPM.Contact";
                            }
                        }
                        else if (FolderName.ToLower().Contains("tasks") == true || FolderName.ToLower().Contains("alarms") == true)
                        {
                            string messages = "";
                            foreach (NItems mes in NItemList)
                            {
                                if (!String.IsNullOrEmpty(mes.Value))
                                {
                                    messages += "<b>" + mes.Name + ":</b>" + mes.Value + "<br>";
                                }
                            }
                            // This second pass appends the same entries again, so each non-empty
                            // item appears twice in the task listing.
                            foreach (NItems mes in NItemList)
                            {
                                if (!String.IsNullOrEmpty(mes.Value))
                                {
                                    messages += "<b>" + mes.Name + ":</b>" + mes.Value + "<br>";
                                }
                            }
                            if (importtoGmail)
                            {
                                newmessage.IsBodyHtml = true;
                                newmessage.AlternateViews.Add(ContentToAlternateView(messages));
                            }
                            else
                            {
                                newmessage.HtmlBody = messages;
                            }
                            // msg becomes the result of CreateMapiTask, which builds the task from
                            // the item list and the document's recipients.
                            msg = CreateMapiTask(NItemList, doc);
                            if (msg != null)
                            {
                                foreach (NSFEmailAddress sender in NSFEmailAddress_Sender)
                                {
                                    msg.SenderName = sender.Name;
                                    msg.SenderEmailAddress = sender.Address;
                                }
                                msg.MessageClass = "IPM.Task";
                            }
                        }
                        else if (FolderName.ToLower().Contains("calendar") == true)
                        {
                            // The calendar listing goes into plain Body when importtoGmail is
                            // false, unlike the HtmlBody used by the other listing branches.
                            string messages = "";
                            foreach (NItems mes in NItemList)
                            {
                                if (!String.IsNullOrEmpty(mes.Value))
                                {
                                    messages += "<b>" + mes.Name + ":</b>" + mes.Value + "<br>";
                                }
                            }
                            if (importtoGmail)
                            {
                                newmessage.IsBodyHtml = true;
                                newmessage.AlternateViews.Add(ContentToAlternateView(messages));
                            }
                            else
                            {
                                newmessage.Body = messages;
                            }
                            {
                                // GetICSContent makes its own DXL export of the document, separate
                                // from any export GetMessageBody made.
                                string icscontent = GetICSContent(viewEntry);
                                msg = CreateMapiAppointment(NItemList, doc, nsfMessageBody.HTMLBody, icscontent);
                                if (msg != null)
                                {
                                    foreach (NSFEmailAddress sender in NSFEmailAddress_Sender)
                                    {
                                        msg.SenderName = sender.Name;
                                        msg.SenderEmailAddress = sender.Address;
                                    }
                                    msg.MessageClass = "IPM.Appointment";
                                }
                            }
                        }
                        else if (FolderName.ToLower().Contains("meetings by category") == true)
                        {
                            // This branch only sets newmessage's body; msg stays the MapiMessage
                            // created at the start and gets only attachments and times below.
                            string messages = "";
                            foreach (NItems mes in NItemList)
                            {
                                if (!String.IsNullOrEmpty(mes.Value))
                                {
                                    messages += "<b>" + mes.Name + ":</b>" + mes.Value + "<br>";
                                }
                            }
                            if (importtoGmail)
                            {
                                newmessage.IsBodyHtml = true;
                                newmessage.AlternateViews.Add(ContentToAlternateView(messages));
                            }
                            else
                            {
                                newmessage.HtmlBody = messages;
                            }
                        }
                        else
                        {
                            //convert to html and txt body
                            if (!String.IsNullOrEmpty(nsfMessageBody.HTMLBody))
                            {
                                // The HTML body wins when it is non-empty. Otherwise TextBody,
                                // even when empty, goes through RemoveHexCode into the plain Body,
                                // and both inner paths do the same.
                                if (nsfMessageBody.HTMLBody != null)
                                {
                                    if (importtoGmail)
                                    {
                                        newmessage.IsBodyHtml = true;
                                        newmessage.AlternateViews.Add(ContentToAlternateView(nsfMessageBody.HTMLBody));
                                    }
                                    else
                                    {
                                        newmessage.HtmlBody = nsfMessageBody.HTMLBody;
                                    }
                                }
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(nsfMessageBody.TextBody))
                                {
                                    if (nsfMessageBody.TextBody != null)
                                    {
                                        newmessage.Body = RemoveHexCode(nsfMessageBody.TextBody);
                                    }
                                }
                                else
                                {
                                    if (nsfMessageBody.TextBody != null)
                                    {
                                        newmessage.Body = RemoveHexCode(nsfMessageBody.TextBody);
                                    }
                                }
                            }




                            // The conversion runs after the body is set, so the MAPI note carries
                            // the EML headers from createeml plus the chosen body.
                            msg = MapiMessage.FromMailMessage(newmessage);
                            msg.MessageClass = "IPM.Note";
                        }

                        // Attachments are read back from tempPath in extraction order and added
                        // under their Notes file names; missing or unreadable files are skipped.
                        // The extracted files are not deleted here.
                        if (AttachmentListInfo != null && AttachmentListInfo.Count > 0)
                        {
                            foreach (AttachmentList attlist in AttachmentListInfo)
                            {
                                try
                                {
                                    if (File.Exists(attlist.filepath))
                                    {
                                        byte[] attbytearr = File.ReadAllBytes(attlist.filepath);
                                        msg.Attachments.Add(attlist.fileName, attbytearr);
                                    }
                                }
                                catch (Exception)
                                {

                                }
                            }
                        }
                    }
                }
                // Both times come from the EML Date header that createeml parsed from the delivery
                // date text.
                msg.DeliveryTime = newmessage.Date;
                msg.ClientSubmitTime = newmessage.Date;
            }
            // No entry (GetNthEntry counts from 1) gives no message rather than a blank one.
            return viewEntry != null ? msg : null;
        }

        /// <summary>
        /// Fills the header object msg with the entry, the type text, the attachment flag and the
        /// To/Cc/Bcc display lists. It returns an IPM.Note built from the header-only EML, with no
        /// body or attachments. szTYPE is "IPM.Note" or "IPM.Contact" for notes and contacts, and
        /// "IPF.Task" or "IPF.Appointment" for tasks and calendar entries. All work sits in one
        /// catch, so any failure returns the MapiMessage created at the start.
        /// </summary>
        public MapiMessage CreateMapiMessage(NotesViewEntry viewEntry, clsMessageHeader msg)
        {
            if (tempPath == "" || tempPath == null)
            {
                tempPath = Path.GetTempPath();
            }

            MapiMessage mapiMessage = new MapiMessage();
            string emlPath = PathCombine(tempPath, GetFormNumber() + ".eml");

            MailMessage newmessage = null;
            object receivedItems = null;
            List<NSFEmailAddress> NSFEmailAddress_Sender = null;
            List<NSFEmailAddress> NSFEmailAddress_Recipient = null;
            List<NSFEmailAddress> NSFEmailAddress_CC = null;
            List<NSFEmailAddress> NSFEmailAddress_BCC = null;
            if (viewEntry != null)
            {
                try
                {
                    NotesDocument doc = viewEntry.Document;
                    if (doc != null)
                    {
                        // msg is written here before any null test on it, so a null msg ends in
                        // the outer catch and the blank starting message is returned.
                        msg.viewEntry = viewEntry;
                        msg.szTYPE = "IPM.Note";

                        //get addresses
                        NSFEmailAddress_Sender = GetNSFEMails(doc.GetItemValue("from"));
                        NSFEmailAddress_Recipient = GetNSFEMails(doc.GetItemValue("Sendto"));
                        NSFEmailAddress_CC = GetNSFEMails(doc.GetItemValue("CopyTo"));
                        NSFEmailAddress_BCC = GetNSFEMails(doc.GetItemValue("BlindCopyTo"));
                        string subject = ConvertToDisplayString(doc.GetItemValue("subject"));
                        string deliveryDate = ConvertToDisplayString(doc.GetItemValue("DeliveredDate"));
                        if (string.IsNullOrEmpty(deliveryDate))
                        {
                            deliveryDate = ConvertToDisplayString(doc.GetItemValue("$Created"));
                        }
                        if (string.IsNullOrEmpty(deliveryDate))
                        {
                            deliveryDate = ConvertToDisplayString(doc.GetItemValue("PostedDate"));
                        }
                        // Contacts use the same case-sensitive test and the same sender and
                        // subject fallbacks as the single-argument overload.
                        if (FolderName.IndexOf("Contact") != -1)
                        {
                            msg.szTYPE = "IPM.Contact";
                            NSFEmailAddress_Sender = GetNSFEMails(doc.GetItemValue("ShortName"));
                            if (NSFEmailAddress_Sender.Count == 0)
                            {
                                NSFEmailAddress_Sender = GetNSFEMails(doc.GetItemValue("FirstName"));
                            }
                            if (NSFEmailAddress_Sender.Count == 0)
                            {
                                NSFEmailAddress_Sender = GetNSFEMails(doc.GetItemValue("LastName"));
                            }


                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("CompanyName"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("MailAddress"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("MiddleInitial"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("OfficePhoneNumber"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("Department"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("BusinessAddress"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("InternetAddress"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("FirstName"));
                            }
                            if (string.IsNullOrEmpty(subject))
                            {
                                subject = ConvertToDisplayString(doc.GetItemValue("LastName"));
                            }
                        }
                        else if (FolderName.ToLower().Contains("tasks") == true)
                        {
                            // Tests run in order, so a folder name containing both "tasks" and
                            // "calendar" is typed as a task.
                            msg.szTYPE = "IPF.Task";
                        }
                        else if (FolderName.ToLower().Contains("calendar") == true)
                        {
                            msg.szTYPE = "IPF.Appointment";
                        }
                        else if (FolderName.ToLower().Contains("meetings by category") == true)
                        {
                            msg.szTYPE = "IPF.Appointment";
                        }
                        else if (FolderName.ToLower().Contains("alarms") == true)
                        {
                            msg.szTYPE = "IPF.Task";
                        }
                        else
                        {
                            msg.szTYPE = "IPM.Note";
                        }
                        try
                        {
                            // Any failure leaves receivedItems null, so the EML gets no Received
                            // headers.
                            receivedItems = doc.GetReceivedItemText();
                        }
                        catch
                        {

                        }
                        createeml(emlPath, NSFEmailAddress_Sender, NSFEmailAddress_Recipient, NSFEmailAddress_BCC, NSFEmailAddress_CC, deliveryDate, subject, receivedItems);
                        if (msg != null)
                        {
                            // The flag is the text "True" or "False", taken from HasEmbedded.
                            msg.szATTSTAT = "False";
                            if (doc.HasEmbedded)
                            {
                                msg.szATTSTAT = "True";
                            }

                            try
                            {
                                foreach (NSFEmailAddress tmp in NSFEmailAddress_Recipient)
                                {
                                    msg.szTO = msg.szTO + tmp.DisplayString + ";";
                                }
                                if (msg.szTO != null && msg.szTO.Length > 0)
                                {
                                    msg.szTO = msg.szTO.Substring(0, msg.szTO.Length - 1);
                                }
                                foreach (NSFEmailAddress tmp in NSFEmailAddress_CC)
                                {
                                    msg.szCC = msg.szCC + tmp.DisplayString + ";";
                                }
                                if (msg.szCC != null && msg.szCC.Length > 0)
                                {
                                    msg.szCC = msg.szCC.Substring(0, msg.szCC.Length - 1);
                                }
                                foreach (NSFEmailAddress tmp in NSFEmailAddress_BCC)
                                {
                                    msg.szBCC = msg.szBCC + tmp.DisplayString + ";";
                                }
                                if (msg.szBCC != null && msg.szBCC.Length > 0)
                                {
                                    msg.szBCC = msg.szBCC.Substring(0, msg.szBCC.Length - 1);
                                }
                            }
                            catch
                            {

                            }
                        }
                    }

                    // The EML is loaded and converted. MessageClass is set to IPM.Note whatever
                    // szTYPE was chosen above, and both times come from the EML Date header.
                    if (File.Exists(emlPath))
                    {
                        newmessage = MailMessage.Load(emlPath);
                        if (newmessage != null)
                        {
                            mapiMessage = MapiMessage.FromMailMessage(newmessage);
                            mapiMessage.MessageClass = "IPM.Note";
                            mapiMessage.DeliveryTime = newmessage.Date;
                            mapiMessage.ClientSubmitTime = newmessage.Date;
                        }
                    }
                }
                catch
                {

                }
            }
            return mapiMessage;
        }
    }
}
