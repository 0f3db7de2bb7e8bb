using MailKit;
using MailKit.Net.Imap;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorbeTo;
using TorbeTo.projects.NSFConverter;
using Xunit;

namespace NSFConverter.Tests
{
    /// <summary>Runs against the IMAP server that scripts/imap-server.sh starts.</summary>
    public class GmailTests
    {
        const string User = "demo@example.com", Password = "demo123";
        static readonly int Port = int.Parse(Environment.GetEnvironmentVariable("IMAP_PORT") ?? "1143");

        static IMAPLogin Login(string server, string user, string password, string port)
        {
            var login = new IMAPLogin();
            login.Show();
            Ui.Get<TextBox>(login, "txtimapserver").Text = server;
            Ui.Get<TextBox>(login, "txtimapport").Text = port;
            Ui.Get<TextBox>(login, "txtuname").Text = user;
            Ui.Get<TextBox>(login, "txtpwd").Text = password;
            return login;
        }

        [Fact]
        public void LoginConnectsAndNamesTheAccount()
        {
            var login = Login("127.0.0.1", User, Password, Port.ToString());
            Ui.Call(login, "cmdcon_Click");

            Assert.True(login.connecting_thread);
            Assert.Equal(new[] { User }, login.MailBoxList);
            Assert.Equal(User, login.email_address);
            Assert.Contains(login.imap_client.ListFolders(), f => f.Name == "INBOX");
        }

        [Fact]
        public void LoginClickedAgainWhileConnectingAddsTheAccountOnce()
        {
            var login = Login("127.0.0.1", User, Password, Port.ToString());
            var again = new Timer { Interval = 1 };
            again.Tick += (_, e) => { again.Stop(); Ui.Call(login, "cmdcon_Click"); };
            again.Start();
            Ui.Call(login, "cmdcon_Click");

            Assert.True(login.connecting_thread);
            Assert.Equal(new[] { User }, login.MailBoxList);
        }

        [Fact]
        public void LoginWithAWrongPasswordStaysOpenWithTheServersError()
        {
            var login = Login("127.0.0.1", User, "wrong", Port.ToString());
            Ui.Call(login, "cmdcon_Click");

            Assert.False(login.connecting_thread);
            Assert.Empty(login.MailBoxList);
            Assert.True(login.Visible);
            Assert.Contains("Authentication failed", Ui.Get<Label>(login, "lblerr").Text);
            login.Close();
        }

        [Fact]
        public void LoginChecksItsFieldsBeforeConnecting()
        {
            var cases = new[] { ("", User, Password, "_IMAP_ERR013"), ("127.0.0.1", "", Password, "_IMAP_ERR014"), ("127.0.0.1", User, "", "_IMAP_ERR015"), ("127.0.0.1", "demo", Password, "_IMAP_ERR016")};
            foreach (var (server, user, password, message) in cases)
            {
                var login = Login(server, user, password, Port.ToString());
                var dialogs = Ui.Dialogs(() => Ui.Call(login, "cmdcon_Click"));
                Assert.Contains(dialogs, d => d.Contains(message));
                Assert.Empty(login.MailBoxList);
                login.Close();
            }
        }

