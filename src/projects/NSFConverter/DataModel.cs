/*
 * Plain data classes with no behaviour of their own, holding state for reading Lotus Notes
 * (Domino) mail databases and producing Aspose MAPI messages. A sourceFileList owns a list of
 * clsFolderList, each folder holds MapiMessage and clsMessageHeader lists, and each header holds
 * NItems name/value pairs. Live Domino handles and WinForms TreeNodes sit next to plain strings.
 */
using Domino;
using System.Collections.Generic;
using Aspose.Email.Mapi;
using System.Windows.Forms;
using MetroFramework;
using Aspose.Email;

namespace TorbeTo.projects.NSFConverter
{
    /// <summary>
    /// Ties one source file's paths, status text and folder list to its open Domino database, its
    /// DXL exporter and the root node of its UI tree.
    /// </summary>
    public class sourceFileList
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string tempPath { get; set; }
        public string Mailbox { get; set; }
        public string Status { get; set; }
        public bool isFolderSelectionOption { get; set; }
        /// <summary>
        /// List properties have no initializer, so they stay null until a caller assigns them.
        /// </summary>
        public List<clsFolderList> FolderList { get; set; }
        public string Destination { get; set; }
        public string ExportOption { get; set; }
        public NotesDatabase notesDatabase { get; set; }
        public NotesDXLExporter exporter { get; set; }
        public bool extactBodyByDXL { get; set; }
        public TreeNode RootNode { get; set; }
    }


    public class MessageInfo
    {
        public string MessageStr { get; set; }
    }
    /// <summary>
    /// Header fields are all strings; the Domino view entry and a list of raw name/value items are
    /// kept alongside them.
    /// </summary>
    public class clsMessageHeader
    {
        public int szNo { get; set; }
        public string cPath { get; set; }
        public string emlfilepath { get; set; }
        public string szATTSTAT { get; set; }
        public string szTYPE { get; set; }
        public string szFrom { get; set; }
        public string szSubject { get; set; }
        public string szDate { get; set; }

        public string szTO { get; set; }
        public string szCC { get; set; }
        public string szBCC { get; set; }
        public bool isRead { get; set; }
        
        public NotesViewEntry viewEntry { get; set; }
        public List<NItems> ListItems { get; set; }
    }

    /// <summary>
    /// Pairs a Domino view with a TreeNode and holds messages both as MapiMessage objects and as
    /// header records; nothing here keeps MessageCount in step with either list.
    /// </summary>
    public class clsFolderList
    {
        public NotesView folderInfo { get; set; }
        public TreeNode TreeNode { get; set; }
        public string FolderName { get; set; }
        public int MessageCount { get; set; }
        /// <summary>
        /// A string, not a bool.
        /// </summary>
        public string isFolder { get; set; }
        public string type { get; set; }        
        public List<MapiMessage> MessageList { get; set; }        
        public List<clsMessageHeader> MessageHeaderList { get; set; }

        public string FullPath { get; set; }
    }


    public class ExportDataOption
    {
        public string  ExportOption { get; set; }
        public string  ExportDesc { get; set; }
        public bool exportcheck { get; set; }
    }
    
    public class savingLogProgress
    {
        public string mailbox_name { get; set; }
        public string folder_path { get; set; }

        /// <summary>
        /// Long counters that start at zero.
        /// </summary>
        public long loaded_message_count { get; set; }
        public long saved_message_count { get; set; }
    }
    public class AttachmentList
    {
        public string fileName { get; set; }
        public string filepath { get; set; }

    }


    public class NSFMessageBody
    {
        public string HTMLBody { get; set; }
        public string TextBody   { get; set; }
    }

    public class NItems
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class NSFEmailAddress
    {
        public string Name { get; set; }
        public string type { get; set; }
        public string Address { get; set; }
        public string DisplayString { get; set; }
    }
}
