/*
 * Writes converted Notes items into one Exchange mailbox over EWS. The mailbox given to the
 * constructor scopes every well-known folder id built here. The contacts, calendar, tasks and
 * notes folders are bound once at construction. Each import method builds an EWS item from an
 * Aspose MAPI object and saves it to the folder id it is given. Run turns any exception into
 * returned text, so a caller can go on with the next item. InitFolderPathID creates the mail
 * folder tree that mail imports are saved into.
 */
using System;
using System.IO;
using System.Linq;
using Aspose.Email;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;

namespace ixrenix_comman_api
{
    /// <summary>
    /// Imports converted Notes items into one Exchange mailbox through EWS. Mail goes to the folder
    /// made by InitFolderPathID; contacts, appointments, tasks and sticky notes go to the mailbox's
    /// own well-known folders. Each Import* returns "" or the error text.
    /// </summary>
    public class O365_Lib
    {
        /// <summary>
        /// Empty or null means the folders of the service's own mailbox.
        /// </summary>
        private readonly string mailbox;
        public AccessParameters access_parameters { get; set; }
        public ExchangeService exservices { get; set; }
        public Folder EWS_CurrentFolder { get; set; }
        public Folder EWS_ContactCurrentFolder { get; set; }
        public Folder EWS_CalendarCurrentFolder { get; set; }
        public Folder EWS_TaskCurrentFolder { get; set; }
        public Folder EWS_NotesCurrentFolder { get; set; }

        public O365_Lib(ExchangeService exservices, AccessParameters access_parameters, string mailbox)
        {
            this.exservices = exservices;
            this.access_parameters = access_parameters;
            this.mailbox = mailbox;
            // Each bind that fails leaves its property null instead of stopping construction.
            EWS_ContactCurrentFolder = Bind(MailboxFolder(WellKnownFolderName.Contacts));
            EWS_CalendarCurrentFolder = Bind(MailboxFolder(WellKnownFolderName.Calendar));
            EWS_TaskCurrentFolder = Bind(MailboxFolder(WellKnownFolderName.Tasks));
            EWS_NotesCurrentFolder = Bind(MailboxFolder(WellKnownFolderName.Notes));
        }

        // The paired mailbox is named on each folder id; without one the service's own mailbox is used.
        private FolderId MailboxFolder(WellKnownFolderName name) =>
            string.IsNullOrEmpty(mailbox) ? new FolderId(name) : new FolderId(name, new Mailbox(mailbox));

        private Folder Bind(FolderId id)
        {
            try { return Folder.Bind(exservices, id); }
            catch { return null; }
        }

