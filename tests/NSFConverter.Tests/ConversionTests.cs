using Aspose.Email;
using Aspose.Email.Mapi;
using Domino;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorbeTo;
using TorbeTo.projects.NSFConverter;
using Xunit;

namespace NSFConverter.Tests
{
    public class ConversionTests
    {
        /// <summary>
        /// Sets the source fields that CreateMapiMessage reads, then converts the n-th entry of the
        /// view named by folder. Domino counts entries from 1, and the inbox test expects position
        /// 0 to give null.
        /// </summary>
        static MapiMessage Convert(sourceFileList source, string folder, int n, NotesMailItems items = null)
        {
            // A NotesMailItems passed in keeps its option flags, such as importtoGmail,
            // translate_cn_smtp and nscnList; only the source fields are overwritten.
            items = items ?? new NotesMailItems();
            items.notesDatabase = source.notesDatabase;
            items.exporter = source.exporter;
            items.tempPath = Path.GetTempPath();
            items.FolderName = folder;
            return items.CreateMapiMessage(source.notesDatabase.GetView(folder).AllEntries.GetNthEntry(n));
        }

        static MimeKit.MimeMessage SavedAsEml(MapiMessage message)
        {
            // The message goes through a saved EML file, so the assertions check what a MIME
            // reader parses rather than the in-memory MAPI fields.
            string path = Path.GetTempFileName();
            message.Save(path, SaveOptions.DefaultEml);
            return MimeKit.MimeMessage.Load(path);
        }

        static string Names(MimeKit.InternetAddressList list) => string.Join(", ", list.Mailboxes.Select(m => m.Name + " <" + m.Address + ">"));

        /// <summary>
        /// Opens the sample the same way the form does and expects exactly one source entry.
        /// </summary>
        static sourceFileList Open(string name)
        {
            var main = new MainForm();
            main.OpenNSFFile(Ui.Sample(name));
            return main.sourceFileListData.Single();
        }

        [Fact]
        public void MailKeepsItsHeadersBodiesInlineImageAndAttachment()
        {
            var ann = Open("ann.nsf");
            var logo = SavedAsEml(Convert(ann, "($Inbox)", 2, new NotesMailItems { importtoGmail = true }));
            Assert.Equal("New logo (HTML with inline image)", logo.Subject);
            Assert.Equal("Bob Stone <bob@example.com>", Names(logo.From));
            // The date is compared in UTC, so the check does not depend on the machine's time
            // zone.
            Assert.Equal(new System.DateTimeOffset(2024, 3, 2, 14, 0, 5, System.TimeSpan.Zero), logo.Date.ToUniversalTime());
            Assert.Contains("<b>new logo</b>", logo.HtmlBody);
            // The inline image must stay a separate part, and the HTML must point to it by its
            // Content-ID.
            var image = logo.BodyParts.OfType<MimeKit.MimePart>().Single(p => p.ContentType.MediaType == "image");
            Assert.Contains("cid:" + image.ContentId, logo.HtmlBody);

            var report = SavedAsEml(Convert(ann, "($Inbox)", 3));
            Assert.Equal("report.txt", report.Attachments.Single().ContentDisposition.FileName);
            Assert.Equal("eve@example.com", report.Bcc.Mailboxes.Single().Address);
            Assert.Null(Convert(ann, "($Inbox)", 0));
            var quoted = SavedAsEml(Convert(ann, "($Sent)", 2));
            Assert.Contains("<p style=\"color:navy\">The new price list is ready for Zenith.</p>", quoted.HtmlBody);
        }

        [Fact]
        public void ContactsAppointmentsAndTasksKeepTheirFields()
        {
            var ann = Open("ann.nsf");
            var contact = (MapiContact)Convert(ann, "($Contacts)", 1).ToMapiMessageItem();
            Assert.Equal("Stone", contact.NameInfo.Surname);
            Assert.Equal("Acme", contact.ProfessionalInfo.CompanyName);
            Assert.Equal("bob@example.com", contact.ElectronicAddresses.Email1.EmailAddress);

            var appointment = Convert(ann, "($Calendar)", 1);
            Assert.Equal("IPM.Appointment", appointment.MessageClass);
            var calendar = (MapiCalendar)appointment.ToMapiMessageItem();
            Assert.Equal("Room 4", calendar.Location);
            Assert.Equal(1, (calendar.EndDate - calendar.StartDate).TotalHours);

            var task = (MapiTask)Convert(ann, "($Tasks)", 1).ToMapiMessageItem();
            Assert.Equal("Send the price list", task.Subject);
            Assert.Equal(4, (task.DueDate - task.StartDate).Days);
        }

        [Fact]
        public void SavedNamePairsAreUsedInTranslationAndSurviveARestart()
        {
            var main = new MainForm();
            main.OpenNSFFile(Ui.Sample("ann.nsf"));
            var dialog = new SMTPConfigration { sourceFileListData = main.sourceFileListData, sqldata = main.sqldata };
            dialog.Show();
            var grid = Ui.Get<DataGridView>(dialog, "gridNames");
            DataGridViewRow ann = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "CN=Ann Lee/OU=Sales/O=Acme");
            Assert.Contains(grid.Rows.Cast<DataGridViewRow>(), r => (string)r.Cells[0].Value == "CN=Fay Wong/OU=Legal/O=Acme");
            ann.Cells[1].Value = "ann@example.com";
            Ui.Get<Button>(dialog, "buttonSave").PerformClick();

            Assert.Contains(dialog.nscnList, p => p.cn_address == "CN=Ann Lee/OU=Sales/O=Acme" && p.smtp_address == "ann@example.com");
            // A fresh SQLData reads the pairs back, which proves they were stored and were not
            // only held in the dialog.
            var restarted = new SQLData();
            restarted.Init();
            Assert.Contains(restarted.GetSTMPCNList(), p => p.cn_address == "CN=Ann Lee/OU=Sales/O=Acme" && p.smtp_address == "ann@example.com");

            // With translate_cn_smtp and the saved pairs, Ann's Notes name is replaced by her SMTP
            // address in To.
            var mail = SavedAsEml(Convert(main.sourceFileListData[0], "($Inbox)", 1, new NotesMailItems { translate_cn_smtp = true, nscnList = dialog.nscnList }));
            Assert.Equal("Ann Lee <ann@example.com>", Names(mail.To));
        }
    }
}
