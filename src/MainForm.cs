/*
 * Keeps the main window, where Notes mail files are opened and exported. Each file picked in the
 * file dialog is read through its own Notes session into a sourceFileList. Each folder view of
 * that file becomes a checked child node under the file's node in treeView. The Export button asks
 * for a target, shows that target's login dialog, and opens the matching migration window only
 * when the login reports success. The file list, tree, temp folder, SQLData store and Product
 * object are created once here and passed by reference to every migration window, so each export
 * sees all files opened so far.
 */
using Domino;
using ixrenix_comman_api;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TorbeTo.projects.NSFConverter;

namespace TorbeTo
{
    /// <summary>
    /// The main window: opens Notes mail files, shows each file with its folders, and hands them
    /// with the SMTP name pairs to the chosen export window.
    /// </summary>
    public class MainForm : Form, SubformCallback
    {
        /// <summary>
        /// Files are only added to this list (in OpenNSFFile). The migration windows receive this
        /// same list instance.
        /// </summary>
        internal readonly List<sourceFileList> sourceFileListData = new List<sourceFileList>();
        /// <summary>
        /// Holds one root node per opened file with one checked child per folder. The migration
        /// windows receive this same control.
        /// </summary>
        internal readonly TreeView treeView = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
        /// <summary>
        /// Set up in the constructor, so GetSTMPCNList can be read at each export.
        /// </summary>
        internal readonly SQLData sqldata = new SQLData();
        /// <summary>
        /// A fixed subfolder of the user's temp folder. It is given to every sourceFileList and
        /// migration window.
        /// </summary>
        internal readonly string tempPath = Path.Combine(Path.GetTempPath(), "NSFConverter");
        private readonly Product pd = new Product();
        /// <summary>
        /// One instance for the window's lifetime, so the Office 365 sign-in state it holds carries
        /// over from one export to the next.
        /// </summary>
        private AccessParameters _access_paramiter = new AccessParameters();

        public MainForm()
        {
            Text = "NSF Converter";
            Size = new Size(640, 480);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.Add(NewButton("Open NSF files", OpenBrowseWindow));
            buttons.Controls.Add(NewButton("Export", ExportDataWindow));
            Controls.Add(treeView);
            Controls.Add(buttons);
            // Creating a folder that already exists does nothing, so starting the program again
            // does not fail here.
            Directory.CreateDirectory(tempPath);
            sqldata.Init();
        }

        private static Button NewButton(string text, Action action)
        {
            var button = new Button { Text = text, AutoSize = true };
            // The sender and event arguments are ignored, so one handler shape serves both
            // buttons.
            button.Click += (_, e) => action();
            return button;
        }

        public void OpenBrowseWindow()
        {
            // Files are opened one by one. A file that fails is reported inside OpenNSFFile, and
            // the files after it are still tried.
            using (var dialog = new OpenFileDialog { Filter = "Notes mail files (*.nsf)|*.nsf", Multiselect = true })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    foreach (string path in dialog.FileNames)
                        OpenNSFFile(path);
        }

        /// <summary>
        /// Opens one file through the Notes session; a file that cannot be opened is reported and
        /// left out.
        /// </summary>
        internal void OpenNSFFile(string path)
        {
            try
            {
                // A new session is created for each file.
                var session = new NotesSession();
                session.Initialize("");
                var source = new sourceFileList { FilePath = path, FileName = Path.GetFileName(path), tempPath = tempPath, Status = "Pending", FolderList = new List<clsFolderList>() };
                source.notesDatabase = session.GetDatabase("", path, false);
                source.exporter = session.CreateDXLExporter();
                source.RootNode = new TreeNode(source.FileName) { Checked = true };
                // Only views flagged as folders are listed. Other views of the database are
                // skipped.
                foreach (NotesView view in (object[])source.notesDatabase.Views)
                    if (view.IsFolder)
                    {
                        // FullPath is the view name, which SMTPConfigration later passes to
                        // GetView to reach the same folder.
                        var folder = new clsFolderList { folderInfo = view, FolderName = view.Name, FullPath = view.Name, MessageCount = view.AllEntries.Count };
                        // The node label shows the entry count, for example a view named Inbox
                        // with 12 entries is shown as "Inbox (12)".
                        folder.TreeNode = source.RootNode.Nodes.Add(view.Name + " (" + folder.MessageCount + ")");
                        folder.TreeNode.Checked = true;
                        source.FolderList.Add(folder);
                    }
                // The tree and the list change only after every folder has been read. An exception
                // earlier leaves both as they were.
                treeView.Nodes.Add(source.RootNode);
                source.RootNode.Expand();
                sourceFileListData.Add(source);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, path + "\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ExportDataWindow()
        {
            // The order matters: the choice is read back by index 0 below.
            var options = new List<ExportDataOption>
            {
                new ExportDataOption { ExportOption = "Gmail", ExportDesc = "Gmail / IMAP account" },
                new ExportDataOption { ExportOption = "Office365", ExportDesc = "Office 365 / Exchange mailbox" },
            };
            using (var dialog = new Form { Text = "Export to", Size = new Size(320, 180), StartPosition = FormStartPosition.CenterParent })
            {
                var list = new ListBox { Dock = DockStyle.Fill, DataSource = options, DisplayMember = "ExportDesc" };
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                dialog.Controls.Add(list);
                dialog.Controls.Add(ok);
                dialog.AcceptButton = ok;
                // Closing the dialog, or confirming with nothing selected, cancels the export.
                if (dialog.ShowDialog(this) != DialogResult.OK || list.SelectedItem == null)
                    return;
                ((ExportDataOption)list.SelectedItem).exportcheck = true;
            }
            // Only the chosen entry is marked, so an unmarked first entry means the second one was
            // picked.
            if (options[0].exportcheck)
                ExportGmailWindow();
            else
                ExportOffice365Window();
        }

        public void ExportGmailWindow()
        {
            var login = new IMAPLogin { StartPosition = FormStartPosition.CenterParent };
            login.ShowDialog(this);
            // The migration window opens only when the login sets connecting_thread; otherwise the
            // export ends silently.
            if (!login.connecting_thread)
                return;
            new MigrateToGmail
            {
                // nscnList is read from the store again at each export, so pairs saved since the
                // last export are included.
                SoftwareAs = "Demo", pd = pd, sourceFileListData = sourceFileListData, treeView = treeView,
                MailBoxList = login.MailBoxList, defaultusername = login.email_address, usertype = login.usertype,
                imapclientservices = login.imap_client, tempPath = tempPath, sqldata = sqldata, nscnList = sqldata.GetSTMPCNList(),
            }.ShowDialog(this);
        }

        public void ExportOffice365Window()
        {
            var login = new EWS_Office365Login { StartPosition = FormStartPosition.CenterParent };
            login.ShowDialog(this);
            if (!login.connecting_thread)
                return;
            new MigrateToOffice365
            {
                // Unlike the Gmail path, this window also gets the login's exservices and the
                // shared sign-in state.
                SoftwareAs = "Demo", pd = pd, sourceFileListData = sourceFileListData, treeView = treeView,
                MailBoxList = login.MailBoxList, defaultusername = login.username, usertype = login.usertype,
                exservices = login.exservices, _access_paramiter = _access_paramiter, tempPath = tempPath, sqldata = sqldata, nscnList = sqldata.GetSTMPCNList(),
            }.ShowDialog(this);
        }
    }
}