        [Fact]
        public void MigrationCopiesTheCheckedFoldersIntoTheAccount()
        {
            using (var imap = Connect())
                foreach (var folder in imap.GetFolders(imap.PersonalNamespaces[0]).Where(f => f.FullName.StartsWith("ann") || f.FullName.StartsWith("bulk")).OrderByDescending(f => f.FullName.Length))
                    folder.Delete();
            var main = new MainForm();
            main.OpenNSFFile(Ui.Sample("ann.nsf"));
            main.OpenNSFFile(Ui.Sample("bulk.nsf"));
            main.sourceFileListData[0].FolderList.Single(f => f.FullPath == "($Sent)").TreeNode.Checked = false;
            var form = Migrate(main);

            Assert.Equal(new[] { "Completed", "Completed" }, Ui.Get<ListView>(form, "objectListView1").Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
            var log = Log(form);
            Assert.Contains("Inbox,3,3", log);
            Assert.Contains("Inbox,35,30", log);
            using (var imap = Connect())
            {
                var names = imap.GetFolders(imap.PersonalNamespaces[0]).Select(f => f.FullName).ToList();
                Assert.Contains("ann/Projects/Acme", names);
                Assert.DoesNotContain("ann/Sent", names);
                Assert.Equal(new[] { "Quarter figures", "New logo (HTML with inline image)", "Report attached" }, Subjects(imap, "ann/Inbox"));
                Assert.Equal(new[] { "Acme contract" }, Subjects(imap, "ann/Projects/Acme"));
                Assert.Equal(30, Subjects(imap, "bulk/Inbox").Count);
                var inbox = imap.GetFolder("ann/Inbox");
                inbox.Open(FolderAccess.ReadOnly);
                var logo = inbox.GetMessage(1);
                Assert.Equal("bob@example.com", logo.From.Mailboxes.Single().Address);
                Assert.Contains("new logo", logo.HtmlBody);
                Assert.Contains(logo.BodyParts, p => p.ContentType.MediaType == "image");
                var report = inbox.GetMessage(2);
                Assert.Contains("Please find the report attached.", report.HtmlBody);
                Assert.Equal("Acme sales report\nQ1: 120 units\n", ((MimeKit.MimePart)report.Attachments.Single()).Content.Open().ReadToEnd());
            }
            form.Close();
        }

        [Fact]
        public void MigrationKeepsEachFoldersMessagesOutOfOtherFolders()
        {
            using (var imap = Connect())
            {
                foreach (var folder in imap.GetFolders(imap.PersonalNamespaces[0]).Where(f => f.FullName.StartsWith("ann")).OrderByDescending(f => f.FullName.Length))
                    folder.Delete();
                // The account already holds ann/Projects as a folder that only holds folders.
                imap.GetFolder(imap.PersonalNamespaces[0]).Create("ann", true).Create("Projects", false);
            }
            var main = new MainForm();
            main.OpenNSFFile(Ui.Sample("ann.nsf"));
            var form = Migrate(main);

            // ann/Projects takes no messages, so its one message is not counted and the file is not Completed.
            Assert.Contains("Projects,1,0", Log(form));
            Assert.Contains("Projects\\Acme,1,1", Log(form));
            Assert.Equal("Failed", main.sourceFileListData.Single().Status);
            using (var imap = Connect())
            {
                Assert.Equal(new[] { "Re: Quarter figures", "Price list (quoted-printable HTML)" }, Subjects(imap, "ann/Sent"));
                Assert.Equal(new[] { "Acme contract" }, Subjects(imap, "ann/Projects/Acme"));
            }
            form.Close();
        }

        [Fact]
        public void MigrationPutsOnlyAFolderTheServerRefusesUnderInbox()
        {
            using (var imap = Connect())
                foreach (var folder in imap.GetFolders(imap.PersonalNamespaces[0]).Where(f => f.FullName.StartsWith("scratch") || f.FullName.StartsWith("INBOX/")).OrderByDescending(f => f.FullName.Length))
                    folder.Delete();
            // The server refuses a folder named "tmp" at any level.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), file = Path.Combine(dir, "scratch.nsf");
            Directory.CreateDirectory(dir);
            File.WriteAllText(file, "<notesdatabase><folder name=\"tmp\"><document><item name=\"Form\"><text>Memo</text></item><item name=\"Subject\"><text>Scratch</text></item>" +
                "</document></folder><folder name=\"Later\"><document><item name=\"Form\"><text>Memo</text></item><item name=\"Subject\"><text>Filed later</text></item></document></folder></notesdatabase>");
            var main = new MainForm();
            main.OpenNSFFile(file);
            var form = Migrate(main);

            using (var imap = Connect())
            {
                var names = imap.GetFolders(imap.PersonalNamespaces[0]).Select(f => f.FullName).ToList();
                Assert.DoesNotContain(names, n => n.StartsWith("INBOX/Inbox"));
                Assert.Equal(new[] { "Filed later" }, Subjects(imap, "scratch/Later"));
                // Its items go to the nearest folder that could be made, not to a cut-down name.
                Assert.Equal(new[] { "Scratch" }, Subjects(imap, "INBOX/scratch"));
            }
            form.Close();
        }

        static MigrateToGmail Migrate(MainForm main)
        {
            var login = Login("127.0.0.1", User, Password, Port.ToString());
            Ui.Call(login, "cmdcon_Click");
            var form = new MigrateToGmail
            {
                SoftwareAs = "Demo", sourceFileListData = main.sourceFileListData, treeView = main.treeView, MailBoxList = login.MailBoxList,
                defaultusername = login.email_address, imapclientservices = login.imap_client, tempPath = main.tempPath, sqldata = main.sqldata, nscnList = main.sqldata.GetSTMPCNList(),
            };
            form.Show();
            Ui.Get<Button>(form, "buttonMigration").PerformClick();
            Ui.Pump(() => main.sourceFileListData.All(s => s.Status != "Pending" && s.Status != "Running") && Ui.Get<Button>(form, "buttonCancel").Text == "Exit", 120);
            return form;
        }

        static List<string> Log(MigrateToGmail form) =>
            Ui.Get<ListView>(form, "fastObjectListView1").Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();

        static ImapClient Connect()
        {
            var imap = new ImapClient();
            imap.Connect("127.0.0.1", Port, MailKit.Security.SecureSocketOptions.None);
            imap.Authenticate(User, Password);
            return imap;
        }

        static List<string> Subjects(ImapClient imap, string name)
        {
            var folder = imap.GetFolder(name);
            folder.Open(FolderAccess.ReadOnly);
            return folder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject).ToList();
        }
    }

    static class StreamText
    {
        public static string ReadToEnd(this Stream stream) => new StreamReader(stream).ReadToEnd();
    }
}
