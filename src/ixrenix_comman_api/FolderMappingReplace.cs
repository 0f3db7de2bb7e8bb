/*
 * Lets the user edit folder renaming rules in a two-column grid. On load the given rules are
 * copied, then merged with the "source=destination" lines read from MappingPath. On Save the grid
 * is written back to that file and becomes the new rule list. A caller sets _mappingFolders and
 * MappingPath before showing the form and reads _mappingFolders afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ixrenix_comman_api
{
    /// <summary>One folder renaming rule: source_folder is replaced by destination_folder.</summary>
    public class MappingFolderReplace
    {
        public string source_folder { get; set; }
        public string destination_folder { get; set; }
    }

    /// <summary>
    /// Edits the folder renaming rules in a grid. Rules saved before in MappingPath (one
    /// "source=destination" line each) override the given ones on load; Save writes the grid to
    /// MappingPath and leaves it in _mappingFolders, Cancel keeps the list as given.
    /// </summary>
    public class FolderMappingReplace : Form
    {
        /// <summary>
        /// Replaced by a new list only on a successful Save. If null on load, it becomes an empty
        /// list.
        /// </summary>
        public List<MappingFolderReplace> _mappingFolders { get; set; }
        public string MappingPath { get; set; }

        private readonly DataGridView grid = new DataGridView();
        private readonly Button buttonSave = new Button();
        private readonly Button buttonCancel = new Button();

        public FolderMappingReplace()
        {
            Text = "Replace && Mapping Folder";
            ClientSize = new Size(520, 380);
            MinimizeBox = false;
            BackColor = Color.White;
            grid.SetBounds(12, 12, 496, 314);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.BackgroundColor = Color.White;
            grid.Columns.Add("source_folder", "Source Folder");
            grid.Columns.Add("destination_folder", "Destination Folder");
            foreach (var b in new[] { buttonSave, buttonCancel })
            {
                b.BackColor = Color.FromArgb(107, 92, 115);
                b.ForeColor = Color.White;
                b.FlatStyle = FlatStyle.Flat;
                b.Size = new Size(90, 30);
                b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            }
            buttonSave.Text = "Save";
            buttonSave.Location = new Point(322, 338);
            buttonCancel.Text = "Cancel";
            buttonCancel.Location = new Point(418, 338);
            buttonSave.Click += buttonSave_Click;
            buttonCancel.Click += (s, e) => Close();
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { grid, buttonSave, buttonCancel });
            Load += FolderMappingReplace_Load;
        }

        private void FolderMappingReplace_Load(object sender, EventArgs e)
        {
            if (_mappingFolders == null)
            {
                _mappingFolders = new List<MappingFolderReplace>();
            }
            // Works on copies, so merging the file changes no rule object the caller still holds.
            var rules = _mappingFolders.Select(m => new MappingFolderReplace { source_folder = m.source_folder, destination_folder = m.destination_folder }).ToList();
            try
            {
                if (!string.IsNullOrEmpty(MappingPath) && File.Exists(MappingPath))
                {
                    foreach (string line in File.ReadAllLines(MappingPath))
                    {
                        int i = line.IndexOf('=');
                        // The line is split at its first '='. For example, "Inbox=Archive=Old"
                        // gives source "Inbox" and destination "Archive=Old". Lines with no '=' or
                        // with '=' first (an empty source) are skipped.
                        if (i <= 0) continue;
                        string src = line.Substring(0, i), dst = line.Substring(i + 1);
                        // Sources match exactly and case-sensitively. A file line replaces the
                        // destination of the rule with the same source, and an unmatched line adds
                        // a new rule.
                        MappingFolderReplace rule = rules.FirstOrDefault(r => r.source_folder == src);
                        if (rule == null) rules.Add(rule = new MappingFolderReplace { source_folder = src });
                        rule.destination_folder = dst;
                    }
                }
            }
            catch
            {
            }
            // A read error stops the merge, but the rules gathered so far are still shown.
            foreach (MappingFolderReplace rule in rules)
            {
                grid.Rows.Add(rule.source_folder, rule.destination_folder);
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            var rules = new List<MappingFolderReplace>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string src = row.Cells[0].Value?.ToString();
                // Skips the grid's new-entry row and rows with an empty source. If a source
                // repeats, the first row wins.
                if (row.IsNewRow || string.IsNullOrEmpty(src) || rules.Any(r => r.source_folder == src)) continue;
                rules.Add(new MappingFolderReplace { source_folder = src, destination_folder = row.Cells[1].Value?.ToString() ?? "" });
            }
            try
            {
                if (!string.IsNullOrEmpty(MappingPath))
                {
                    // Overwrites the file with one line per rule, in grid order.
                    File.WriteAllLines(MappingPath, rules.Select(r => r.source_folder + "=" + r.destination_folder));
                }
            }
            catch (Exception ex)
            {
                // On a write error the form stays open and _mappingFolders keeps its old value.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            _mappingFolders = rules;
            Close();
        }
    }
}
