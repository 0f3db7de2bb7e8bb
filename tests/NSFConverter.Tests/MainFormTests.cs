/*
 * Shows a MainForm, opens sample mail files with OpenNSFFile and checks the result: one tree node
 * per file, a folder list per file in sourceFileListData in opening order, and a dialog in place
 * of an entry for a file that is not a mail file. The third test runs ExportDataWindow through
 * Ui.Dialogs, answers the destination chooser and records the login window that opens next.
 */
using System.Linq;
using TorbeTo;
using Xunit;

namespace NSFConverter.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void OpenedFilesShowWithTheirFolders()
        {
            var main = new MainForm();
            main.Show();
            main.OpenNSFFile(Ui.Sample("ann.nsf"));
            main.OpenNSFFile(Ui.Sample("bulk.nsf"));

            // Top-level nodes carry the file names in the order the files were opened.
            Assert.Equal(new[] { "ann.nsf", "bulk.nsf" }, main.treeView.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => n.Text));
            var ann = main.sourceFileListData[0];
            Assert.Contains("Projects\\Acme", ann.FolderList.Select(f => f.FullPath));
            Assert.Equal(7, ann.FolderList.Count);
            // Every folder node, including the nested Projects\Acme, sits directly under the
            // file's root node.
            Assert.All(ann.FolderList, f => Assert.Same(ann.RootNode, f.TreeNode.Parent));
            Assert.Equal(35, main.sourceFileListData[1].FolderList.Single(f => f.FullPath == "($Inbox)").MessageCount);
            main.Close();
        }

        [Fact]
        public void AFileThatIsNoMailFileIsReportedAndLeftOut()
        {
            var main = new MainForm();
            main.Show();
            var dialogs = Ui.Dialogs(() => main.OpenNSFFile(Ui.Sample("notmail.nsf")));
            main.OpenNSFFile(Ui.Sample("ann.nsf"));

            Assert.Contains(dialogs, d => d.Contains("notmail.nsf"));
            // The rejected file adds no entry, so the later file is the only one.
            Assert.Equal("ann.nsf", Assert.Single(main.sourceFileListData).FileName);
            main.Close();
        }

        [Theory]
        [InlineData(0, "IMAPLogin")]
        [InlineData(1, "EWS_Office365Login")]
        public void ExportListsBothDestinationsAndOpensTheChosenLogin(int choice, string login)
        {
            var main = new MainForm();
            main.Show();
            string[] options = null;
            var dialogs = Ui.Dialogs(main.ExportDataWindow, f =>
            {
                // Any window other than the chooser is recorded and closed; here that is the login
                // window.
                if (f.Text != "Export to") { f.Close(); return; }
                var list = f.Controls.OfType<System.Windows.Forms.ListBox>().Single();
                options = list.Items.Cast<TorbeTo.projects.NSFConverter.ExportDataOption>().Select(o => o.ExportDesc).ToArray();
                list.SelectedIndex = choice;
                f.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
            });
            Assert.Equal(new[] { "Gmail / IMAP account", "Office 365 / Exchange mailbox" }, options);
            // The chooser is entry 0 and the login window is entry 1. Each entry starts with the
            // form's type name, which the login parameter matches.
            Assert.Equal(2, dialogs.Count);
            Assert.Contains(login, dialogs[1]);
            main.Close();
        }
    }
}
