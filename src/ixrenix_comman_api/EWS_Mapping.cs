/*
 * Shows a fixed-size dialog that pairs one Notes file with one mailbox. The caller sets
 * CurrentNSFFile, MailBoxList and, optionally, the current OutlookMappingText before showing it.
 * Afterwards the caller reads changeAction to learn whether a new choice was made. The Load
 * handler fills the list each time the form is shown, so properties set before showing take
 * effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;

namespace ixrenix_comman_api
{
    /// <summary>
    /// Pairs one Notes file (CurrentNSFFile) with a mailbox from MailBoxList. OK writes the choice to
    /// OutlookMappingText and sets changeAction; Cancel leaves both as they were.
    /// </summary>
    public class EWS_Mapping : Form
    {
        public string CurrentNSFFile { get; set; }
        public string OutlookMappingText { get; set; }
        public List<string> MailBoxList { get; set; }
        public ExchangeService exservices { get; set; }
        /// <summary>
        /// Reset to false at every load, so it is true only after OK was pressed with a mailbox
        /// selected during this showing.
        /// </summary>
        public bool changeAction { get; set; }

        private readonly Label labelFile = new Label();
        private readonly ComboBox comboMailbox = new ComboBox();
        private readonly Button buttonOK = new Button();
        private readonly Button buttonCancel = new Button();

        public EWS_Mapping()
        {
            Text = "Mapping File to Office 365 Mailbox";
            ClientSize = new Size(460, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            BackColor = Color.White;
            labelFile.SetBounds(12, 12, 436, 34);
            var labelMailbox = new Label { Text = "Mailbox :", AutoSize = true, Location = new Point(12, 55) };
            comboMailbox.SetBounds(80, 52, 368, 21);
            // The list is drop-down only, so OutlookMappingText can only become one of the
            // MailBoxList entries.
            comboMailbox.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (var b in new[] { buttonOK, buttonCancel })
            {
                b.BackColor = Color.FromArgb(107, 92, 115);
                b.ForeColor = Color.White;
                b.FlatStyle = FlatStyle.Flat;
                b.Size = new Size(90, 30);
            }
            buttonOK.Text = "OK";
            buttonOK.Location = new Point(262, 90);
            buttonCancel.Text = "Cancel";
            buttonCancel.Location = new Point(358, 90);
            buttonOK.Click += (s, e) =>
            {
                // With an empty list nothing is selected, so OK just closes and leaves both values
                // unchanged.
                if (comboMailbox.SelectedItem != null)
                {
                    OutlookMappingText = comboMailbox.SelectedItem.ToString();
                    changeAction = true;
                }
                Close();
            };
            buttonCancel.Click += (s, e) => Close();
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { labelFile, labelMailbox, comboMailbox, buttonOK, buttonCancel });
            Load += EWS_Mapping_Load;
        }

        private void EWS_Mapping_Load(object sender, EventArgs e)
        {
            // Cleared here and not in the constructor, so a form shown twice does not report the
            // earlier choice.
            changeAction = false;
            labelFile.Text = "File : " + CurrentNSFFile;
            comboMailbox.Items.Clear();
            if (MailBoxList != null)
            {
                foreach (string mbx in MailBoxList)
                {
                    comboMailbox.Items.Add(mbx);
                }
            }
            // Preselects the current mapping. If that text is not in the list, SelectedIndex stays
            // -1 and the first mailbox is chosen instead.
            comboMailbox.SelectedItem = OutlookMappingText;
            if (comboMailbox.SelectedIndex < 0 && comboMailbox.Items.Count > 0)
            {
                comboMailbox.SelectedIndex = 0;
            }
        }
    }
}
