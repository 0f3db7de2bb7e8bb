/*
 * Imports mail from Notes databases into folders of an IMAP account from a Windows form. On load,
 * each source gets a target mailbox and is listed. The import button runs LoadData on a
 * BackgroundWorker. LoadData walks each source's folder list and keeps folders whose tree node is
 * checked. For each one it creates the matching IMAP folder path through InitFolderPathID and
 * CreateFolder, converts each view entry to a MapiMessage, and appends it through
 * ImportToImapServer and ImportMailItems via a temporary EML file. The worker and the UI thread
 * share cancel_process, CurrentFolder, tempLog and import_failed, and every control change made
 * from the worker goes through Invoke.
 */
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using BrightIdeasSoftware;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Domino;
using Aspose.Email;
using MetroFramework.Controls;
using System.Data.SQLite;

namespace TorbeTo.projects.NSFConverter
{
    public partial class MigrateToGmail : Form
    {
        [DllImport("Gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(
        int nLeftRect,     // x-coordinate of upper-left corner
        int nTopRect,      // y-coordinate of upper-left corner
        int nRightRect,    // x-coordinate of lower-right corner
        int nBottomRect,   // y-coordinate of lower-right corner
        int nWidthEllipse, // width of ellipse
        int nHeightEllipse // height of ellipse
        );
        /// <summary>
        /// Compared with "Demo" in LoadData, where it caps the number of entries tried per folder.
        /// </summary>
        public string SoftwareAs { get; set; }
        public TorbeTo.Product pd { get; set; }
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Set by the Cancel button on the UI thread and read by LoadData on the worker thread
        /// between folders and between entries.
        /// </summary>
        private bool cancel_process = false;
        /// <summary>
        /// Used for every folder check, creation, selection, subscription and append during the
        /// import.
        /// </summary>
        public ImapClient imapclientservices { get; set; }
        /// <summary>
        /// Mailbox that Load gives to a source whose file name matches no MailBoxList entry.
        /// </summary>
        public string defaultusername { get; set; }
        public string usertype { get; set; }
        /// <summary>
        /// Sources shown in the upper list and imported in list order; each carries its Notes
        /// database, converter settings, folder list and status.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        public string tempPath { get; set; }
        /// <summary>
        /// Its checked nodes below the roots choose which folders are imported; BuildTreeNodeList
        /// flattens it and CheckFolderForSave searches the result.
        /// </summary>
        public System.Windows.Forms.TreeView treeView { get; set; }
        /// <summary>
        /// Candidate mailbox addresses that Load matches against source file names.
        /// </summary>
        public List<string> MailBoxList { get; set; }
        public bool connecting_thread { get; set; }
        /// <summary>
        /// CN-to-SMTP mappings handed to each folder's converter; replaced from the mapping form
        /// when that form returns a non-empty list.
        /// </summary>
        public List<NSSMTPCN> nscnList { get; set; }
        public SQLData sqldata { get; set; }
        ImapFolderInfoCollection folderInfoColl;

        /// <summary>
        /// Target folder for the folder being imported, set in LoadData and read by
        /// ImportToImapServer and ImportMailItems.
        /// </summary>
        ImapFolderInfo CurrentFolder;
        /// <summary>
        /// Flat list of the tree's nodes below the roots, filled once in Load.
        /// </summary>
        List<TreeNode> ListTreeNode = new List<TreeNode>();


        private string rootFolder = "Inbox";
        sourceFileList CurrentSource = null;
        private string foldername = "";
        string DestinationStoreName = "";
        private bool IgnoreMetafile = true;
        string SourceOSTPath = "";
        /// <summary>
        /// Set by CreateFolder when a segment fails, so that the next pass rebuilds the path under
        /// Inbox.
        /// </summary>
        private bool prefixInbox = false;
        /// <summary>
        /// Reset for each source and set by any caught failure while importing it; the final status
        /// step turns it into Failed.
        /// </summary>
        private bool import_failed = false;

        /// <summary>
        /// Copied from the checkbox at the start of each run and passed to each folder's converter.
        /// </summary>
        private bool translate_cn_smtp;

        Domino.NotesSession currentNotesSession = null;
        NotesMailItems notesMailItems;

        public MigrateToGmail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// While LoadData runs it renames this button to Cancel; otherwise it reads Exit and closes
        /// the form. Cancel only sets the flag. LoadData checks the flag before each folder and
        /// each entry, so the message being appended still finishes. The current source and every
        /// remaining source are then marked Cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (buttonCancel.Text == "Cancel")
            {
                cancel_process = true;
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Runs LoadData on a new BackgroundWorker so the form stays responsive. LoadData itself
        /// disables this button once it starts. No completion handler is attached, so LoadData
        /// catches its own errors and restores the controls itself.
        /// </summary>
        private void buttonMigration_Click(object sender, EventArgs e)
        {
            try
            {
                var worker = new BackgroundWorker();
                worker.DoWork += this.LoadData;
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
            }
        }

        List<savingLogProgress> MessageLog = null;
        /// <summary>
        /// Log row of the folder being imported, shared with the UI-thread delegates that add and
        /// refresh it.
        /// </summary>
        savingLogProgress tempLog = null;

        /// <summary>
        /// Picks a target mailbox for each source that has none, after first marking it Pending.
        /// The part of its file name before the first '@' (or the whole name) is compared, ignoring
        /// case, with the part before '@' of each MailBoxList entry. For example, a file name
        /// "jdoe@x" gives "jdoe", which matches an entry whose local part is "JDoe". Entries with
        /// no '@' have an empty local part and match only an empty name. With no match, the source
        /// gets defaultusername.
        /// </summary>
        private void MigrateToGmail_Load(object sender, EventArgs e)
        {
            try
            {
                foreach (sourceFileList File in sourceFileListData)
                {
                    if (string.IsNullOrEmpty(File.Mailbox))
                    {
                        try
                        {
                            File.Status = "Pending";
                            bool mainUser = false;
                            string nsfFile = File.FileName;
                            string[] ntFileEmailArray = nsfFile.Split(new char[] { '@' });
                            if (ntFileEmailArray.Count() > 1)
                            {
                                nsfFile = ntFileEmailArray[0];
                            }
                            foreach (string mailUser in MailBoxList)
                            {
                                try
                                {
                                    string oldUser = "";
                                    string[] tempMailUser = mailUser.Split(new char[] { '@' });
                                    if (tempMailUser.Count() > 1)
                                    {
                                        oldUser = tempMailUser[0];
                                    }
                                    if (nsfFile.ToLower() == oldUser.ToLower())
                                    {
                                        mainUser = true;
                                        File.Mailbox = mailUser;
                                        break;
                                    }
                                }
                                catch { }
                            }
                            if (!mainUser)
                            {
                                File.Mailbox = defaultusername;
                            }
                        }
                        catch { }
                    }
                }
            }
            catch
            {

            }
            // Sources are listed only after the mailbox pass, so the Mailbox column shows the
            // chosen address. The node list is built once here, so nodes added to the tree later
            // are never searched, but Checked is read live from the same node objects.
            objectListView1.AddObjects(sourceFileListData);
            foreach (TreeNode node in this.treeView.Nodes)
            {
                BuildTreeNodeList(ListTreeNode, node);
            }
        }

        /// <summary>
        /// Adds every descendant of Node depth first, each parent before its children, but not Node
        /// itself. The tree's root nodes therefore never enter the list, and CheckFolderForSave
        /// returns false for their paths.
        /// </summary>
        public void BuildTreeNodeList(List<TreeNode> Nodes, TreeNode Node)
        {
            foreach (TreeNode TN in Node.Nodes)
            {
                Nodes.Add(TN);
                BuildTreeNodeList(Nodes, TN);
            }
        }


        /// <summary>
        /// Creates each level of folderPath on the server one segment at a time and returns the
        /// info of the deepest folder. It returns null if anything outside the per-segment handling
        /// throws. Segments are joined with the server's delimiter: "Store\Inbox\Sent" with
        /// delimiter "/" checks and creates "Store", then "Store/Inbox", then "Store/Inbox/Sent".
        /// FolderType is not read.
        /// </summary>
        private ImapFolderInfo CreateFolder(string folderPath, string FolderType)
        {
            try
            {
                int retry = 0;
                // Replace is case-sensitive and hits every occurrence, so "INBOX" anywhere, even
                // inside a longer name, becomes "Inbox", while "inbox" is left alone.
                folderPath = folderPath.Replace("INBOX", "Inbox");
                ImapFolderInfo fi = null;
                string CompletePath = "";
                // givenPath keeps the path from before the character clean-up below, so each
                // restart rebuilds the full path from it.
                string givenPath = folderPath;
                bool restart = true;
                prefixInbox = false;
                while (restart)
                {
                    restart = false;
                    if (prefixInbox)
                    {
                        folderPath = "Inbox" + @"\" + givenPath;
                    }
                    // Forward slashes become spaces and square brackets are dropped before
                    // splitting, so only backslashes separate levels; "A/B\[C]" becomes the two
                    // levels "A B" and "C".
                    folderPath = folderPath.Replace("/", " ");
                    folderPath = folderPath.Replace("[", "");
                    folderPath = folderPath.Replace("]", "");
                    // Cleared on every pass so that a restart does not keep segments from the
                    // failed attempt.
                    CompletePath = "";
                    try
                    {
                        foreach (string path in folderPath.Split(new[] { @"\", "/" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            try
                            {
                                if (!string.IsNullOrEmpty(path))
                                {
                                    CompletePath += path;
                                    if (!imapclientservices.ExistFolder(CompletePath))
                                    {
                                        imapclientservices.CreateFolder(CompletePath);
                                    }
                                    // The delimiter follows each segment, so CompletePath ends
                                    // with one delimiter here and the next segment nests under it.
                                    CompletePath += imapclientservices.Delimiter;
                                }
                            }
                            catch (Exception ex)
                            {
                                // The first six segment failures (retry 0 to 5) restart the whole
                                // given path with one Inbox prefix. A later failure drops that
                                // segment and moves on to the next, so its items go to the parent.
                                if (retry <= 5)
                                {
                                    retry++;
                                    // prefixInbox is cleared at each call, so a later folder is
                                    // built under Inbox only if its own path fails.
                                    prefixInbox = true;
                                    restart = true;
                                    break;
                                }
                                else
                                {
                                    retry++;
                                    CompletePath = CompletePath.Substring(0, CompletePath.Length - path.Length);
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
                // Removes the last character, which is the trailing delimiter when that delimiter
                // is one character long. If no segment was added, CompletePath is empty, Substring
                // throws, and the outer catch returns null.
                folderPath = CompletePath.Substring(0, CompletePath.Length - 1);
                // GetFolderInfo supplies the Name that SelectFolder and AppendMessage later use to
                // address this folder.
                if (imapclientservices.ExistFolder(folderPath))
                {
                    fi = imapclientservices.GetFolderInfo(folderPath);
                }
                else
                {
                    imapclientservices.CreateFolder(folderPath);
                    fi = imapclientservices.GetFolderInfo(folderPath);
                }
                return fi;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the folder for folderpath from CreateFolder. If that yields null or throws, it
        /// falls back to the entry of folderInfoColl named exactly "Inbox". If folderInfoColl is
        /// null or has no such entry, the result is null and LoadData skips that folder's messages.
        /// </summary>
        private ImapFolderInfo InitFolderPathID(string folderpath, string folderType)
        {
            ImapFolderInfo fi = null;
            try
            {
                fi = CreateFolder(folderpath, folderType);
                if (fi == null && folderInfoColl != null)
                {
                    foreach (ImapFolderInfo foldinInfo in folderInfoColl)
                    {
                        if (foldinInfo.Name == "Inbox")
                        {
                            fi = foldinInfo;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (folderInfoColl != null)
                {
                    foreach (ImapFolderInfo foldinInfo in folderInfoColl)
                    {
                        if (foldinInfo.Name == "Inbox")
                        {
                            fi = foldinInfo;
                            break;
                        }
                    }
                }
            }
            return fi;

        }

        /// <summary>
        /// Appends each non-empty backslash-separated part of append to sourcePath with a single
        /// backslash; "Store" and "\Inbox\\Work" give "Store\Inbox\Work". A null or empty append
        /// returns sourcePath unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                foreach (string path in append.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!string.IsNullOrEmpty(path))
                    {
                        sourcePath = sourcePath + @"\" + path;
                    }
                }
            }
            return sourcePath;
        }

        /// <summary>
        /// Deletes the files, then the subdirectories if recursive is set, then the directory
        /// itself, ignoring each failure so one locked file does not stop the rest. It returns
        /// false only when the directory is missing or a check throws. True means the directory
        /// existed, not that it is gone, because the final non-recursive Directory.Delete throws
        /// while anything remains, and that exception is ignored.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                    return false;

                try
                {
                    foreach (var file in Directory.GetFiles(folderPath))
                    {
                        try
                        {
                            (new FileInfo(file)).Delete();
                        }
                        catch
                        { }
                    }
                }
                catch
                { }

                if (recursive)
                {
                    try
                    {
                        foreach (var directory in Directory.GetDirectories(folderPath))
                        {
                            try
                            {
                                EraseDirectory(directory, recursive);
                            }
                            catch
                            { }
                        }
                    }
                    catch
                    { }
                }
                try
                {
                    Directory.Delete(folderPath);
                }
                catch { }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Splits on both separators and returns the last non-empty part: "Store\Inbox/Work" gives
        /// "Work", and a path made only of separators gives null.
        /// </summary>
        public string GetLastPathSegment(string path)
        {
            return path.Split(new[] { @"\", "/" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
        }

        /// <summary>
        /// Runs on the worker thread. Every control access goes through buttonMigration.Invoke when
        /// InvokeRequired. Invoke waits for the UI thread, so each delegate sees the current i,
        /// message and tempLog. The checkbox is read once here, and its group box stays disabled
        /// until the run ends.
        /// </summary>
        private void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Cleared at each start so that a Cancel from the previous run does not stop this one.
            cancel_process = false;
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke(new MethodInvoker(delegate
                {
                    objectListView1.Enabled = false;
                    buttonCancel.Text = "Cancel";
                    groupBoxEmailTranslate.Enabled = false;
                    if (checkBoxCNAddress.Checked)
                    {
                        translate_cn_smtp = true;
                    }
                    else
                    {
                        translate_cn_smtp = false;
                    }
                }));
            }
            else
            {
                objectListView1.Enabled = false;
                buttonCancel.Text = "Cancel";
                groupBoxEmailTranslate.Enabled = false;
                if (checkBoxCNAddress.Checked)
                {
                    translate_cn_smtp = true;
                }
                else
                {
                    translate_cn_smtp = false;
                }
            }
            // With no sources, the method goes straight to the final block that restores Exit and
            // re-enables the controls.
            if (sourceFileListData.Count > 0)
            {
                try
                {
                    foreach (sourceFileList sofList in sourceFileListData)
                    {
                        // import_failed is reset per source, so one source's failures do not mark
                        // the next one Failed.
                        MessageLog = new List<savingLogProgress>();
                        import_failed = false;

                        DestinationStoreName = sofList.FileName;
                        FolderList = sofList.FolderList;
                        CurrentSource = sofList;
                        // The destination root is the source file name with every ".nsf" removed
                        // (case-sensitive), and it overwrites the FileName set just above;
                        // "D:\mail\jdoe.nsf" becomes "jdoe".
                        var storeName = Path.GetFileName(sofList.FilePath);
                        storeName = storeName.Replace(".nsf", "");
                        DestinationStoreName = storeName;
                        NotesViewEntryCollection viewEntries = null;
                        // A null FolderList or a pending cancel skips straight to the status
                        // update, which then sets Cancel or Completed.
                        if (FolderList != null && !cancel_process)
                        {
                            if (buttonMigration.InvokeRequired)
                            {
                                buttonMigration.Invoke(new MethodInvoker(delegate
                                {
                                    buttonMigration.Enabled = false;
                                    sofList.Status = "Running";
                                }));
                            }
                            else
                            {
                                buttonMigration.Enabled = false;
                                sofList.Status = "Running";
                            }
                            try
                            {
                                foreach (clsFolderList fl in FolderList)
                                {
                                    bool SaveItem = false;
                                    if (fl.TreeNode != null)
                                    {
                                        // A folder is skipped if it has no tree node, or if its
                                        // node is unchecked or missing from ListTreeNode.
                                        SaveItem = CheckFolderForSave(fl.TreeNode.FullPath);
                                    }
                                    if (SaveItem && !cancel_process)
                                    {
                                        int counter = 0;
                                        // A new converter per folder carries the source's
                                        // database, exporter, DXL option, temp path and CN-to-SMTP
                                        // settings into CreateMapiMessage.
                                        notesMailItems = new NotesMailItems();
                                        notesMailItems.notesDatabase = CurrentSource.notesDatabase;
                                        notesMailItems.exporter = CurrentSource.exporter;
                                        notesMailItems.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                        notesMailItems.tempPath = tempPath;
                                        notesMailItems.FolderName = fl.FullPath;
                                        notesMailItems.translate_cn_smtp = translate_cn_smtp;
                                        notesMailItems.nscnList = nscnList;
                                        notesMailItems.importtoGmail = true;

                                        // The IMAP path is the folder's FullPath with the source
                                        // path and all '(', ')' and '$' removed. If FullPath is
                                        // the source path followed by "\($Sent)", this leaves
                                        // "\Sent", and the destination becomes "jdoe\Sent". A
                                        // folder whose path ends up empty is skipped.
                                        string parentfolderpath = fl.FullPath;
                                        parentfolderpath = parentfolderpath.Replace(CurrentSource.FilePath, "");
                                        parentfolderpath = parentfolderpath.Replace("(", "");
                                        parentfolderpath = parentfolderpath.Replace(")", "");
                                        parentfolderpath = parentfolderpath.Replace("$", "");
                                        if (!String.IsNullOrEmpty(parentfolderpath))
                                        {
                                            string destinationPath = PathCombine(DestinationStoreName, parentfolderpath);
                                            // Every "Top of Personal Folders\" level is removed,
                                            // so its children sit directly under the store name.
                                            destinationPath = destinationPath.Replace(@"Top of Personal Folders\", "");
                                            destinationPath = destinationPath.Replace(@"Top of Personal Folders\", "");
                                            // When CurrentFolder is null or a cancel is pending,
                                            // this folder's messages are skipped without marking
                                            // the source Failed.
                                            CurrentFolder = InitFolderPathID(destinationPath, "");
                                            if (CurrentFolder != null && !cancel_process)
                                            {
                                                try
                                                {
                                                    // ImportMailItems appends to CurrentFolder by name, so
                                                    // a failed selection leaves no earlier folder in its
                                                    // place.
                                                    imapclientservices.SelectFolder(CurrentFolder.Name);
                                                    imapclientservices.SubscribeFolder(imapclientservices.CurrentFolder.Name);
                                                }
                                                catch (Exception ex)
                                                {
                                                    Console.WriteLine(ex.Message);
                                                }
                                                try
                                                {
                                                    counter = 0;
                                                    foldername = fl.FullPath;
                                                    // GetView gets the unmodified FullPath, parentheses
                                                    // and '$' included. A missing view leaves counter at
                                                    // 0, so a log row showing zero items is still added
                                                    // and nothing is imported.
                                                    Domino.NotesView view = CurrentSource.notesDatabase.GetView(fl.FullPath);
                                                    if (view != null)
                                                    {
                                                        viewEntries = view.AllEntries;
                                                        if (viewEntries != null)
                                                        {
                                                            counter = viewEntries.Count;
                                                        }
                                                    }
                                                    // This object becomes the lower list's row for the
                                                    // folder; its saved count is raised per appended
                                                    // message and the row is refreshed each time.
                                                    tempLog = new savingLogProgress();
                                                    tempLog.mailbox_name = DestinationStoreName;
                                                    tempLog.folder_path = parentfolderpath;
                                                    tempLog.loaded_message_count = counter;
                                                    tempLog.saved_message_count = 0;
                                                    if (buttonMigration.InvokeRequired)
                                                    {
                                                        buttonMigration.Invoke(new MethodInvoker(delegate
                                                        {
                                                            // Maximum is counter + 1 because the loop index runs
                                                            // from 0 to counter inclusive and is written to
                                                            // Value.
                                                            progressBar1.Maximum = counter + 1;
                                                            toolStripStatusL1.Text = "Loading Message :" + parentfolderpath;
                                                            if (tempLog != null)
                                                            {
                                                                fastObjectListView1.AddObject(tempLog);
                                                                fastObjectListView1.RefreshObject(tempLog);
                                                                fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                            }
                                                        }));
                                                    }
                                                    else
                                                    {
                                                        progressBar1.Maximum = counter + 1;
                                                        toolStripStatusL1.Text = "Loading Message :" + parentfolderpath;
                                                        if (tempLog != null)
                                                        {
                                                            fastObjectListView1.AddObject(tempLog);
                                                            fastObjectListView1.RefreshObject(tempLog);
                                                            fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                        }
                                                    }
                                                    // The loop runs counter + 1 times, with i from 0 to
                                                    // counter passed to GetNthEntry. An entry that
                                                    // converts to null is neither counted nor marked
                                                    // Failed.
                                                    if (counter > 0)
                                                    {
                                                        for (int i = 0; i <= counter; i++)
                                                        {
                                                            // When SoftwareAs is "Demo", the loop stops once i
                                                            // passes 30, so at most 31 entries (i = 0 to 30) are
                                                            // tried per folder.
                                                            if (SoftwareAs == "Demo" && i > 30)
                                                            {
                                                                break;
                                                            }
                                                            // A cancel does not break the loop; the remaining
                                                            // indexes are simply skipped.
                                                            if (!cancel_process)
                                                            {

                                                                try
                                                                {
                                                                    NotesViewEntry currentdocument = viewEntries.GetNthEntry(i);
                                                                    MapiMessage message = notesMailItems.CreateMapiMessage(currentdocument);
                                                                    if (message != null)
                                                                    {
                                                                        ImportToImapServer(message.MessageClass, message);
                                                                        // A failed append throws past this line, so only
                                                                        // appended items are counted.
                                                                        tempLog.saved_message_count++;
                                                                        if (buttonMigration.InvokeRequired)
                                                                        {
                                                                            buttonMigration.Invoke(new MethodInvoker(delegate
                                                                            {
                                                                                progressBar1.Value = i;
                                                                                if (message.Subject != null)
                                                                                {
                                                                                    toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                                }
                                                                                if (tempLog != null)
                                                                                {
                                                                                    fastObjectListView1.RefreshObject(tempLog);
                                                                                }
                                                                            }));
                                                                        }
                                                                        else
                                                                        {
                                                                            if (message.Subject != null)
                                                                            {
                                                                                toolStripStatusL1.Text = "Saving Message " + i.ToString() + "/" + counter.ToString() + ": ( " + message.Subject + " )";
                                                                            }
                                                                            if (tempLog != null)
                                                                            {
                                                                                fastObjectListView1.RefreshObject(tempLog);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch
                                                                {
                                                                    // One failing entry marks the source Failed, but the
                                                                    // loop goes on with the next entry.
                                                                    import_failed = true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                    import_failed = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                import_failed = true;
                            }
                        }
                        // Cancel takes precedence over Failed, and Failed over Completed; the row
                        // is refreshed so the Status column shows the result.
                        if (buttonMigration.InvokeRequired)
                        {
                            buttonMigration.Invoke(new MethodInvoker(delegate
                            {
                                if (cancel_process)
                                {
                                    sofList.Status = "Cancel";
                                }
                                else if (import_failed)
                                {
                                    sofList.Status = "Failed";
                                }
                                else
                                {
                                    sofList.Status = "Completed";
                                }
                                objectListView1.RefreshObject(sofList);
                            }));
                        }
                        else
                        {
                            if (cancel_process)
                            {
                                sofList.Status = "Cancel";
                            }
                            else if (import_failed)
                            {
                                sofList.Status = "Failed";
                            }
                            else
                            {
                                sofList.Status = "Completed";
                            }
                            objectListView1.RefreshObject(sofList);
                        }
                    }

                    // After all sources, the button is re-enabled and the progress bar reset. This
                    // status text is the same whatever each source's Status became; per-source
                    // outcomes stay in the upper list.
                    if (buttonMigration.InvokeRequired)
                    {
                        buttonMigration.Invoke(new MethodInvoker(delegate
                        {
                            buttonMigration.Enabled = true;
                            progressBar1.Value = 0;
                            toolStripStatusL1.Text = "Gmail or IMAP Account Import process has been completed successfully";
                        }));
                    }
                    else
                    {
                        buttonMigration.Enabled = true;
                        progressBar1.Value = 0;
                        toolStripStatusL1.Text = "Gmail or IMAP Account Import process has been completed successfully";
                    }
                }
                catch
                {

                }
            }
            // Reached whether or not there were sources, and also after an error in the source
            // loop is caught. It returns the button to Exit and re-enables the source list and the
            // CN option.
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke(new MethodInvoker(delegate
                {
                    buttonCancel.Text = "Exit";
                    groupBoxEmailTranslate.Enabled = true;
                    objectListView1.Enabled = true;
                }));
            }
            else
            {
                buttonCancel.Text = "Exit";
                groupBoxEmailTranslate.Enabled = true;
                objectListView1.Enabled = true;
            }
        }

        /// <summary>
        /// Every message class takes the same path to ImportMailItems, and nothing happens when
        /// CurrentFolder is null. Exceptions are rethrown so that LoadData's per-entry catch marks
        /// the source Failed.
        /// </summary>
        private void ImportToImapServer(string itemType, MapiMessage message)
        {
            try
            {
                if (CurrentFolder != null)
                {
                    try
                    {
                        if (itemType == "IPF.Note" || itemType == "IPM.Note")
                        {
                            ImportMailItems(message);
                        }
                        else
                        {
                            ImportMailItems(message);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw;
                    }



                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the message as EML to a temporary file and appends that file to the server. Any
        /// failure is printed to the console and rethrown to the caller.
        /// </summary>
        private void ImportMailItems(MapiMessage message)
        {
            try
            {
                // The file sits directly under tempPath, joined with a backslash, with a name such
                // as "temp3F2A9C01.eml" from GetFormNumber.
                string temp_name = tempPath + @"\temp" + GetFormNumber() + ".eml";
                message.Save(temp_name, SaveOptions.DefaultEml);

                try
                {
                    // The message is appended to this folder's target, whatever the client has
                    // selected. The temp file is deleted after the append call, failed or not.
                    if (CurrentFolder != null)
                    {
                        if (CurrentFolder.Name != null)
                        {
                            imapclientservices.AppendMessage(CurrentFolder.Name, temp_name);
                        }
                    }
                    File.Delete(temp_name);
                }
                catch (Exception ex2)
                {
                    File.Delete(temp_name);
                    throw;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Folds the 16 bytes of a new GUID into one 32-bit value by XOR-ing its four 4-byte words.
        /// The value is returned as upper-case hex without leading zeros, one to eight characters
        /// long.
        /// </summary>
        public string GetFormNumber()
        {
            Byte[] bytes = Guid.NewGuid().ToByteArray();
            var i = BitConverter.ToUInt32(bytes, 0) ^
                    BitConverter.ToUInt32(bytes, 4) ^
                    BitConverter.ToUInt32(bytes, 8) ^
                    BitConverter.ToUInt32(bytes, 12);
            return i.ToString("X");
        }

        /// <summary>
        /// Returns the Checked state of the first node in ListTreeNode whose FullPath equals
        /// fullpath exactly, or false when none matches; later nodes with the same path are never
        /// looked at.
        /// </summary>
        private bool CheckFolderForSave(string fullpath)
        {
            bool save = false;
            foreach (var node in ListTreeNode)
            {
                if (node.FullPath == fullpath)
                {
                    if (node.Checked)
                    {
                        save = true;
                        break;
                    }
                    else
                    {
                        save = false;
                        break;
                    }
                }
            }
            return save;
        }

        /// <summary>
        /// Opens the CN-to-SMTP mapping form modally with the sources and SQL data. On close, its
        /// list replaces nscnList only when it holds at least one entry, so closing with an empty
        /// or null list keeps the current mapping. LoadData hands nscnList to each folder's
        /// converter.
        /// </summary>
        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SMTPConfigration SMTPConfigrationfrm = new SMTPConfigration();
            SMTPConfigrationfrm.sourceFileListData = sourceFileListData;
            SMTPConfigrationfrm.sqldata = this.sqldata;
            SMTPConfigrationfrm.StartPosition = FormStartPosition.CenterParent;
            SMTPConfigrationfrm.FormClosed += (_, arg) =>
            {
                if (SMTPConfigrationfrm.nscnList != null)
                {
                    if (SMTPConfigrationfrm.nscnList.Count > 0)
                    {
                        nscnList = SMTPConfigrationfrm.nscnList;
                    }
                }
            };
            SMTPConfigrationfrm.ShowDialog();
        }


    }
}
