// Stand-in for Aspose.Email's IMAP client, on MailKit. Each call connects and logs in when needed.
using System.Collections.Generic;
using System.Linq;
using MailKit;
using MailKit.Security;
using MimeKit;
using MK = MailKit.Net.Imap;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions { Auto, SSLAuto, SSLExplicit, SSLImplicit }
}

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        public string Name { get; }
        internal ImapFolderInfo(IMailFolder f) { Name = f.FullName; }
    }

    public class ImapFolderInfoCollection : List<ImapFolderInfo> { }

    public class ImapClient
    {
        readonly MK.ImapClient client = new MK.ImapClient();
        public string Host { get; set; }
        public int Port { get; set; } = 143;
        public string Username { get; set; }
        public string Password { get; set; }
        public SecurityOptions SecurityOptions { get; set; } = SecurityOptions.Auto;
        public ImapFolderInfo CurrentFolder { get; private set; }

        MK.ImapClient Client()
        {
            lock (client)
            {
                if (!client.IsConnected)
                {
                    var o = SecurityOptions == SecurityOptions.SSLImplicit ? SecureSocketOptions.SslOnConnect
                        : SecurityOptions == SecurityOptions.SSLExplicit ? SecureSocketOptions.StartTls
                        : SecurityOptions == SecurityOptions.SSLAuto ? (Port == 993 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTls)
                        : SecureSocketOptions.Auto;
                    client.Connect(Host, Port, o);
                }
                if (!client.IsAuthenticated) client.Authenticate(Username, Password);
                return client;
            }
        }

        IMailFolder Folder(string name) => Client().GetFolder(name);

        public string Delimiter => Client().PersonalNamespaces[0].DirectorySeparator.ToString();

        public ImapFolderInfoCollection ListFolders()
        {
            var c = Client();
            var list = new ImapFolderInfoCollection();
            list.AddRange(c.GetFolders(c.PersonalNamespaces[0]).Select(f => new ImapFolderInfo(f)));
            return list;
        }

        public bool ExistFolder(string name)
        {
            try { Folder(name); return true; }
            catch (FolderNotFoundException) { return false; }
        }

        public void CreateFolder(string name)
        {
            var c = Client();
            int i = name.LastIndexOf(Delimiter);
            var parent = i < 0 ? c.GetFolder(c.PersonalNamespaces[0]) : c.GetFolder(name.Substring(0, i));
            parent.Create(name.Substring(i + 1), true);
        }

        public ImapFolderInfo GetFolderInfo(string name) => new ImapFolderInfo(Folder(name));

        public void SelectFolder(string name)
        {
            var f = Folder(name);
            f.Open(FolderAccess.ReadWrite);
            CurrentFolder = new ImapFolderInfo(f);
        }

        public void SubscribeFolder(string name) => Folder(name).Subscribe();

        public void AppendMessage(string folderName, string path) => Folder(folderName).Append(MimeMessage.Load(path));
    }
}
