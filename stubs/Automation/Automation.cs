// Stand-in for System.Management.Automation (remote PowerShell to Exchange): a runspace "connects" to the
// Exchange stand-in's local store, and any command lists its mailboxes as objects with the usual mailbox properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Security;
using Microsoft.Exchange.WebServices.Data;

namespace System.Management.Automation
{
    public sealed class PSCredential
    {
        public PSCredential(string userName, SecureString password) { UserName = userName; Password = password; }
        public string UserName { get; }
        public SecureString Password { get; }
    }
    public class PSMemberInfo
    {
        internal PSMemberInfo(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; set; }
    }
    public class PSMemberInfoCollection<T> where T : PSMemberInfo
    {
        internal readonly List<T> list = new List<T>();
        public T this[string name] => list.FirstOrDefault(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));
    }
    public class PSObject
    {
        public PSMemberInfoCollection<PSMemberInfo> Members { get; } = new PSMemberInfoCollection<PSMemberInfo>();
        internal static PSObject Mailbox(string smtp)
        {
            var o = new PSObject();
            string alias = smtp.Split('@')[0];
            foreach (var p in new[] { ("Name", alias), ("Alias", alias), ("PrimarySmtpAddress", smtp), ("WindowsEmailAddress", smtp), ("UserPrincipalName", smtp) })
                o.Members.list.Add(new PSMemberInfo(p.Item1, p.Item2));
            return o;
        }
    }
}

namespace System.Management.Automation.Runspaces
{
    public enum AuthenticationMechanism { Default, Basic, Negotiate, Kerberos }
    public abstract class RunspaceConnectionInfo { }
    public sealed class WSManConnectionInfo : RunspaceConnectionInfo
    {
        public WSManConnectionInfo(Uri uri, string shellUri, PSCredential credential) { ConnectionUri = uri; ShellUri = shellUri; Credential = credential; }
        public Uri ConnectionUri { get; }
        public string ShellUri { get; }
        public PSCredential Credential { get; }
        public AuthenticationMechanism AuthenticationMechanism { get; set; }
        public bool SkipCACheck { get; set; }
        public bool SkipCNCheck { get; set; }
        public bool SkipRevocationCheck { get; set; }
        public int MaximumConnectionRedirectionCount { get; set; }
    }
    public static class RunspaceFactory
    {
        public static Runspace CreateRunspace(RunspaceConnectionInfo connectionInfo) => new Runspace(connectionInfo);
    }
    public class Runspace : IDisposable
    {
        internal Runspace(RunspaceConnectionInfo connectionInfo) { ConnectionInfo = connectionInfo; }
        public RunspaceConnectionInfo ConnectionInfo { get; }
        internal bool opened;
        public void Open() => opened = true;
        public void Close() => opened = false;
        public void Dispose() => opened = false;
        public Pipeline CreatePipeline() => new Pipeline(this);
    }
    public class Command
    {
        public Command(string command) { CommandText = command; }
        public string CommandText { get; }
        public CommandParameterCollection Parameters { get; } = new CommandParameterCollection();
    }
    public class CommandParameter { public CommandParameter(string name, object value) { Name = name; Value = value; } public string Name { get; } public object Value { get; } }
    public class CommandParameterCollection : Collection<CommandParameter> { public void Add(string name, object value) => Add(new CommandParameter(name, value)); }
    public class CommandCollection : Collection<Command> { }
    public class Pipeline : IDisposable
    {
        internal Pipeline(Runspace runspace) { Runspace = runspace; }
        public Runspace Runspace { get; }
        public CommandCollection Commands { get; } = new CommandCollection();
        public Collection<PSObject> Invoke()
        {
            if (!Runspace.opened) throw new InvalidOperationException("The runspace is not open.");
            var r = new Collection<PSObject>();
            if (Commands.Count > 0) foreach (string m in Store.Mailboxes()) r.Add(PSObject.Mailbox(m));
            return r;
        }
        public void Stop() { }
        public void Dispose() { }
    }
}
