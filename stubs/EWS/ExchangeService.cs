// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data) and for the Exchange server
// behind it: each mailbox is a folder <store>/<smtp address>/, each mail folder a sub-folder, each item
// a numbered .eml (mail saved from MIME content) or .xml (its set properties) file.
// <store> is %EWS_STORE_DIR%, else %LOCALAPPDATA%/ExchangeStore, else <temp>/ExchangeStore.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    /// <summary>
    /// The store root is read on every access, so changing EWS_STORE_DIR redirects all later calls.
    /// </summary>
    internal static class Store
    {
        public static string Root => Environment.GetEnvironmentVariable("EWS_STORE_DIR") is string s && s != "" ? s
            : Path.Combine(Environment.GetEnvironmentVariable("LOCALAPPDATA") ?? Path.GetTempPath(), "ExchangeStore");
        public static string[] Mailboxes() => Directory.Exists(Root) ? Directory.GetDirectories(Root).Select(d => Unesc(Path.GetFileName(d))).OrderBy(m => m).ToArray() : new string[0];
        // Names are kept readable; only characters a file name cannot hold (and %) become %XX.
        public static string Esc(string n) => string.Concat(n.Select(c => c == '%' || c == '/' || c == '\\' || Path.GetInvalidFileNameChars().Contains(c) ? "%" + ((int)c).ToString("X2") : c.ToString()));
        public static string Unesc(string n) => Uri.UnescapeDataString(n);
        public static string PathOf(string mailbox, string path)
        {
            string d = Path.Combine(Root, Esc(mailbox.ToLowerInvariant()));
            foreach (string p in path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries)) d = Path.Combine(d, Esc(p));
            return d;
        }
        public static string Dir(string mailbox, string path) => Directory.CreateDirectory(PathOf(mailbox, path)).FullName;
        public static string WellKnownPath(WellKnownFolderName n) => n == WellKnownFolderName.MsgFolderRoot ? "" : n.ToString();
    }

    public abstract class ExchangeCredentials { }
    public class WebCredentials : ExchangeCredentials
    {
        public WebCredentials(string username, string password) { User = username; Password = password; }
        internal string User, Password;
    }
    public class OAuthCredentials : ExchangeCredentials
    {
        public OAuthCredentials(string token) { Token = token; }
        internal string Token;
    }
    public class Mailbox
    {
        public Mailbox(string smtpAddress) { Address = smtpAddress; }
        public string Address { get; set; }
    }

    public class ExchangeService
    {
        public Uri Url { get; set; }
        public ExchangeCredentials Credentials { get; set; }
        public bool UseDefaultCredentials { get; set; }
        public IDictionary<string, string> HttpHeaders { get; } = new Dictionary<string, string>();
        public int Timeout { get; set; } = 100000;

        // The mailbox a request acts on: the one a folder id names, else X-AnchorMailbox, else the login's user.
        internal string MailboxFor(Mailbox m)
        {
            if (Url == null) throw new InvalidOperationException("The Url property on the ExchangeService object must be set.");
            string who = m?.Address;
            if (string.IsNullOrEmpty(who) && HttpHeaders.TryGetValue("X-AnchorMailbox", out string a)) who = a;
            // Credentials are not verified here: any password or token is accepted, where Exchange
            // rejects a bad login with 401.
            if (string.IsNullOrEmpty(who)) who = (Credentials as WebCredentials)?.User;
            if (string.IsNullOrEmpty(who)) throw new InvalidOperationException("The request failed. The remote server returned an error: (401) Unauthorized.");
            if (who.Contains('\\')) who = who.Substring(who.LastIndexOf('\\') + 1);
            return who;
        }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view) => FindFolders(new FolderId(parentFolderName), view);
        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            FolderId p = parentFolderId.Resolve(this);
            var r = new FindFoldersResults();
            foreach (string d in Directory.GetDirectories(Store.Dir(p.Mailbox, p.Path)).OrderBy(x => x).Take(view.PageSize))
                r.Folders.Add(new Folder(this) { Id = p.Child(Store.Unesc(Path.GetFileName(d))) });
            return r;
        }

        // Directory look-up: the store's mailboxes whose address contains the text ("smtp:" prefix dropped).
        public NameResolutionCollection ResolveName(string nameToResolve, ResolveNameSearchLocation searchScope, bool returnContactDetails, PropertySet contactDataPropertySet)
        {
            MailboxFor(null);
            string t = (nameToResolve ?? "").Trim();
            if (t.StartsWith("smtp:", StringComparison.OrdinalIgnoreCase)) t = t.Substring(5);
            var r = new NameResolutionCollection();
            // Contact is always filled here, and the search scope and property set are ignored;
            // EWS returns contact details only when returnContactDetails is true.
            foreach (string m in Store.Mailboxes().Where(m => m.IndexOf(t, StringComparison.OrdinalIgnoreCase) >= 0))
                r.Add(new NameResolution { Mailbox = new EmailAddress(m), Contact = new Contact(this) { Alias = m.Split('@')[0], DisplayName = m.Split('@')[0] } });
            return r;
        }
    }

    public enum ResolveNameSearchLocation { DirectoryOnly }
    public enum BasePropertySet { FirstClassProperties }
    public class PropertySet { public PropertySet(BasePropertySet basePropertySet) { } }
    public enum MapiPropertyType { Binary }
    public class ExtendedPropertyDefinition
    {
        /// <summary>
        /// Tag and type are dropped here; the EWS class keeps them as Tag and MapiType.
        /// </summary>
        public ExtendedPropertyDefinition(int tag, MapiPropertyType mapiType) { }
    }
    public class NameResolution
    {
        public EmailAddress Mailbox { get; internal set; }
        public Contact Contact { get; internal set; }
    }
    public class NameResolutionCollection : IEnumerable<NameResolution>
    {
        readonly List<NameResolution> list = new List<NameResolution>();
        internal void Add(NameResolution n) => list.Add(n);
        public IEnumerator<NameResolution> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
