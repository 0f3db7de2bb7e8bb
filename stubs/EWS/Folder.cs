// Stand-in for the EWS Managed API folders: a folder is a directory of the local store (see ExchangeService.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum WellKnownFolderName { MsgFolderRoot, Contacts, Calendar, Tasks, Notes }

    public class FolderId
    {
        readonly WellKnownFolderName? wellKnown;
        readonly Mailbox owner;
        internal string Mailbox, Path;
        public FolderId(WellKnownFolderName folderName) { wellKnown = folderName; }
        public FolderId(WellKnownFolderName folderName, Mailbox mailbox) { wellKnown = folderName; owner = mailbox; }
        // UniqueId is "<mailbox>|<folder path>".
        public FolderId(string uniqueId) { int i = uniqueId.IndexOf('|'); Mailbox = uniqueId.Substring(0, i); Path = uniqueId.Substring(i + 1); }
        internal FolderId(string mailbox, string path) { Mailbox = mailbox; Path = path; }
        public string UniqueId => Mailbox == null ? null : Mailbox + "|" + Path;
        public override string ToString() => UniqueId ?? wellKnown.ToString();
        internal FolderId Resolve(ExchangeService s) => Mailbox != null ? this : new FolderId(s.MailboxFor(owner), Store.WellKnownPath(wellKnown.Value));
        internal bool IsWellKnown => wellKnown != null;
        internal FolderId Child(string name) => new FolderId(Mailbox, Path == "" ? name : Path + "\\" + name);
    }

    public class FolderView
    {
        public FolderView(int pageSize) { PageSize = pageSize; }
        public int PageSize { get; set; }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        public Collection<Folder> Folders { get; } = new Collection<Folder>();
        public IEnumerator<Folder> GetEnumerator() => Folders.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Folders.GetEnumerator();
    }

    public class Folder
    {
        string name;
        public Folder(ExchangeService service) { Service = service; }
        public ExchangeService Service { get; }
        public FolderId Id { get; internal set; }
        public string DisplayName
        {
            get => name ?? Id?.Path.Split('\\').LastOrDefault(p => p != "");
            set => name = value;
        }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name) => Bind(service, new FolderId(name));
        public static Folder Bind(ExchangeService service, FolderId id)
        {
            FolderId r = id.Resolve(service);
            // A missing folder throws InvalidOperationException here, where EWS throws
            // ServiceResponseException; missing well-known folders are created instead.
            if (!id.IsWellKnown && !Directory.Exists(Store.PathOf(r.Mailbox, r.Path)))
                throw new InvalidOperationException("The specified folder could not be found in the store.");
            Store.Dir(r.Mailbox, r.Path);
            return new Folder(service) { Id = r };
        }

        public void Save(FolderId parentFolderId)
        {
            FolderId p = parentFolderId.Resolve(Service);
            if (string.IsNullOrEmpty(name)) throw new InvalidOperationException("The folder needs a DisplayName.");
            string d = System.IO.Path.Combine(Store.Dir(p.Mailbox, p.Path), Store.Esc(name));
            // A duplicate name also throws InvalidOperationException here, not EWS's
            // ServiceResponseException.
            if (Directory.Exists(d)) throw new InvalidOperationException("A folder with the specified name already exists.");
            Directory.CreateDirectory(d);
            Id = p.Child(name);
            name = null;
        }
    }
}
