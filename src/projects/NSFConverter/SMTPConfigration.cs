/*
 * Shows Notes names (CN=...) from the From and recipient fields of every listed folder beside the
 * SMTP addresses already stored. Saving writes each row through SQLData. The caller sets
 * sourceFileListData and sqldata before showing the form. On any close, nscnList is refilled from
 * the store, so it holds saved pairs and not unsaved grid edits.
 */
using Domino;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorbeTo.projects.NSFConverter
{
    /// <summary>
    /// Lists the Notes names (CN=...) found in the selected files beside the pairs already saved,
    /// saves the SMTP addresses typed for them through SQLData, and leaves the saved list in
    /// nscnList when it closes.
    /// </summary>
    public class SMTPConfigration : Form
    {
        public List<sourceFileList> sourceFileListData { get; set; }
        public SQLData sqldata { get; set; }
        public List<NSSMTPCN> nscnList { get; set; }

        /// <summary>
        /// Rows come only from LoadNames; the user cannot add one.
        /// </summary>
        private readonly DataGridView gridNames = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
        private readonly Button buttonSave = new Button { Text = "Save", Dock = DockStyle.Bottom };

        public SMTPConfigration()
        {
            Text = "Notes names to SMTP addresses";
            Size = new System.Drawing.Size(640, 420);
            gridNames.Columns.Add("cn_address", "Notes name");
            gridNames.Columns.Add("smtp_address", "SMTP address");
            // Only the SMTP column can be edited.
            gridNames.Columns[0].ReadOnly = true;
            gridNames.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(gridNames);
            Controls.Add(buttonSave);
            buttonSave.Click += (_, e) => { SaveNames(); Close(); };
            Load += (_, e) => LoadNames();
            // Runs on every close, including closing without Save.
            FormClosed += (_, e) => nscnList = sqldata.GetSTMPCNList();
        }

        private void LoadNames()
        {
            // Keys ignore case, so "CN=Ann/O=X" and "cn=ann/o=x" share one row. Stored pairs come
            // first, and new names found in mail get an empty address.
            var pairs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (NSSMTPCN pair in sqldata.GetSTMPCNList())
                pairs[pair.cn_address] = pair.smtp_address;
            foreach (sourceFileList file in sourceFileListData ?? new List<sourceFileList>())
                foreach (clsFolderList folder in file.FolderList ?? new List<clsFolderList>())
                {
                    NotesViewEntryCollection entries = file.notesDatabase.GetView(folder.FullPath)?.AllEntries;
                    // Notes entry collections are numbered from 1, so i runs from 1 to Count
                    // inclusive.
                    for (int i = 1; entries != null && i <= entries.Count; i++)
                        foreach (string item in new[] { "From", "SendTo", "CopyTo", "BlindCopyTo" })
                            if (entries.GetNthEntry(i)?.Document?.GetItemValue(item) is object[] values)
                                foreach (object value in values)
                                    if (value is string name && name.StartsWith("CN=", StringComparison.OrdinalIgnoreCase) && !pairs.ContainsKey(name))
                                        pairs[name] = "";
                }
            foreach (KeyValuePair<string, string> pair in pairs)
                gridNames.Rows.Add(pair.Key, pair.Value);
        }

        private void SaveNames()
        {
            // Commits a cell still being edited, so its typed address is saved too.
            gridNames.EndEdit();
            foreach (DataGridViewRow row in gridNames.Rows)
                sqldata.EditCNSMTP(new NSSMTPCN { cn_address = row.Cells[0].Value as string, smtp_address = row.Cells[1].Value as string });
        }
    }
}