        /// <summary>
        /// Finds or creates each level of folderPath (separated by \ or the system separator) under
        /// the folder whose UniqueId is parentFolderId, or under the mailbox root when it is empty.
        /// Returns the last folder, or null on failure.
        /// </summary>
        public Folder InitFolderPathID(string folderPath, string parentFolderId)
        {
            try
            {
                // An empty parent id starts at the root of the mailbox's message folders. Any
                // other value is taken as a folder's unique id.
                Folder folder = Folder.Bind(exservices, string.IsNullOrEmpty(parentFolderId) ? MailboxFolder(WellKnownFolderName.MsgFolderRoot) : new FolderId(parentFolderId));
                // Empty segments are dropped. For example, "Archive\\2020" finds or creates
                // "Archive" under the start folder, then "2020" under that.
                foreach (string name in folderPath.Split(new[] { '\\', Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // All child folders are read in one view. Names match ignoring case, and the
                    // first match is used.
                    Folder next = exservices.FindFolders(folder.Id, new FolderView(int.MaxValue)).FirstOrDefault(f => string.Equals(f.DisplayName, name, StringComparison.OrdinalIgnoreCase));
                    if (next == null)
                    {
                        next = new Folder(exservices) { DisplayName = name };
                        next.Save(folder.Id);
                    }
                    folder = next;
                }
                return folder;
            }
            catch
            {
                // Any failure returns null. Folders created before the failure stay in the
                // mailbox.
                return null;
            }
        }

        private static string Run(Action save)
        {
            // Success gives an empty string. A failure gives "Error: " followed by the exception
            // message.
            try { save(); return ""; }
            catch (Exception ex) { return "Error: " + ex.Message; }
        }

        private static MessageBody Body(string html, string text) =>
            !string.IsNullOrEmpty(html) ? new MessageBody(BodyType.HTML, html) : text != null ? new MessageBody(BodyType.Text, text) : null;

        /// <summary>
        /// DateTime.MinValue is treated as no date, so the field is left unset instead of sending
        /// that value.
        /// </summary>
        private static DateTime? Date(DateTime d) => d > DateTime.MinValue ? d : null;

        /// <summary>The message goes in as its MIME content (headers, bodies, attachments).</summary>
        public string ImportMailItems(FolderId folderId, MapiMessage message)
        {
            // A unique name per call lets concurrent imports use separate files. The file is
            // deleted in finally even when saving fails, and delete errors are ignored.
            string temp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eml");
            try
            {
                return Run(() =>
                {
                    message.Save(temp, SaveOptions.DefaultEml);
                    // The saved EML bytes are read back and stored as the item's MIME content.
                    new EmailMessage(exservices) { MimeContent = new MimeContent("UTF-8", File.ReadAllBytes(temp)) }.Save(folderId);
                });
            }
            finally
            {
                try { File.Delete(temp); } catch { }
            }
        }

        public string ImportContactItems(FolderId folderId, MapiContact c)
        {
            return Run(() =>
            {
                var contact = new Contact(exservices)
                {
                    Subject = c.Subject,
                    GivenName = c.NameInfo.GivenName,
                    Surname = c.NameInfo.Surname,
                    Initials = c.NameInfo.Initials,
                    NickName = c.NameInfo.Nickname,
                    CompanyName = c.ProfessionalInfo.CompanyName,
                    Department = c.ProfessionalInfo.DepartmentName,
                    JobTitle = c.ProfessionalInfo.Title,
                    SpouseName = c.PersonalInfo.SpouseName,
                    Birthday = Date(c.Events.Birthday),
                    WeddingAnniversary = Date(c.Events.WeddingAnniversary),
                    Body = Body(c.BodyHtml, c.Body)
                };
                // Given name and surname are joined with a space, skipping empty parts. For
                // example, "Ann" with no surname gives "Ann". When both are empty, the subject
                // becomes the display name.
                string name = string.Join(" ", new[] { contact.GivenName, contact.Surname }.Where(s => !string.IsNullOrEmpty(s)));
                contact.DisplayName = name != "" ? name : c.Subject;
                if (c.PersonalInfo.Children != null && c.PersonalInfo.Children.Length > 0) contact.Children = new StringList(c.PersonalInfo.Children);
                var mails = new[] { c.ElectronicAddresses.Email1, c.ElectronicAddresses.Email2, c.ElectronicAddresses.Email3 };
                // The indexes 0 to 2 are cast to EmailAddressKey, relying on the enum's order.
                // Only addresses with a value are set.
                for (int i = 0; i < 3; i++)
                    if (!string.IsNullOrEmpty(mails[i]?.EmailAddress)) contact.EmailAddresses[(EmailAddressKey)i] = new EmailAddress(mails[i].DisplayName, mails[i].EmailAddress);
                var t = c.Telephones;
                foreach (var p in new[] { (PhoneNumberKey.BusinessPhone, t.BusinessTelephoneNumber), (PhoneNumberKey.BusinessPhone2, t.Business2TelephoneNumber),
                    (PhoneNumberKey.HomePhone, t.HomeTelephoneNumber), (PhoneNumberKey.CarPhone, t.CarTelephoneNumber), (PhoneNumberKey.Pager, t.PagerTelephoneNumber),
                    (PhoneNumberKey.TtyTddPhone, t.TtyTddPhoneNumber), (PhoneNumberKey.BusinessFax, c.ElectronicAddresses.BusinessFax?.FaxNumber),
                    (PhoneNumberKey.HomeFax, c.ElectronicAddresses.HomeFax?.FaxNumber) })
                    if (!string.IsNullOrEmpty(p.Item2)) contact.PhoneNumbers[p.Item1] = p.Item2;
                var a = c.PhysicalAddresses;
                foreach (var p in new[] { (PhysicalAddressKey.Home, a.HomeAddress), (PhysicalAddressKey.Business, a.WorkAddress), (PhysicalAddressKey.Other, a.OtherAddress) })
                {
                    var x = p.Item2;
                    // An address is skipped when it is null or every one of its fields is empty.
                    if (x == null || new[] { x.Address, x.Street, x.City, x.StateOrProvince, x.PostalCode, x.Country }.All(string.IsNullOrEmpty)) continue;
                    // When Street is empty, the whole Address text is used as the street.
                    contact.PhysicalAddresses[p.Item1] = new PhysicalAddressEntry { Street = string.IsNullOrEmpty(x.Street) ? x.Address : x.Street, City = x.City, State = x.StateOrProvince, PostalCode = x.PostalCode, CountryOrRegion = x.Country };
                }
                contact.Save(folderId);
            });
        }

        public string ImportAppointmentItems(FolderId folderId, MapiCalendar c)
        {
            return Run(() =>
            {
                var a = new Appointment(exservices) { Subject = c.Subject, Location = c.Location, Start = c.StartDate, End = c.EndDate, Body = Body(c.BodyHtml, c.Body) };
                if (c.Attendees?.AppointmentRecipients != null)
                    foreach (MapiRecipient r in c.Attendees.AppointmentRecipients)
                        (r.RecipientType == MapiRecipientType.MAPI_CC ? a.OptionalAttendees : a.RequiredAttendees).Add(new Attendee(r.DisplayName, r.EmailAddress));
                // Saved with no invitations sent, so importing does not mail the attendees.
                a.Save(folderId, SendInvitationsMode.SendToNone);
            });
        }

        public string ImportTaskItems(FolderId folderId, MapiTask t)
        {
            // Dates equal to DateTime.MinValue are left unset.
            return Run(() => new Task(exservices) { Subject = t.Subject, Body = Body(t.BodyHtml, t.Body), StartDate = Date(t.StartDate), DueDate = Date(t.DueDate) }.Save(folderId));
        }

        public string ImportStickyNoteItems(FolderId folderId, MapiNote n)
        {
            // Saved as a message item whose class marks it as a sticky note.
            return Run(() => new EmailMessage(exservices) { ItemClass = "IPM.StickyNote", Subject = n.Subject, Body = Body(n.BodyHtml, n.Body) }.Save(folderId));
        }
    }
}
