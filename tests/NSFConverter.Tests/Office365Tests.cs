/*
 * Runs MigrateToOffice365 on the MainForm's opened files and tree, with EWS_STORE_DIR set to a new
 * temp folder, and then reads that folder. It expects one folder per mailbox, mail under a folder
 * named after the source file, and contacts, calendar and tasks at the mailbox root. Mailbox and
 * folder mappings are entered through dialogs that Ui.Dialogs answers. The test waits by pumping
 * messages until the migration button reads Completed.
 */
using Microsoft.Exchange.WebServices.Data;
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
    /// <summary>Runs against the EWS stand-in's mailbox store, in a folder of the test's own.</summary>
    public class Office365Tests
    {
        [Fact]
        public void MigrationImportsIntoThePairedMailboxWithRenamedFolders()
        {
            // A new folder for each run keeps files from earlier runs out of the counts below.
            string store = Path.Combine(Path.GetTempPath(), "ews" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("EWS_STORE_DIR", store);
            var main = new MainForm();
            main.OpenNSFFile(Ui.Sample("ann.nsf"));
            main.OpenNSFFile(Ui.Sample("bulk.nsf"));
            // Unchecking the node leaves the folder out of the migration; the check for the
            // missing Sent folder below confirms this.
            main.sourceFileListData[0].FolderList.Single(f => f.FullPath == "($Sent)").TreeNode.Checked = false;
            var service = new ExchangeService { Url = new Uri("https://exchange.example.com/EWS/Exchange.asmx"), Credentials = new WebCredentials("admin@example.com", "secret") };
            // The form shares the main form's file list and tree, so the check state set above and
            // the mailbox chosen below pass through the same objects.
            var form = new MigrateToOffice365
            {
                SoftwareAs = "Demo", sourceFileListData = main.sourceFileListData, treeView = main.treeView, MailBoxList = new[] { "admin@example.com", "ann@example.com" }.ToList(),
                defaultusername = "admin@example.com", exservices = service, _access_paramiter = new ixrenix_comman_api.AccessParameters(), tempPath = main.tempPath, sqldata = main.sqldata, nscnList = main.sqldata.GetSTMPCNList(),
            };
            form.Show();
            // button1 opens the mailbox mapping dialog. Choosing the second mailbox in its only
            // combo box and pressing OK pairs the first file with that mailbox.
            Ui.Dialogs(() => Ui.Get<Button>(form, "button1").PerformClick(), mapping =>
            {
                mapping.Controls.OfType<ComboBox>().Single().SelectedItem = "ann@example.com";
                mapping.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
            });
            Assert.Equal("ann@example.com", main.sourceFileListData[0].Mailbox);
            // Checking the box opens the folder rules grid, where the Projects row gets the target
            // name Work.
            Ui.Dialogs(() => Ui.Get<CheckBox>(form, "checkBoxMappingFolder").Checked = true, rules =>
            {
                rules.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Projects").Cells[1].Value = "Work";
                rules.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            });
            Ui.Get<Button>(form, "buttonMigration").PerformClick();
            // The migration completes while messages are pumped. If the button does not read
            // Completed within 120 seconds, a TimeoutException is thrown.
            Ui.Pump(() => Ui.Get<Button>(form, "buttonMigration").Text == "Completed", 120);

            string ann = Path.Combine(store, "ann@example.com");
            Assert.False(Directory.Exists(Path.Combine(ann, "ann", "Sent")));
            // The per-file Contacts folder stays empty, and the two contacts land in the
            // mailbox-level folder checked below.
            Assert.Empty(Directory.GetFiles(Path.Combine(ann, "ann", "Contacts")));
            var inbox = Directory.GetFiles(Path.Combine(ann, "ann", "Inbox")).Select(f => MimeKit.MimeMessage.Load(f)).ToList();
            Assert.Equal(new[] { "Quarter figures", "New logo (HTML with inline image)", "Report attached" }, inbox.OrderBy(m => m.Date).Select(m => m.Subject));
            Assert.Contains(inbox, m => m.From.Mailboxes.Any(a => a.Address == "bob@example.com") && m.HtmlBody.Contains("new logo"));
            Assert.Single(Directory.GetFiles(Path.Combine(ann, "ann", "Work")));
            // The renamed folder keeps its Acme subfolder.
            Assert.Single(Directory.GetFiles(Path.Combine(ann, "ann", "Work", "Acme")));
            Assert.Equal(2, Directory.GetFiles(Path.Combine(ann, "Contacts")).Length);
            Assert.Contains("Sales review", File.ReadAllText(Directory.GetFiles(Path.Combine(ann, "Calendar")).Single()));
            Assert.Contains("Send the price list", File.ReadAllText(Directory.GetFiles(Path.Combine(ann, "Tasks")).Single()));
            // The second file was never mapped, so it lands in the default user's mailbox.
            Assert.Equal(30, Directory.GetFiles(Path.Combine(store, "admin@example.com", "bulk", "Inbox")).Length);
            form.Close();
        }

        [Fact]
        public void MfaMigrationWithoutAServiceRunsToItsEndWhenTheTokenCallFails()
        {
            // No exservices is set and the login type is MFA, so the form has to get a token
            // itself; that call is expected to fail.
            Environment.SetEnvironmentVariable("EWS_STORE_DIR", Path.Combine(Path.GetTempPath(), "ews" + Guid.NewGuid().ToString("N")));
            var main = new MainForm();
            main.OpenNSFFile(Ui.Sample("ann.nsf"));
            var form = new MigrateToOffice365
            {
                SoftwareAs = "Demo", sourceFileListData = main.sourceFileListData, treeView = main.treeView, MailBoxList = new[] { "admin@example.com" }.ToList(), defaultusername = "admin@example.com",
                _access_paramiter = new ixrenix_comman_api.AccessParameters { _login_type = "MFA" }, tempPath = main.tempPath, sqldata = main.sqldata, nscnList = main.sqldata.GetSTMPCNList(),
            };
            form.Show();
            // The wait runs inside the Dialogs action, so error dialogs shown during the migration
            // are recorded and closed instead of blocking it.
            var shown = Ui.Dialogs(() =>
            {
                Ui.Get<Button>(form, "buttonMigration").PerformClick();
                Ui.Pump(() => Ui.Get<Button>(form, "buttonMigration").Text == "Completed", 30);
            });
            Assert.Contains(shown, d => d.Contains("Error acquiring access token"));
            form.Close();
        }

        [Fact]
        public void LoginChecksItsFieldsAndCannotReachTheHiddenServer()
        {
            var login = new EWS_Office365Login();
            login.Show();
            Ui.Get<RadioButton>(login, "guna2RadioButton1").Checked = true;
            var user = Ui.Get<TextBox>(login, "guna2TextBox1");
            var password = Ui.Get<TextBox>(login, "guna2TextBox2");
            // Each case leaves a field empty or gives a name without a domain, and expects a
            // dialog whose text contains the listed code.
            foreach (var (name, secret, message) in new[] { ("", "x", "7438"), ("admin@example.com", "", "7502"), ("admin", "x", "7556") })
            {
                user.Text = name;
                password.Text = secret;
                Assert.Contains(Ui.Dialogs(() => Ui.Call(login, "guna2Button1_Click")), d => d.Contains(message));
            }
            password.Text = "x";
            user.Text = "admin@example.com";
            var shown = new List<Form>();
            // With valid fields the handler tries to connect. Pumping stops at the first dialog,
            // which is recorded and closed.
            Ui.Dialogs(() => { Ui.Call(login, "guna2Button1_Click"); Ui.Pump(() => shown.Count > 0); }, f => { shown.Add(f); f.Close(); });
            // The attempt must be over and must have left error text behind.
            Assert.False(login.connecting_thread);
            Assert.NotEmpty(login.errormessage);
            login.Close();
        }
    }
}
