/*
 * Maps each source Notes database to a destination mailbox and then copies the entries of its
 * checked folders into that mailbox over Exchange Web Services. On load, every source without a
 * mailbox is matched by name against MailBoxList, falling back to defaultusername; clicking the
 * list, pressing Enter or the mapping button opens EWS_Mapping, whose result is written back into
 * the row. "Import Now" runs LoadData on a BackgroundWorker, which for each source builds an
 * O365_Lib, resolves the target folder through getFolderPath, converts each view entry to a MAPI
 * message and routes it by message class to a contact, calendar, task, sticky-note or mail import.
 * Progress and log rows reach the UI through Invoke, ReportingMessage calls RefreshTokan on every
 * report so an MFA token can be renewed mid-run, and ews_refresh and cancel_process are the flags
 * the worker polls.
 */
using BrightIdeasSoftware;
using Domino;
using MetroFramework;
using MetroFramework.Controls;
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace TorbeTo.projects.NSFConverter
{
    using Aspose.Email.Mapi;
    using ixrenix_comman_api;

    public partial class MigrateToOffice365 : Form
    {
        #region  " classes/constructors/components/declare variables"
        /// <summary>
        /// Carries login type, current mailbox, token expiry and an EWS service; RefreshTokan reads
        /// it and replaces its service or credentials, and LoadData hands it to each new O365_Lib.
        /// </summary>
        public ixrenix_comman_api.AccessParameters _access_paramiter { get; set; }
        /// <summary>
        /// Compared with "Demo" in LoadData: when equal, the item loop breaks once b exceeds 30, so
        /// at most indices 0 through 30 of each folder are processed.
        /// </summary>
        public string SoftwareAs { get; set; }
        public TorbeTo.Product pd { get; set; }

        /// <summary>
        /// Reassigned to the current source's FolderList at the start of each source in LoadData;
        /// the folder loop walks this property rather than the source itself.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        /// <summary>
        /// Mailbox given on load to any unmapped source whose name matches no entry of MailBoxList;
        /// it is used as is, even if null or empty.
        /// </summary>
        public string defaultusername { get; set; }
        public string usertype { get; set; }
        /// <summary>
        /// Passed unchanged to each NotesMailItems that LoadData creates for a folder.
        /// </summary>
        public string tempPath { get; set; }
        /// <summary>
        /// Passed to each NotesMailItems together with translate_cn_smtp; replaced only when the
        /// SMTP configuration dialog closes with a non-empty list.
        /// </summary>
        public List<NSSMTPCN> nscnList { get; set; }
        /// <summary>
        /// Only handed on to the SMTP configuration dialog opened from the link label.
        /// </summary>
        public SQLData sqldata { get; set; }

        /// <summary>
        /// Its nodes are flattened into ListTreeNode on load; a folder is migrated only if the node
        /// with the same FullPath is checked.
        /// </summary>
        public System.Windows.Forms.TreeView treeView { get; set; }
        /// <summary>
        /// One row per source file, shown in objectListView1; Mailbox and Status are changed in
        /// place on these objects, so RefreshObject must follow for the list to redraw them.
        /// </summary>
        public List<sourceFileList> sourceFileListData { get; set; }
        /// <summary>
        /// Candidate destination addresses: load-time matching compares their text before the first
        /// "@", and the mapping dialog is opened or its result applied only while the list is
        /// non-empty.
        /// </summary>
        public List<string> MailBoxList { get; set; }
        public bool connecting_thread { get; set; }
        /// <summary>
        /// Source being migrated: its database, exporter and body-extraction setting feed each
        /// NotesMailItems, and its FilePath is stripped from folder paths.
        /// </summary>
        private sourceFileList CurrentSource;
        /// <summary>
        /// Set by the Cancel button while a run is active; LoadData resets it on start and checks
        /// it before each source, folder, item and upload retry, so a run stops at the next check
        /// rather than at once.
        /// </summary>
        private bool cancel_process = false;
        #region  "Spirce Classes"
        /// <summary>
        /// Non-null only while the mapping dialog is open: ColumnMapping opens a dialog only when
        /// this is null, and the dialog's FormClosed handler sets it back to null.
        /// </summary>
        private ixrenix_comman_api.EWS_Mapping szFrmMapping;
        /// <summary>
        /// EWS connection shared with each O365_Lib; if null when LoadData starts it is taken from
        /// _access_paramiter, or else RefreshTokan is run to build one.
        /// </summary>
        public Microsoft.Exchange.WebServices.Data.ExchangeService exservices { get; set; }
        private Microsoft.Exchange.WebServices.Data.Folder CurrentFolder = null;
        private Domino.NotesSession currentNotesSession;
        private NotesMailItems notesMailItems;
        private bool IgnoreMetafile = true;
        /// <summary>
        /// Copied from checkBoxCNAddress on the UI thread at the start of LoadData, while the box's
        /// group is disabled, so the value holds for the whole run.
        /// </summary>
        private bool translate_cn_smtp;
        /// <summary>
        /// Mailbox of the source being migrated; passed to each new O365_Lib.
        /// </summary>
        private string currentmailbox = "";
        private Microsoft.Exchange.WebServices.Data.Folder ContactCurrentFolder;
        private Microsoft.Exchange.WebServices.Data.Folder CalendarCurrentFolder;
        private Microsoft.Exchange.WebServices.Data.Folder TaskCurrentFolder;
        private Microsoft.Exchange.WebServices.Data.Folder NotesCurrentFolder;
        #endregion
        /// <summary>
        /// Flat list of every descendant of the tree's root nodes, built on load; the root nodes
        /// themselves are not added, only their children at any depth.
        /// </summary>
        private List<TreeNode> ListTreeNode = new List<TreeNode>();
        /// <summary>
        /// Source file name without ".nsf"; it becomes the first segment of each target folder path
        /// and the mailbox name of each log row.
        /// </summary>
        private string DestinationStoreName = "";
        /// <summary>
        /// Builds the controls, then clips panelDesktop to a rectangle with 4-pixel rounded corners
        /// through the GDI call declared below.
        /// </summary>
        public MigrateToOffice365()
        {
            InitializeComponent();
            try { panelDesktop.Region = System.Drawing.Region.FromHrgn(CreateRoundRectRgn(0, 0, panelDesktop.Width, panelDesktop.Height, 4,4)); }
            catch (TypeLoadException) { } // Mono: no Gdi32 / no CreateRoundRectRgn in libgdiplus, so square corners

        }
        /// <summary>
        /// Auto-maps unmapped sources, then shows all sources and flattens the folder tree; mapping
        /// comes first so the rows appear with their chosen mailboxes. Errors for one source are
        /// swallowed and the next is tried.
        /// </summary>
        private void MigrateToOffice365_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                foreach (sourceFileList data in sourceFileListData)
                {
                    // Only rows with no mailbox yet are matched; rows that already have one keep
                    // it and their Status is left as it was.
                    if (string.IsNullOrEmpty(data.Mailbox))
                    {
                        try
                        {
                            data.Status = "Pending";
                            bool gotmatch = false;
                            // A file name with an "@" is compared only by the text before the
                            // first "@"; without one the whole name is used. For example a name
                            // "sales@x" becomes "sales".
                            string username = data.FileName;
                            string[] usernameParts = username.Split('@');
                            if (usernameParts.Count() > 1)
                            {
                                username = usernameParts[0];
                            }
                            foreach (string mbx in MailBoxList)
                            {
                                try
                                {
                                    // An entry without "@" leaves mailbox empty, so it never
                                    // matches a non-empty name; with one, only the text before the
                                    // first "@" is compared, ignoring case, so "sales" matches
                                    // "SALES@x" and that full entry is stored.
                                    string mailbox = "";
                                    string[] mailboxParts = mbx.Split('@');
                                    if (mailboxParts.Count() > 1)
                                    {
                                        mailbox = mailboxParts[0];
                                    }
                                    if (username.ToLower() == mailbox.ToLower())
                                    {
                                        gotmatch = true;
                                        data.Mailbox = mbx;
                                        break;
                                    }
                                }
                                catch
                                {

                                }
                            }
                            // With no match the row gets defaultusername; the first match in list
                            // order wins when several entries share the same local part.
                            if (!gotmatch)
                            {
                                data.Mailbox = defaultusername;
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
            objectListView1.AddObjects(sourceFileListData);
            // Flattening starts from each root node so CheckFolderForSave can look up any folder
            // by FullPath without walking the tree.
            foreach (TreeNode item in treeView.Nodes)
            {
                BuildTreeNodeList(ListTreeNode, item);
            }
        }

        #endregion

        #region "events and module"
        /// <summary>
        /// Depth-first, pre-order: each child is appended before its own children, and the starting
        /// node itself is never added.
        /// </summary>
        public void BuildTreeNodeList(List<TreeNode> Nodes, TreeNode Node)
        {
            foreach (TreeNode item in Node.Nodes)
            {
                Nodes.Add(item);
                BuildTreeNodeList(Nodes, item);
            }
        }



        /// <summary>
        /// While LoadData runs the button reads "Cancel" and only raises the flag, leaving the
        /// worker to finish its current step; with any other caption the form closes.
        /// </summary>
        private void buttonCancel_Click(System.Object sender, System.EventArgs e)
        {
            if (buttonCancel.Text == "Cancel")
            {
                cancel_process = true;
                return;
            }
            Close();
        }



        /// <summary>
        /// Returns the first source whose FilePath equals the argument exactly; with no match it
        /// returns a new empty sourceFileList, so a miss is never signalled by null.
        /// </summary>
        public sourceFileList getSourceFileNode(string filepath)
        {
            sourceFileList match = new sourceFileList();

            foreach (sourceFileList item in sourceFileListData)
            {
                try
                {
                    if (item.FilePath == filepath)
                    {
                        match = item;
                        break;
                    }


                }
                catch
                {
                }
            }

            return match;
        }

        /// <summary>
        /// Sets Mailbox on every source whose FilePath equals source, not just the first, and
        /// redraws each changed row; nothing happens while MailBoxList is empty.
        /// </summary>
        public void ChangeMappingField(string source, string destination)

        {
            if (MailBoxList.Count > 0)
            {
                foreach (sourceFileList item in sourceFileListData)
                {
                    if (item.FilePath == source)
                    {
                        item.Mailbox = destination;
                        objectListView1.RefreshObject(item);
                    }
                }

            }
        }
        // **********  internal functions  (start)  ***** //

        public void ColumnMapping()
        {
            // If nothing is selected the first row is selected, so Enter or the button works
            // without an earlier click on a row.
            if (objectListView1.Items.Count > 0)
            {
                if (objectListView1.SelectedItem == null)
                {
                    objectListView1.Items[0].Selected = true;
                    objectListView1.Select();
                }
                if (objectListView1.SelectedItem != null)
                {

                    // The first column shows FilePath and subitem 1 shows Mailbox, in the column
                    // order set in the designer; these two values seed the dialog.
                    string src = objectListView1.SelectedItem.Text;
                    string dst = objectListView1.SelectedItem.SubItems[1].Text;
                    // Opens only when a path is shown, mailboxes exist and no mapping dialog is
                    // already open, which blocks a second dialog from a repeated click.
                    if (src != "" && MailBoxList.Count > 0 && szFrmMapping == null)
                    {
                        sourceFileList sObjfile = getSourceFileNode(src);

                        szFrmMapping = new EWS_Mapping();
                        szFrmMapping.Owner = this;
                        szFrmMapping.CurrentNSFFile = src;
                        szFrmMapping.OutlookMappingText = dst;
                        szFrmMapping.MailBoxList = MailBoxList;
                        szFrmMapping.exservices = exservices;
                        szFrmMapping.StartPosition = FormStartPosition.CenterParent;
                        // On close the new mailbox is applied only if the dialog reports
                        // changeAction, then szFrmMapping is cleared so a later click can open
                        // another dialog, and the form is enabled again.
                        szFrmMapping.FormClosed += (_, arg) =>
                        {
                            if (szFrmMapping != null)
                            {
                                if (szFrmMapping.changeAction)
                                {
                                    ChangeMappingField(szFrmMapping.CurrentNSFFile, szFrmMapping.OutlookMappingText);
                                }
                            }
                            szFrmMapping = null;
                            Enabled = true;
                        };
                        // ShowDialog blocks until the dialog closes, and the FormClosed handler
                        // has already run when it returns.
                        szFrmMapping.ShowDialog();
                    }
                }

            }
        }
        // **********  internal functions  (end)  ***** //
        private void objectListView1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter maps the selected row, the same as a click or the mapping button.
            if (e.KeyChar == Convert.ToChar(Keys.Return))
            {
                ColumnMapping();
            }

        }
        #endregion

        /// <summary>
        /// Any click in the list opens the mapping dialog for the selected row, or for the first
        /// row if none is selected.
        /// </summary>
        private void objectListView1_Click(object sender, EventArgs e)
        {
            ColumnMapping();
        }

        #region " Loading data process"

        /// <summary>
        /// Strict on both ends: a time equal to start or end returns false, as does any case where
        /// start is not before end.
        /// </summary>
        private bool IsBetween(DateTime toTest, DateTime start, DateTime end)
        {
            return start < toTest && toTest < end;
        }
        /// <summary>
        /// Returns the Checked state of the first node in ListTreeNode whose FullPath equals the
        /// path, and false if no node matches or the list is empty.
        /// </summary>
        private bool CheckFolderForSave(string fullpath)
        {
            bool CheckNode = false;
            foreach (TreeNode item in ListTreeNode)
            {
                if (item.FullPath == fullpath)
                {
                    if (item.Checked) { CheckNode = true; break; }
                    else { CheckNode = false; break; }

                }
                else { CheckNode = false; continue; }
            }
            return CheckNode;
        }
        /// <summary>
        /// Splits append on backslashes and joins each non-empty segment onto sourcePath with
        /// Path.Combine, so leading, trailing or doubled separators vanish. For example "sales" and
        /// "\Inbox\\Sub" give segments "", "Inbox", "", "Sub" and the result "sales\Inbox\Sub". An
        /// empty sourcePath yields just the joined segments, and a null or empty append returns
        /// sourcePath unchanged.
        /// </summary>
        private string PathCombine(string sourcePath, string append)
        {
            if (!string.IsNullOrEmpty(append))
            {
                string[] sourceAppend = append.Split('\\');
                foreach (string item in sourceAppend)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        sourcePath = Path.Combine(sourcePath, item);
                    }
                }
            }
            return sourcePath;
        }
        #region "Erase Directory"
        /// <summary>
        /// Deletes the files in the folder, then, if recursive, each subfolder by calling itself,
        /// then the folder itself. Each file, subfolder and final delete failure is swallowed, so
        /// true only means the folder existed and no outer exception escaped, not that it is gone;
        /// false comes back when the folder does not exist.
        /// </summary>
        public static bool EraseDirectory(string folderPath, bool recursive)
        {
            try
            {

                // Check if the given folderPath is a directory or not
                if (Directory.Exists(folderPath) == false)
                {
                    return false;
                }


                try
                {
                    string[] files = Directory.GetFiles(folderPath);
                    foreach (string file in files)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        {
                        }
                    }

                }
                catch
                {
                }
                if (recursive)
                {
                    try
                    {
                        string[] folders = Directory.GetDirectories(folderPath);
                        // Invoke the funtion recursively to delete all the folder
                        foreach (string folder in folders)
                        {
                            try
                            {
                                EraseDirectory(folder, recursive);
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // Delete the folder
                try
                {
                    Directory.Delete(folderPath);
                }
                catch
                {
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Splits on both separator kinds and drops empty parts, so "a\b/c/" gives "c"; an empty or
        /// separator-only path gives null.
        /// </summary>
        public string GetLastPathSegment(string path)
        {
            return path.Split(new string[] { "\\", "/" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
        }
        /// <summary>
        /// Acts only when _access_paramiter is set and its login type is "MFA". With an existing
        /// service it renews the token when less than 10 minutes remain; without one it obtains a
        /// token and builds a new service. Being async void, callers cannot await it, which is why
        /// LoadData polls ews_refresh instead.
        /// </summary>
        private async void RefreshTokan()
        {
            string TokanStatus = "Please wait ....";
            double timespan = 0;
            DateTime current_time = DateTime.Now;
            if (_access_paramiter != null)
            {
                if (_access_paramiter._login_type == "MFA")
                {
                    if (_access_paramiter.exservices != null)
                    {
                        try
                        {
                            // Status text and minutes left are computed from the expiry before any
                            // renewal. For example an expiry 8.5 minutes away gives "(Minute
                            // :8.5)" and, being under 10, triggers a renewal; if reading the
                            // expiry throws, timespan stays 0 and a renewal is also attempted.
                            TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                            timespan = (_access_paramiter.session_expire_time.LocalDateTime.Subtract(current_time)).TotalMinutes;
                            TokanStatus = TokanStatus + " (Minute :" + timespan.ToString() + ")";
                        }
                        catch
                        {
                        }
                        try
                        {
                            if (timespan < 10)
                            {
                                // Raised while the renewal runs so LoadData, which spins on this
                                // flag, waits for it.
                                ews_refresh = true;
                                // ReportingMessage calls this method from the worker thread, so
                                // the label update is marshalled to the UI thread when needed.
                                if (labelTokan.InvokeRequired)
                                {
                                    labelTokan.Invoke((MethodInvoker)(() =>
                                    {
                                        labelTokan.Text = "Please wait -- refresh access token";

                                    }));
                                }
                                else
                                {
                                    labelTokan.Text = "Please wait -- refresh access token";
                                }
                                if (_access_paramiter != null)
                                {
                                    try
                                    {
                                        Microsoft.Identity.Client.AuthenticationResult result = null;
                                        try
                                        {
                                            // A non-null result installs a new bearer credential
                                            // on the existing service and copies that service to
                                            // the form. If the awaited task does not finish at
                                            // once, the rest of the method resumes later, possibly
                                            // on another thread, after the caller has already
                                            // continued.
                                            result = await _access_paramiter.RefreshAccessToken(result, _access_paramiter);

                                            if (result != null)
                                            {
                                                _access_paramiter.exservices.Credentials = new OAuthCredentials(result.AccessToken);
                                                exservices = _access_paramiter.exservices;
                                            }
                                            if (labelTokan.InvokeRequired)
                                            {
                                                labelTokan.Invoke((MethodInvoker)(() =>
                                                {
                                                    labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;

                                                }));
                                            }
                                            else
                                            {
                                                labelTokan.Text = "Refresh tokan Successfully: " + _access_paramiter.authResult.Account.Username;
                                            } 
                                            ews_refresh = false;
                                        }
                                        catch (MsalException msalex)
                                        {
                                            labelTokan.Text = "Error acquiring access token: " + msalex.Message;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        labelTokan.Text = e.Message;

                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            labelTokan.Text = e.Message;
                        }
                        // The label ends with the status computed before renewal, replacing the
                        // success or error text set above.
                        if (labelTokan.InvokeRequired)
                        {
                            labelTokan.Invoke((MethodInvoker)(() =>
                            {
                                labelTokan.Text = TokanStatus;

                            }));
                        }
                        else
                        {
                            labelTokan.Text = TokanStatus;
                        }
                        return;
                    }
                    // No service exists yet: a token is obtained and a new service built from it.
                    try
                    {
                        if (labelTokan.InvokeRequired)
                        {
                            labelTokan.Invoke((MethodInvoker)(() =>
                            {
                                labelTokan.Text = "Please wait -- refresh access token";

                            }));
                        }
                        else
                        {
                            labelTokan.Text = "Please wait -- refresh access token";
                        }
                        if (_access_paramiter == null)
                        {
                            _access_paramiter = new AccessParameters();
                        }
                        try
                        {

                            Microsoft.Identity.Client.AuthenticationResult result = null;

                            try
                            {
                                // ews_refresh is cleared once the token calls end, whether or not
                                // they throw. LoadData polls this flag before it starts.
                                ews_refresh = true;
                                // The client application built here only serves the account lookup
                                // at the end; the token itself comes from _access_paramiter's own
                                // methods, with "common" recorded as its tenant type.
                                PublicClientApplicationOptions PublicClientApplicationOptions = new PublicClientApplicationOptions();
                                PublicClientApplicationOptions.ClientId = _access_paramiter.ClientId;
                                PublicClientApplicationOptions.TenantId = _access_paramiter.TenantId;
                                string ttype = "common";
                                _access_paramiter.Tenant_type = ttype;
                                var PublicClientApplication = PublicClientApplicationBuilder.CreateWithApplicationOptions(PublicClientApplicationOptions)
                               .WithAuthority(AzureCloudInstance.AzurePublic, ttype, true).Build();


                                // _delete_action selects GetAccessToken instead of
                                // RefreshAccessToken. Reading .Result blocks this thread until the
                                // task ends, and a failure arrives wrapped in AggregateException,
                                // which the MsalException handler does not match, so it reaches
                                // the outer handler after the finally block clears ews_refresh.
                                if (_access_paramiter._delete_action)
                                {
                                    result = _access_paramiter.GetAccessToken(_access_paramiter).Result;
                                }
                                else
                                {
                                    result = _access_paramiter.RefreshAccessToken(result, _access_paramiter).Result;
                                }


                                var accounts = PublicClientApplication.GetAccountsAsync().Result;
                            }
                            catch (MsalException msalex)
                            {
                                System.Windows.Forms.MessageBox.Show("Error acquiring access token: " + msalex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                            finally
                            {
                                ews_refresh = false;
                            }

                            try
                            {
                                if (result != null)
                                {
                                    // Points a new service at the Office 365 EWS endpoint with a
                                    // bearer credential; the X-AnchorMailbox header names the
                                    // signed-in account so requests are routed to its mailbox.
                                    _access_paramiter.exservices = new ExchangeService();
                                    _access_paramiter.exservices.Url = new Uri("https://outlook.office365.com/EWS/Exchange.asmx");
                                    _access_paramiter.exservices.Credentials = new OAuthCredentials(result.AccessToken);
                                    _access_paramiter.exservices.HttpHeaders.Add("X-AnchorMailbox", result.Account.Username);
                                    Mailbox admin = new Mailbox(result.Account.Username);
                                    try
                                    {
                                        // Listing the root folders checks the connection; only
                                        // when it succeeds is the timeout raised to 900000 ms, 15
                                        // minutes. On failure the error is shown and the service
                                        // is still kept with its default timeout.
                                        FolderView view = new FolderView(Int32.MaxValue);
                                        _access_paramiter.exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                                        _access_paramiter.exservices.Timeout = 900000;
                                    }
                                    catch (Exception ex)
                                    {
                                        System.Windows.Forms.MessageBox.Show(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    }
                                }
                            }
                            catch (MsalException msalex)
                            {
                                System.Windows.Forms.MessageBox.Show("Error acquiring access token: " + msalex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            }
                        }
                        catch (Exception e)
                        {
                            System.Windows.Forms.MessageBox.Show(e.Message);
                        }

                        // Publishing the service to the form and to the current O365_Lib lets a
                        // folder copy already in progress use the new credentials.
                        if (_access_paramiter.exservices != null)
                        {
                            exservices = _access_paramiter.exservices;
                            if (o365_Lib != null)
                            {
                                o365_Lib.exservices = exservices;
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show(e.Message);
                    }
                    // Status is rebuilt after the new token so the label shows the fresh expiry
                    // and minutes left.
                    try
                    {
                        TokanStatus = _access_paramiter.currentmailbox + " Tokan Expire Time : " + _access_paramiter.session_expire_time.LocalDateTime.ToString();
                        timespan = (_access_paramiter.session_expire_time.LocalDateTime.Subtract(current_time)).TotalMinutes;
                        TokanStatus = TokanStatus + " (Minute :" + timespan.ToString() + ")";
                    }
                    catch
                    {
                    }

                    if (labelTokan.InvokeRequired)
                    {
                        labelTokan.Invoke((MethodInvoker)(() =>
                        {
                            labelTokan.Text = TokanStatus;
                        }));
                    }
                    else
                    {
                        labelTokan.Text = TokanStatus;
                    }
                }
            }
        }

        /// <summary>
        /// Runs a token check on every report, then updates the status text (a null message keeps
        /// the old one), the progress bar and the log row. The bar moves only when index is above 0
        /// and below Maximum: with Maximum 101 for 100 items, index 100 is shown but 101 would be
        /// ignored. All errors are swallowed so reporting never stops the copy.
        /// </summary>
        private void ReportingMessage(string message, int index, savingLogProgress tempLog)
        {

            try
            {
                // RefreshTokan is not awaited: its synchronous part runs here and any awaited
                // renewal finishes later.
                RefreshTokan();
                if (toolStripStatusL1.InvokeRequired)
                {
                    toolStripStatusL1.Invoke((MethodInvoker)(() =>
                    {
                        if (message != null)
                        {
                            toolStripStatusL1.Text = message;
                            toolStripStatusL1.Refresh();
                        }
                        if (index > 0)
                        {
                            if (progressBar1.Maximum > index)
                            {
                                progressBar1.Value = index;
                            }
                        }
                        if (tempLog != null)
                        {
                            fastObjectListView1.RefreshObject(tempLog);
                        }
                    }));
                }
                else
                {
                    if (message != null)
                    {
                        toolStripStatusL1.Text = message;
                        toolStripStatusL1.Refresh();
                    }
                    if (index > 0)
                    {
                        if (progressBar1.Maximum > index)
                        {
                            progressBar1.Value = index;
                        }
                    }
                    if (tempLog != null)
                    {
                        fastObjectListView1.RefreshObject(tempLog);
                    }

                }
            }
            catch
            {
            }
        }
        #region "Global Variable GetFolderPath"
        /// <summary>
        /// Set to FolderMapping.ini under the local application data folder when folder mapping is
        /// checked, and handed to the mapping dialog.
        /// </summary>
        private string MappingPath = "";
        private string SourceOSTPath = "";
        /// <summary>
        /// Source-to-destination replacement rules, filled from folder path segments and edited in
        /// the mapping dialog; getFolderPath applies them in list order while checkBoxMappingFolder
        /// is checked.
        /// </summary>
        private List<MappingFolderReplace> _mappingFolders = new List<MappingFolderReplace>();
        /// <summary>
        /// Holds the FullPath of the folder currently being copied.
        /// </summary>
        private string foldername = "";
        #endregion
        /// <summary>
        /// Applies each rule as a plain substring replacement in list order, so a later rule sees
        /// earlier results and a rule for "Mail" also changes "Mailbox". It then removes the two
        /// root folder names and rebuilds the path from the remaining non-empty segments. For
        /// example "sales\Top of Personal Folders\($Drafts)" with a rule "($Drafts)" to "Drafts"
        /// becomes "sales\Drafts".
        /// </summary>
        private string getFolderPath(string folderPath)
        {
            try
            {

                try
                {
                    if (checkBoxMappingFolder.Checked)
                    {
                        if (_mappingFolders != null)
                        {
                            if (_mappingFolders.Count > 0)
                            {
                                foreach (MappingFolderReplace folder in _mappingFolders)
                                {
                                    if (!string.IsNullOrEmpty(folder.source_folder))
                                    {
                                        folderPath = folderPath.Replace(folder.source_folder, folder.destination_folder);
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }

                folderPath = folderPath.Replace("Top of Personal Folders", "");



                folderPath = folderPath.Replace("Top of Information Store", "");
                // Splitting with empty entries removed keeps the stripped root names from leaving
                // doubled separators, and starting from an empty path makes the first segment the
                // root of the result.
                string[] fld = folderPath.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                string newfolder = "";
                foreach (string x in fld)
                {
                    newfolder = PathCombine(newfolder, x);
                } 
                return newfolder;
            }
            catch
            {
            }



            // Reached only when an exception escapes the block above; the path is returned with
            // whatever replacements had already been made.
            return folderPath;
        }
        #region "SAVING PROCESS"
        #region "internal variables for saving PST,MBOX,EML"

        /// <summary>
        /// Created anew for each source in LoadData, bound to that source's mailbox; RefreshTokan
        /// swaps in a renewed service on it.
        /// </summary>
        private ixrenix_comman_api.O365_Lib o365_Lib;
        #endregion
        /// <summary>
        /// True while RefreshTokan is obtaining or renewing a token; LoadData waits on it before
        /// starting.
        /// </summary>
        private bool ews_refresh = false;
        /// <summary>
        /// Runs on a BackgroundWorker thread: makes sure a service exists, locks the mapping
        /// controls, copies the checked folders of each source, marks each source "Completed" or
        /// "Cancel", and finally restores the controls. Control changes go through Invoke because
        /// they belong to the UI thread.
        /// </summary>
        private void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (exservices == null)
            {
                if (_access_paramiter.exservices != null)
                {
                    exservices = _access_paramiter.exservices;
                }
                else
                {
                    RefreshTokan();
                    // Polls once a second until RefreshTokan lowers the flag; if RefreshTokan
                    // returns without raising it, for a non-MFA login, the loop is skipped and
                    // exservices may still be null.
                    while (ews_refresh)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            // Locks the list and the translate option and turns Exit into Cancel on the UI thread,
            // capturing translate_cn_smtp from the check box at the same time.
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke((MethodInvoker)(() =>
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
            // Cleared after the button has become Cancel, so a cancellation left from a previous
            // run does not stop this one.
            cancel_process = false;

            // With no sources the copy is skipped and only the controls are restored; the migrate
            // button keeps its "Import Now" caption.
            if (sourceFileListData.Count > 0)
            {
                try
                {
                    foreach (sourceFileList sofList in sourceFileListData)
                    {

                        if (!cancel_process)
                        {
                            MessageLog = new List<savingLogProgress>();

                            // The store name is the file name with every ".nsf" removed,
                            // case-sensitive: a path ending in "sales.nsf" gives "sales", while
                            // "SALES.NSF" is kept whole.
                            DestinationStoreName = sofList.FileName;
                            FolderList = sofList.FolderList;
                            CurrentSource = sofList;
                            string storeName = System.IO.Path.GetFileName(sofList.FilePath);
                            storeName = storeName.Replace(".nsf", "");
                            DestinationStoreName = storeName;
                            NotesViewEntryCollection nvec = null;
                            currentmailbox = sofList.Mailbox;
                            // A fresh O365_Lib per source binds its folder lookups and imports to
                            // that source's mailbox.
                            o365_Lib = new ixrenix_comman_api.O365_Lib(exservices, _access_paramiter, currentmailbox);
                            // A source with a null FolderList copies nothing, yet is still marked
                            // "Completed" below unless a cancel was raised.
                            if (FolderList != null)
                            {
                                if (buttonMigration.InvokeRequired)
                                {
                                    buttonMigration.Invoke((MethodInvoker)(() =>
                                    {
                                        // The migrate button stays disabled for the rest of the
                                        // run and is enabled again once all sources are done.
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
                                    // A folder is copied only if it has a TreeNode and the tree
                                    // node with the same FullPath is checked.
                                    foreach (clsFolderList folder in FolderList)
                                    {
                                        if (folder.TreeNode != null)
                                        {
                                            if (CheckFolderForSave(folder.TreeNode.FullPath))
                                            {
                                                if (cancel_process)
                                                {
                                                    break;
                                                }
                                                int itemCount;
                                                // A new converter per folder carries the source's
                                                // database, exporter, body setting, temp path and CN
                                                // translation choices.
                                                notesMailItems = new NotesMailItems();
                                                notesMailItems.notesDatabase = CurrentSource.notesDatabase;
                                                notesMailItems.exporter = CurrentSource.exporter;
                                                notesMailItems.extactBodyByDXL = CurrentSource.extactBodyByDXL;
                                                notesMailItems.tempPath = tempPath;
                                                notesMailItems.FolderName = folder.FullPath;
                                                notesMailItems.translate_cn_smtp = translate_cn_smtp;
                                                notesMailItems.nscnList = nscnList;
                                                // The target path is the folder path with the source
                                                // FilePath and every "(", ")" and "$" removed;
                                                // "($Inbox)" becomes "Inbox", and PathCombine with
                                                // store "sales" gives "sales\Inbox". A path left
                                                // empty skips the folder.
                                                string path = folder.FullPath;

                                                path = path.Replace(CurrentSource.FilePath, "");
                                                path = path.Replace("(", "");
                                                path = path.Replace(")", "");
                                                path = path.Replace("$", "");
                                                if (!string.IsNullOrEmpty(path))
                                                {

                                                    string targetFolderPath = PathCombine(DestinationStoreName, path);
                                                    targetFolderPath = targetFolderPath.Replace("Top of Personal Folders" + @"\", "");
                                                    targetFolderPath = targetFolderPath.Replace("Top of Personal Folders" + @"\", "");
                                                    if (!string.IsNullOrEmpty(targetFolderPath))
                                                    {
                                                        if (cancel_process)
                                                        {
                                                            break;
                                                        }
                                                        try
                                                        {
                                                            itemCount = 0; // default values
                                                            foldername = folder.FullPath;
                                                            // The view is looked up by the unmodified FullPath;
                                                            // a missing view or entry collection leaves
                                                            // itemCount at 0, so nothing is copied but a log row
                                                            // is still added.
                                                            Domino.NotesView localView = CurrentSource.notesDatabase.GetView(folder.FullPath);
                                                            if (localView != null)
                                                            {
                                                                nvec = localView.AllEntries;
                                                                if (nvec != null)
                                                                {
                                                                    itemCount = nvec.Count; 
                                                                }
                                                            }

                                                            // The log row is created and added on the UI thread,
                                                            // and tempLog is then shared with this thread for
                                                            // counts and reporting. Maximum is itemCount + 1 so
                                                            // the last index, itemCount, still passes
                                                            // ReportingMessage's below-Maximum test.
                                                            if (buttonMigration.InvokeRequired)
                                                            {
                                                                buttonMigration.Invoke((MethodInvoker)(() =>
                                                                {
                                                                    tempLog = new savingLogProgress();
                                                                    this.tempLog.mailbox_name = DestinationStoreName;
                                                                    this.tempLog.folder_path = path;
                                                                    this.tempLog.loaded_message_count = itemCount;

                                                                    this.tempLog.saved_message_count = 0;

                                                                    toolStripStatusL1.Text = "Please wait... loading folder";
                                                                    progressBar1.Maximum = (itemCount + 1);
                                                                    if (this.tempLog != null)
                                                                    {
                                                                        fastObjectListView1.AddObject(this.tempLog);
                                                                        fastObjectListView1.RefreshObject(this.tempLog);
                                                                        fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                    }
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                tempLog = new savingLogProgress();
                                                                this.tempLog.mailbox_name = DestinationStoreName;
                                                                this.tempLog.folder_path = path;
                                                                this.tempLog.loaded_message_count = itemCount;

                                                                this.tempLog.saved_message_count = 0;

                                                                toolStripStatusL1.Text = "Please wait... loading folder";
                                                                progressBar1.Maximum = (itemCount + 1);
                                                                if (this.tempLog != null)
                                                                {
                                                                    fastObjectListView1.AddObject(this.tempLog);
                                                                    fastObjectListView1.RefreshObject(this.tempLog);
                                                                    fastObjectListView1.EnsureVisible(fastObjectListView1.GetItemCount() - 1);
                                                                }
                                                            }
                                                            // Resolving the target folder is tried up to six
                                                            // times: createAttempt goes 0 to 5, each failure
                                                            // below 5 raises the timeout to 800000 ms, reports,
                                                            // and waits about 10 seconds. The item loop runs
                                                            // even when the folder stays unresolved, and mail
                                                            // items are then skipped by the null check below.
                                                            if (itemCount > 0)
                                                            {
                                                                int createAttempt = 0;
                                                                while (true)
                                                                {
                                                                    if (exservices != null)
                                                                    {
                                                                        targetFolderPath = getFolderPath(targetFolderPath);
                                                                        o365_Lib.EWS_CurrentFolder = o365_Lib.InitFolderPathID(targetFolderPath, "");
                                                                    }
                                                                    if (o365_Lib.EWS_CurrentFolder != null)
                                                                    {
                                                                        break;
                                                                    }
                                                                    if (createAttempt >= 5)
                                                                    {
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        createAttempt = createAttempt + 1;
                                                                    }
                                                                    exservices.Timeout = 800000;
                                                                    ReportingMessage("Please wait - Creating Folders", 0, null);
                                                                    System.Threading.Thread.Sleep(9999);
                                                                }
                                                                // b runs from 0 through itemCount inclusive, so
                                                                // itemCount + 1 entries are requested; an exception
                                                                // for one entry is swallowed and the loop moves on
                                                                // to the next.
                                                                for (int b = 0; b <= itemCount; b++)
                                                                {
                                                                    // The demo limit and the cancel flag are checked
                                                                    // before each entry.
                                                                    if ((SoftwareAs == "Demo" && b > 30) || cancel_process)
                                                                    {
                                                                        break;
                                                                    }
                                                                    try
                                                                    {
                                                                        try
                                                                        {
                                                                            NotesViewEntry entry = nvec.GetNthEntry(b);

                                                                            // An entry that converts to null is skipped without
                                                                            // any report.
                                                                            MapiMessage email = notesMailItems.CreateMapiMessage(entry);
                                                                            if (email != null)
                                                                            {
                                                                                String results = "";
                                                                                int upload_attempt = 0;
                                                                                while (true)
                                                                                {
                                                                                    if (exservices != null)
                                                                                    {
                                                                                        // Routing tests the message class, ignoring case,
                                                                                        // for ".contact", ".appointment", ".task" and
                                                                                        // ".stickynote" in that order, and anything else
                                                                                        // goes to mail; "IPM.Contact" for example goes to
                                                                                        // contacts. A missing special folder or a failed
                                                                                        // cast leaves results empty.
                                                                                        if (email.MessageClass.ToLower().Contains(".contact"))
                                                                                        {

                                                                                            try
                                                                                            {
                                                                                                if (o365_Lib.EWS_ContactCurrentFolder != null)
                                                                                                {
                                                                                                    MapiContact contact = (MapiContact)email.ToMapiMessageItem();
                                                                                                    results = o365_Lib.ImportContactItems(o365_Lib.EWS_ContactCurrentFolder.Id, contact);
                                                                                                }

                                                                                            }
                                                                                            catch
                                                                                            {
                                                                                            }
                                                                                        }
                                                                                        else if (email.MessageClass.ToLower().Contains(".appointment"))
                                                                                        {

                                                                                            try
                                                                                            {
                                                                                                if (o365_Lib.EWS_CalendarCurrentFolder != null)
                                                                                                {
                                                                                                    MapiCalendar appointment = (MapiCalendar)email.ToMapiMessageItem();
                                                                                                    results = o365_Lib.ImportAppointmentItems(o365_Lib.EWS_CalendarCurrentFolder.Id, appointment);
                                                                                                }

                                                                                            }
                                                                                            catch
                                                                                            {
                                                                                            }
                                                                                        }
                                                                                        else if (email.MessageClass.ToLower().Contains(".task"))
                                                                                        {

                                                                                            try
                                                                                            {
                                                                                                if (o365_Lib.EWS_TaskCurrentFolder != null)
                                                                                                {
                                                                                                    MapiTask task = (MapiTask)email.ToMapiMessageItem();
                                                                                                    results = o365_Lib.ImportTaskItems(o365_Lib.EWS_TaskCurrentFolder.Id, task);
                                                                                                }

                                                                                            }
                                                                                            catch
                                                                                            {
                                                                                            }
                                                                                        }
                                                                                        else if (email.MessageClass.ToLower().Contains(".stickynote"))
                                                                                        {

                                                                                            try
                                                                                            {
                                                                                                if (o365_Lib.EWS_NotesCurrentFolder != null)
                                                                                                {
                                                                                                    MapiNote note = (MapiNote)email.ToMapiMessageItem();
                                                                                                    results = o365_Lib.ImportStickyNoteItems(o365_Lib.EWS_NotesCurrentFolder.Id, note);
                                                                                                }

                                                                                            }
                                                                                            catch
                                                                                            {
                                                                                            }
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (o365_Lib.EWS_CurrentFolder != null)
                                                                                            {
                                                                                                results = o365_Lib.ImportMailItems(o365_Lib.EWS_CurrentFolder.Id, email);
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    // The saved count is set to the entry index before
                                                                                    // the retry decision, so it tracks position in the
                                                                                    // view rather than confirmed uploads.
                                                                                    this.tempLog.saved_message_count = b;

                                                                                    // The retry loop ends on cancel, and unless the result
                                                                                    // text contains both "error" and the server-busy phrase.
                                                                                    // An empty result, such as a skipped item, always
                                                                                    // ends it. While both appear, the upload is repeated
                                                                                    // with a 10 second pause and the attempt count is
                                                                                    // shown in the status bar.
                                                                                    if (cancel_process || !results.ToLower().Contains("error") || !results.ToLower().Contains("the server cannot service this request right now"))
                                                                                    {
                                                                                        break;
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        upload_attempt = upload_attempt + 1;
                                                                                        // Retry status, e.g. on the second attempt "Please
                                                                                        // wait - uploading again - Attept - 2" followed by
                                                                                        // the server text with each "--" turned into a line
                                                                                        // break.
                                                                                        String status1 = "Please wait - uploading again - Attept - " + upload_attempt.ToString() + Environment.NewLine;
                                                                                        status1 = status1 + results.Replace("--", Environment.NewLine);
                                                                                        ReportingMessage(status1, b, null);
                                                                                        System.Threading.Thread.Sleep(10000);
                                                                                    }

                                                                                }
                                                                                // Each processed entry is reported with its result,
                                                                                // index and subject, moving the bar to b and
                                                                                // redrawing the folder's log row.
                                                                                String status = results + " - Saving Message " + b.ToString() + "/" + itemCount.ToString() + ": ( " + email.Subject + " )";
                                                                                ReportingMessage(status, b, tempLog);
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
                                catch
                                {
                                }

                            }
                        }

                        // Runs after every source, including ones skipped after a cancel, so once
                        // cancelled all remaining sources are marked "Cancel".
                        if (buttonMigration.InvokeRequired)
                        {
                            buttonMigration.Invoke((MethodInvoker)(() =>
                            {
                                if (cancel_process)
                                {
                                    sofList.Status = "Cancel";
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
                            else
                            {
                                sofList.Status = "Completed";
                            }
                            objectListView1.RefreshObject(sofList);
                        }
                    }
                    // The caption becomes "Completed", after which a click on this button closes
                    // the form instead of starting another run; the bar is reset to 0.
                    if (buttonMigration.InvokeRequired)
                    {
                        buttonMigration.Invoke((MethodInvoker)(() =>
                        {
                            buttonMigration.Enabled = true;
                            progressBar1.Value = 0;
                            buttonMigration.Text = "Completed";
                            toolStripStatusL1.Text = cancel_process ? "Saving process has been cancelled" : "Saving process has been completed successfully";
                        }));
                    }
                    else
                    {
                        buttonMigration.Enabled = true;
                        progressBar1.Value = 0;
                        buttonMigration.Text = "Completed";
                        toolStripStatusL1.Text = cancel_process ? "Saving process has been cancelled" : "Saving process has been completed successfully";
                    }
                }
                catch
                {
                }
            }
            // Restores Exit, the translate option and the list whether or not there were sources,
            // so the form can be used or closed after the run.
            if (buttonMigration.InvokeRequired)
            {
                buttonMigration.Invoke((MethodInvoker)(() =>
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
        /// GDI region function; the constructor turns its handle into a Region with Region.FromHrgn
        /// to round the panel's corners.
        /// </summary>
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect,     // x-coordinate of upper-left corner
            int nTopRect,      // y-coordinate of upper-left corner
            int nRightRect,    // x-coordinate of lower-right corner
            int nBottomRect,   // y-coordinate of lower-right corner
            int nWidthEllipse, // width of ellipse
            int nHeightEllipse // height of ellipse
         );




        /// <summary>
        /// XORs the four 32-bit words of a new GUID and writes the result in upper-case hex without
        /// leading zeros; words 0x1, 0x2, 0x4 and 0x8 would give "F", so the length varies from 1
        /// to 8 characters.
        /// </summary>
        public string GetFormNumber()
        {
            byte[] guidArray = Guid.NewGuid().ToByteArray();
            UInt32 s1 = BitConverter.ToUInt32(guidArray, 0) ^
                BitConverter.ToUInt32(guidArray, 4) ^
                BitConverter.ToUInt32(guidArray, 8) ^
                BitConverter.ToUInt32(guidArray, 12);
            return s1.ToString("X");
        }
        #endregion

        #endregion

        /// <summary>
        /// "Import Now" starts LoadData on a new BackgroundWorker and returns at once; any other
        /// caption, such as "Completed" after a run, closes the form.
        /// </summary>
        private void buttonMigration_Click(object sender, EventArgs e)
        {
            try
            {
                if (buttonMigration.Text == "Import Now")
                {
                    BackgroundWorker saving_process = new BackgroundWorker();
                    saving_process.DoWork += new DoWorkEventHandler(LoadData);
                    saving_process.RunWorkerAsync();
                }
                else
                {
                    Close();
                    return;
                }
            }
            catch (Exception vsEx)
            {
            }
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Same mapping action as a click or Enter in the source list.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {

            ColumnMapping();
        }

        List<savingLogProgress> MessageLog;
        #region "For Logging message"
        /// <summary>
        /// Log row for the folder being copied: created on the UI thread in LoadData and updated by
        /// the worker with the saved count.
        /// </summary>
        savingLogProgress tempLog;
        #endregion

        /// <summary>
        /// Opens the SMTP configuration with the sources and SQL data; on close nscnList is
        /// replaced only by a non-empty list, so closing with none keeps the previous mappings.
        /// </summary>
        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SMTPConfigration szFrm = new SMTPConfigration();
            szFrm.sourceFileListData = sourceFileListData;
            szFrm.sqldata = sqldata;
            szFrm.StartPosition = FormStartPosition.CenterParent;
            szFrm.FormClosed += (_, arg) =>
            {
                if (szFrm.nscnList != null)
                {
                    if (szFrm.nscnList.Count > 0)
                    {
                        nscnList = szFrm.nscnList;
                    }
                }
            };
            szFrm.ShowDialog();
        }


        /// <summary>
        /// Adds the rule unless one with the same source_folder, compared exactly, is already
        /// listed, so the first rule for a segment wins and later duplicates are dropped.
        /// </summary>
        private void _addMappingFolder(MappingFolderReplace rule)
        {
            if (_mappingFolders == null)
            {
                _mappingFolders = new List<MappingFolderReplace>();
            }

            bool exists = false;
            foreach (MappingFolderReplace x in _mappingFolders)
            {
                if (x.source_folder == rule.source_folder)
                {
                    exists = true;
                    break;
                }
            }
            if (!exists)
            {
                _mappingFolders.Add(rule);
            }

        }
        /// <summary>
        /// Acts only on checking: unchecking keeps the rules but getFolderPath ignores them while
        /// the box is clear. Each distinct path segment becomes a rule whose destination drops "$",
        /// "{", "}", "(" and ")", so "($Inbox)" maps to "Inbox" and "Sent" to itself. Re-checking
        /// adds only new segments, keeping rules edited earlier, and the list the dialog holds on
        /// close replaces _mappingFolders.
        /// </summary>
        private void checkBoxMappingFolder_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxMappingFolder.Checked)
            {
                if (_mappingFolders == null)
                {
                    _mappingFolders = new List<MappingFolderReplace>();
                }
                // Places FolderMapping.ini in the current user's local application data folder.
                MappingPath = PathCombine(Environment.ExpandEnvironmentVariables("%LOCALAPPDATA%"), @"FolderMapping.ini");
                if (_mappingFolders == null)
                {
                    _mappingFolders = new List<MappingFolderReplace>();
                }

                try
                {
                    if (sourceFileListData != null)
                    {
                        foreach (sourceFileList source in sourceFileListData)
                        {
                            if (source.FolderList != null)
                            {
                                foreach (clsFolderList folderList in source.FolderList)
                                {
                                    try
                                    {
                                        if (folderList.TreeNode != null)
                                        {
                                            if (folderList.FullPath != null)
                                            {
                                                if (folderList.FullPath != null)
                                                {
                                                    string folder_path = folderList.FullPath;
                                                    if (!string.IsNullOrEmpty(folder_path))
                                                    {
                                                        string[] segments = folder_path.Split('\\');
                                                        foreach (string source_folder in segments)
                                                        {
                                                            if (!string.IsNullOrEmpty(source_folder))
                                                            {
                                                                string destination_folder = source_folder;
                                                                destination_folder = destination_folder.Replace("$", "");
                                                                destination_folder = destination_folder.Replace(@"{", "");
                                                                destination_folder = destination_folder.Replace(@"}", "");
                                                                destination_folder = destination_folder.Replace(@"(", "");
                                                                destination_folder = destination_folder.Replace(@")", "");
                                                                MappingFolderReplace rule = new MappingFolderReplace();
                                                                rule.source_folder = source_folder;
                                                                rule.destination_folder = destination_folder;
                                                                _addMappingFolder(rule);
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
                                }
                            }
                        }

                    }
                }
                catch
                {
                }
                FolderMappingReplace mappingDialog = new FolderMappingReplace();
                mappingDialog._mappingFolders = _mappingFolders;
                mappingDialog.MappingPath = MappingPath;
                mappingDialog.StartPosition = FormStartPosition.CenterParent;
                mappingDialog.FormClosed += (_, arg) =>
                {
                    try
                    {
                        _mappingFolders = mappingDialog._mappingFolders;
                    }
                    catch
                    {
                    }
                };
                mappingDialog.ShowDialog();
            }

        }

        /// <summary>
        /// Opens a help page in the system's default handler for web links.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {

            System.Diagnostics.Process.Start("https://support.example/setting/disable-ews-throttling-in-exchange-online.html");

        }
    }
}
