/*
 * A Windows Forms dialog that signs a user in to an Exchange Web Services mailbox and gathers the
 * mailbox addresses that the account can see. The first tab takes a username and password, either
 * for the hosted service or for a server named by a domain. It tests the connection on a worker
 * thread by listing the root folders, then collects addresses through EWS name resolution and a
 * remote PowerShell command. The second tab gets an OAuth token through MSAL and then follows the
 * same test and collection. After a sign-in succeeds, the fields are written to a settings file
 * that the Load handler reads back to fill the form.
 */
using Microsoft.Exchange.WebServices.Data;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Security;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
namespace TorbeTo
{
    public class EWS_Office365Login : System.Windows.Forms.Form
    {
        private bool login_done = false;

        /// <summary>
        /// Set to true by both cancel buttons and reset to false when a first-tab sign-in begins.
        /// </summary>
        private bool cancelled;

        /// <summary>
        /// Caption for the validation message boxes on the first tab.
        /// </summary>
        private string base_main_title;

        /// <summary>
        /// Copied into the window title at load, but only when it is not empty.
        /// </summary>
        private string _box_title;

        private ExchangeService _exservices;

        /// <summary>
        /// Chooses between the hosted and the domain path. The radio buttons set it, and so does
        /// the domain line of the settings file at load.
        /// </summary>
        private bool _IsOffice365DrectConnect;

        /// <summary>
        /// Written by the worker thread and by mailbox collection. doCreateExchangeServer stops
        /// waiting as soon as this is non-empty.
        /// </summary>
        private string _errormessage;

        /// <summary>
        /// Created again on every load. AddEmailLocally appends to it, and both GetMailBoxList
        /// overloads return this same instance.
        /// </summary>
        private List<string> _MailBoxList;

        /// <summary>
        /// Success flag shared by the connect paths: true only after the root folder listing has
        /// returned.
        /// </summary>
        private bool _connecting_thread;

        private string _SERVER;

        private string _usertype;

        private string _username;

        private string _password;

        private string _exchange_version;

        private string _domain_name;

        /// <summary>
        /// Copied from the second tab in button3_Click and given to MSAL as the application and
        /// tenant.
        /// </summary>
        private string ClientID;

        private string TenantID;

        /// <summary>
        /// Used only by the username-and-password token path. modernpassword is also saved to the
        /// settings file after a modern sign-in.
        /// </summary>
        private string modernusername;

        private string modernpassword;

        /// <summary>
        /// The single scope passed to both MSAL token requests.
        /// </summary>
        private string[] scopes;

        /// <summary>
        /// Read line by line in the Load handler. Each successful sign-in overwrites the whole
        /// file.
        /// </summary>
        private string settingsfile;

        private HttpClient httpClient;

        private string webclientId;

        private string weburl;

        private string webemailId;

        private string asyncstate;

        private string content;

        private ExtendedPropertyDefinition pidTagAccess;

        private IContainer components;

        private Panel panel1;

        private Label metroLabel1;

        private ProgressBar metroProgressBar1;

        private Label label1;

        private Button metroButton2;

        private TextBox guna2TextBox2;

        private Button metroButton1;

        private Label label2;

        private TextBox guna2TextBox1;

        private RadioButton guna2RadioButton1;

        private Label label3;

        private RadioButton guna2RadioButton2;

        private TextBox guna2TextBox4;

        private Label label4;

        private GroupBox groupBox1;

        private Panel panel2;

        private PictureBox pictureBox1;

        private MetroFramework.Controls.MetroTabControl metroTabControl1;

        private MetroFramework.Controls.MetroTabPage metroTabPage1;

        private MetroFramework.Controls.MetroTabPage metroTabPage2;

        private CheckBox metroCheckBox5;

        private Label label5;

        private Label label16;

        private Button button3;

        private ProgressBar progressBar1;

        private Button button2;

        private Label label7;

        private TextBox guna2TextBox5;

        private Label label8;

        private TextBox metroTextBox4;

        private Label label9;

        private TextBox metroTextBox7;

        private Label label10;

        private TextBox guna2TextBox6;

        private LinkLabel linkLabel2;

        private LinkLabel linkLabel1;

        public string box_title
        {
            get
            {
                return _box_title;
            }
            set
            {
                _box_title = value;
            }
        }

        public ExchangeService exservices
        {
            get
            {
                return _exservices;
            }
            set
            {
                _exservices = value;
            }
        }

        public bool isOffice365
        {
            get
            {
                return _IsOffice365DrectConnect;
            }
            set
            {
                _IsOffice365DrectConnect = value;
            }
        }

        public string errormessage
        {
            get
            {
                return _errormessage;
            }
            set
            {
                _errormessage = value;
            }
        }

        public List<string> MailBoxList
        {
            get
            {
                return _MailBoxList;
            }
            set
            {
                _MailBoxList = value;
            }
        }

        /// <summary>
        /// Written on the worker thread by dostartconnect and polled on the UI thread by
        /// doCreateExchangeServer.
        /// </summary>
        public bool connecting_thread
        {
            get
            {
                return _connecting_thread;
            }
            set
            {
                _connecting_thread = value;
            }
        }

        public string SERVER
        {
            get
            {
                return _SERVER;
            }
            set
            {
                _SERVER = value;
            }
        }

        public string usertype
        {
            get
            {
                return _usertype;
            }
            set
            {
                _usertype = value;
            }
        }

        public string username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        public string password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public string exchange_version
        {
            get
            {
                return _exchange_version;
            }
            set
            {
                _exchange_version = value;
            }
        }

        public string domain_name
        {
            get
            {
                return _domain_name;
            }
            set
            {
                _domain_name = value;
            }
        }

        /// <summary>
        /// Fills the defaults and builds the controls. It then changes process-wide TLS and
        /// certificate settings, swallowing any exception so that the form still opens.
        /// </summary>
        public EWS_Office365Login()
        {
            base_main_title = StringLiterals.Get(6278);
            ClientID = "";
            TenantID = "";
            modernusername = "";
            modernpassword = "";
            scopes = new string[1] { StringLiterals.Get(6352) };
            settingsfile = StringLiterals.Get(6456);
            httpClient = new HttpClient();
            webclientId = "";
            weburl = "";
            webemailId = "";
            asyncstate = "";
            content = "";
            pidTagAccess = new ExtendedPropertyDefinition(26264, MapiPropertyType.Binary);
            InitializeComponent();
            try
            {
                // SecurityProtocol is a process-wide setting, so every later ServicePointManager
                // connection in the process uses this protocol set.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                Run();
            }
            catch
            {
            }
        }

        public void Run()
        {
            // Delegate.Combine appends to any callback already installed. Invoking a multicast
            // delegate returns the last delegate's result, so ValidateServerCertificate decides.
            // Each form constructed adds one more entry to the invocation list.
            ServicePointManager.ServerCertificateValidationCallback = (RemoteCertificateValidationCallback)Delegate.Combine(ServicePointManager.ServerCertificateValidationCallback, new RemoteCertificateValidationCallback(ValidateServerCertificate));
        }

        /// <summary>
        /// Accepts a certificate outright when there are no policy errors. Otherwise the user
        /// decides through a Yes/No box, and Yes accepts. Because the method is static, it runs on
        /// whichever thread makes the request, including worker threads.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }
            if (System.Windows.Forms.MessageBox.Show(StringLiterals.Get(6482), StringLiterals.Get(6574), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                return true;
            }
            return false;
        }

        private void EWS_Office365Login_Load(object sender, EventArgs e)
        {
            // Sets the radio buttons from isOffice365 before the settings file can override them.
            // Their CheckedChanged handlers then enable or disable the domain box.
            if (isOffice365)
            {
                guna2RadioButton1.Checked = true;
                guna2RadioButton2.Checked = false;
            }
            else
            {
                guna2RadioButton2.Checked = true;
                guna2RadioButton1.Checked = false;
            }
            if (!string.IsNullOrEmpty(box_title))
            {
                Text = box_title;
            }
            // A new list is created here, so addresses gathered during an earlier showing of the
            // form are dropped.
            MailBoxList = new List<string>();
            try
            {
                metroTabControl1.SelectedTab = metroTabPage1;
                // Each line is tested against five markers using Contains. The value is the line
                // with its marker text removed and trimmed. One try covers the whole loop, so an
                // exception stops reading at that line and keeps the fields filled so far.
                if (File.Exists(settingsfile))
                {
                    foreach (string line in File.ReadAllLines(settingsfile))
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            if (line.Contains(StringLiterals.Get(6622)))
                            {
                                guna2TextBox1.Text = line.Replace(StringLiterals.Get(6636), "").Trim();
                                guna2TextBox5.Text = line.Replace(StringLiterals.Get(6636), "").Trim();
                            }
                            if (line.Contains(StringLiterals.Get(6654)))
                            {
                                // The password is stored as Base64 of DPAPI data with CurrentUser
                                // scope, so only the same Windows user can unprotect it. Any other
                                // user's data throws here and ends the loop.
                                guna2TextBox2.Text = Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(line.Replace(StringLiterals.Get(6674), "").Trim()), null, DataProtectionScope.CurrentUser));
                                guna2TextBox6.Text = guna2TextBox2.Text;
                            }
                            if (line.Contains(StringLiterals.Get(6698)))
                            {
                                guna2TextBox4.Text = line.Replace(StringLiterals.Get(6714), "").Trim();
                                // A non-empty domain switches to the domain path, and an empty one
                                // switches to the hosted path. The saved file therefore decides
                                // the mode over the isOffice365 value applied above.
                                if (!string.IsNullOrEmpty(guna2TextBox4.Text))
                                {
                                    guna2RadioButton2.Checked = true;
                                    isOffice365 = false;
                                }
                                else
                                {
                                    guna2RadioButton1.Checked = true;
                                    isOffice365 = true;
                                }
                            }
                            if (line.Contains(StringLiterals.Get(6734)))
                            {
                                metroTextBox4.Text = line.Replace(StringLiterals.Get(6754), "").Trim();
                                // A saved client ID moves the user to the second tab, since only
                                // modern sign-in writes that line.
                                if (!string.IsNullOrEmpty(metroTextBox4.Text))
                                {
                                    metroTabControl1.SelectedTab = metroTabPage2;
                                }
                            }
                            if (line.Contains(StringLiterals.Get(6778)))
                            {
                                metroTextBox7.Text = line.Replace(StringLiterals.Get(6798), "").Trim();
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private bool IsValidEmail(string email)
        {
            try
            {
                MailAddress mailAddress = new MailAddress(email);
                return mailAddress.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs dostartconnect on a new thread and keeps the UI responsive with DoEvents every 100
        /// ms. It stops when the flag turns true or an error message appears. The button and the
        /// password box stay disabled only for the length of the wait.
        /// </summary>
        private void doCreateExchangeServer()
        {
            // Both values are cleared before the thread starts, so the loop cannot see a result
            // left over from an earlier attempt.
            connecting_thread = false;
            errormessage = "";
            Thread thread = new Thread(dostartconnect);
            metroButton1.Enabled = false;
            guna2TextBox2.Enabled = false;
            thread.Start();
            while (!connecting_thread)
            {
                System.Windows.Forms.Application.DoEvents();
                Thread.Sleep(100);
                if (!string.IsNullOrEmpty(errormessage))
                {
                    break;
                }
            }
            metroButton1.Enabled = true;
            guna2TextBox2.Enabled = true;
        }

        /// <summary>
        /// Tests credentials by listing every folder under the message root, with a page size of
        /// int.MaxValue. Success is recorded before the settings file is written, and a failed
        /// write is swallowed, so it never turns a success into a failure.
        /// </summary>
        private void dostartconnect()
        {
            connecting_thread = false;
            try
            {
                // The hosted path uses a fixed service URL. The else path builds the URL around
                // domain_name.
                if (isOffice365)
                {
                    exservices = new ExchangeService();
                    exservices.Credentials = new WebCredentials(username, password);
                    exservices.Url = new Uri(StringLiterals.Get(6822));
                    Mailbox item = new Mailbox(username);
                    FolderView view = new FolderView(int.MaxValue);
                    try
                    {
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        connecting_thread = true;
                        try
                        {
                            string settingsText = "";
                            settingsText = settingsText + StringLiterals.Get(6636) + username + Environment.NewLine;
                            // The password is protected with DPAPI for the current user and
                            // Base64-encoded, which is the form the Load handler decodes.
                            settingsText = settingsText + StringLiterals.Get(6674) + Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser)) + Environment.NewLine;
                            File.WriteAllText(settingsfile, settingsText);
                        }
                        catch
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        // Sets the error message, which releases the polling loop, and shows the
                        // message box from this worker thread.
                        errormessage = ex.Message;
                        connecting_thread = false;
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    exservices = new ExchangeService();
                    exservices.UseDefaultCredentials = false;
                    exservices.Credentials = new WebCredentials(username, password);
                    // The URL is the fixed prefix, then domain_name, then the fixed suffix. A
                    // malformed domain makes the Uri constructor throw, and the outer catch
                    // handles it.
                    exservices.Url = new Uri(StringLiterals.Get(6920) + domain_name + StringLiterals.Get(6940));
                    Mailbox item2 = new Mailbox(username);
                    FolderView view = new FolderView(int.MaxValue);
                    try
                    {
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        connecting_thread = true;
                        try
                        {
                            string settingsText = "";
                            settingsText = settingsText + StringLiterals.Get(6636) + username + Environment.NewLine;
                            settingsText = settingsText + StringLiterals.Get(6674) + Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser)) + Environment.NewLine;
                            // The domain line is written only on this path, so the next load
                            // restores the domain mode.
                            settingsText = settingsText + StringLiterals.Get(6714) + domain_name + Environment.NewLine;
                            File.WriteAllText(settingsfile, settingsText);
                        }
                        catch
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        errormessage = ex.Message;
                        connecting_thread = false;
                        System.Windows.Forms.MessageBox.Show(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
                connecting_thread = false;
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Resolves a fixed name against the directory only, with contact data included. It adds
        /// the address of each result whose contact has an alias. Errors are stored in errormessage
        /// instead of thrown.
        /// </summary>
        private List<string> GetMailBoxList(ExchangeService exService)
        {
            try
            {
                PropertySet propertySet = new PropertySet(BasePropertySet.FirstClassProperties);
                NameResolutionCollection nameResolutionCollection = exService.ResolveName(StringLiterals.Get(6980), ResolveNameSearchLocation.DirectoryOnly, true, propertySet);
                foreach (NameResolution item in nameResolutionCollection)
                {
                    if (item.Contact.Alias != null)
                    {
                        AddEmailLocally(item.Mailbox.Address);
                    }
                }
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
            }
            return MailBoxList;
        }

        /// <summary>
        /// Gathers addresses in two stages: EWS name resolution first, then a remote PowerShell
        /// command. A failure in the first stage is recorded but does not stop the second. Later
        /// errors overwrite earlier ones.
        /// </summary>
        private List<string> GetMailBoxList(bool Office365Drect)
        {
            errormessage = "";
            try
            {
                PropertySet propertySet = new PropertySet(BasePropertySet.FirstClassProperties);
                NameResolutionCollection nameResolutionCollection = exservices.ResolveName(StringLiterals.Get(6980), ResolveNameSearchLocation.DirectoryOnly, true, propertySet);
                foreach (NameResolution item in nameResolutionCollection)
                {
                    if (item.Contact.Alias != null)
                    {
                        AddEmailLocally(item.Mailbox.Address);
                    }
                }
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
            }
            Runspace runspace = null;
            try
            {
                // With an empty password the PowerShell stage is skipped, and the list holds only
                // what name resolution found.
                if (!string.IsNullOrEmpty(password))
                {
                    // Assigns the callback, which replaces any invocation list built up by Run
                    // with this one delegate.
                    InitializeServerCertificateValidationCallback();
                    SecureString secureString = new SecureString();
                    // PSCredential accepts only a SecureString, so the plain password is copied
                    // into one character by character.
                    foreach (char c in password)
                    {
                        secureString.AppendChar(c);
                    }
                    PSCredential credential = new PSCredential(username, secureString);
                    WSManConnectionInfo wSManConnectionInfo;
                    if (Office365Drect)
                    {
                        // The hosted mode uses a fixed endpoint with Basic authentication. The
                        // domain mode builds the endpoint around domain_name, uses Kerberos, and
                        // turns off certificate authority, name and revocation checks.
                        wSManConnectionInfo = new WSManConnectionInfo(new Uri(StringLiterals.Get(6994)), StringLiterals.Get(7106), credential);
                        wSManConnectionInfo.AuthenticationMechanism = AuthenticationMechanism.Basic;
                    }
                    else
                    {
                        wSManConnectionInfo = new WSManConnectionInfo(new Uri(StringLiterals.Get(7226) + domain_name + StringLiterals.Get(7244)), StringLiterals.Get(7106), credential);
                        wSManConnectionInfo.AuthenticationMechanism = AuthenticationMechanism.Kerberos;
                    }
                    if (!Office365Drect)
                    {
                        wSManConnectionInfo.SkipCACheck = true;
                        wSManConnectionInfo.SkipCNCheck = true;
                        wSManConnectionInfo.SkipRevocationCheck = true;
                    }
                    // Lets the WS-Management connection follow up to four redirects.
                    wSManConnectionInfo.MaximumConnectionRedirectionCount = 4;
                    runspace = RunspaceFactory.CreateRunspace(wSManConnectionInfo);
                    runspace.Open();
                    Command command = new Command(StringLiterals.Get(7284));
                    command.Parameters.Add(StringLiterals.Get(7310), StringLiterals.Get(7334));
                    Pipeline pipeline = runspace.CreatePipeline();
                    pipeline.Commands.Add(command);
                    // Each result object is read through a different property name in each mode. A
                    // missing member or a null value throws, and the catch below stops collection
                    // at that point.
                    foreach (PSObject mailboxObject in pipeline.Invoke())
                    {
                        if (Office365Drect)
                        {
                            AddEmailLocally(mailboxObject.Members[StringLiterals.Get(7356)].Value.ToString());
                        }
                        else
                        {
                            AddEmailLocally(mailboxObject.Members[StringLiterals.Get(7398)].Value.ToString());
                        }
                    }
                    // The runspace is closed and disposed after a normal run. On an exception the
                    // catch disposes it instead.
                    pipeline.Runspace.Close();
                    pipeline.Runspace.Dispose();
                    pipeline.Stop();
                    pipeline.Dispose();
                }
            }
            catch (Exception ex)
            {
                errormessage = ex.Message;
                runspace?.Dispose();
            }
            return MailBoxList;
        }

        private void AddEmailLocally(string emailadd)
        {
            bool alreadyListed = false;
            foreach (string mailBox in MailBoxList)
            {
                if (mailBox == emailadd)
                {
                    alreadyListed = true;
                    break;
                }
            }
            if (!alreadyListed)
            {
                MailBoxList.Add(emailadd);
            }
        }

        private void InitializeServerCertificateValidationCallback()
        {
            // Plain assignment: after this, ValidateServerCertificate is the only process-wide
            // callback.
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
        }

        /// <summary>
        /// Copies the fields into the public properties before validating them. The hosted mode
        /// requires a username, a password and an email-shaped username. The domain mode requires a
        /// domain, a username and a password, with no email check.
        /// </summary>
        private void guna2Button1_Click(object sender, EventArgs e)
        {
            login_done = false;
            cancelled = false;
            username = guna2TextBox1.Text;
            password = guna2TextBox2.Text;
            domain_name = guna2TextBox4.Text;
            if (isOffice365)
            {
                if (string.IsNullOrEmpty(guna2TextBox1.Text))
                {
                    System.Windows.Forms.MessageBox.Show(StringLiterals.Get(7438), base_main_title);
                    guna2TextBox1.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(guna2TextBox2.Text))
                {
                    System.Windows.Forms.MessageBox.Show(StringLiterals.Get(7502), base_main_title);
                    guna2TextBox2.Focus();
                    return;
                }
                if (!IsValidEmail(guna2TextBox1.Text))
                {
                    System.Windows.Forms.MessageBox.Show(StringLiterals.Get(7556), base_main_title);
                    guna2TextBox1.Focus();
                    return;
                }
                metroLabel1.Text = StringLiterals.Get(7638);
                metroButton1.Text = StringLiterals.Get(7712);
                metroProgressBar1.Style = ProgressBarStyle.Marquee;
                doCreateExchangeServer();
                // connecting_thread holds the worker's result once doCreateExchangeServer returns.
                // False means errormessage caused the loop to end.
                if (connecting_thread)
                {
                    metroLabel1.Text = StringLiterals.Get(7736);
                    MailBoxList = GetMailBoxList(true);
                    // Zero or one address found gives one usertype value and appends the typed
                    // username with List.Add. Two or more gives the other value, and the list is
                    // left as it is. For example, three found addresses stay three.
                    if (MailBoxList.Count <= 1)
                    {
                        usertype = StringLiterals.Get(7810);
                        MailBoxList.Add(guna2TextBox1.Text);
                    }
                    else
                    {
                        usertype = StringLiterals.Get(7822);
                    }
                    metroButton1.Text = StringLiterals.Get(7852);
                    guna2TextBox2.Enabled = false;
                    guna2TextBox1.Enabled = false;
                    metroButton1.Enabled = false;
                    metroButton2.Enabled = true;
                    metroLabel1.Text = StringLiterals.Get(7874);
                    // Closes the dialog after a successful sign-in, leaving the results in the
                    // public properties.
                    Close();
                }
                else
                {
                    // On failure the button text is reset and the label shows the error, so the
                    // user can try again.
                    metroButton1.Text = StringLiterals.Get(8104);
                    metroLabel1.Text = StringLiterals.Get(8126) + errormessage;
                }
                return;
            }
            if (string.IsNullOrEmpty(guna2TextBox4.Text))
            {
                System.Windows.Forms.MessageBox.Show(this, StringLiterals.Get(8188), StringLiterals.Get(8266), System.Windows.Forms.MessageBoxButtons.OK);
                guna2TextBox4.Focus();
                return;
            }
            if (string.IsNullOrEmpty(guna2TextBox1.Text))
            {
                System.Windows.Forms.MessageBox.Show(StringLiterals.Get(8306), base_main_title);
                guna2TextBox1.Focus();
                return;
            }
            if (string.IsNullOrEmpty(guna2TextBox2.Text))
            {
                System.Windows.Forms.MessageBox.Show(StringLiterals.Get(8338), base_main_title);
                guna2TextBox2.Focus();
                return;
            }
            metroLabel1.Text = StringLiterals.Get(7638);
            metroButton1.Text = StringLiterals.Get(7712);
            metroProgressBar1.Style = ProgressBarStyle.Marquee;
            doCreateExchangeServer();
            if (connecting_thread)
            {
                metroLabel1.Text = StringLiterals.Get(7736);
                MailBoxList = GetMailBoxList(false);
                if (MailBoxList.Count <= 1)
                {
                    usertype = StringLiterals.Get(7810);
                    if (username.Contains('\\'))
                    {
                        string[] userParts = username.Split('\\');
                        string domainPart = userParts[0];
                        string userPart = userParts[1];
                        domainPart = domainPart.Trim();
                        userPart = userPart.Trim();
                        MailBoxList.Add(userPart);
                    }
                    else
                    {
                        MailBoxList.Add(guna2TextBox1.Text);
                    }
                }
                else
                {
                    usertype = StringLiterals.Get(7822);
                }
                metroButton1.Text = StringLiterals.Get(7852);
                metroButton1.Enabled = false;
                metroButton2.Enabled = true;
                guna2TextBox2.Enabled = false;
                guna2TextBox1.Enabled = false;
                metroLabel1.Text = StringLiterals.Get(7874);
                Close();
            }
            else
            {
                metroButton1.Text = StringLiterals.Get(8104);
                metroLabel1.Text = StringLiterals.Get(8126) + errormessage;
            }
        }

        /// <summary>
        /// CheckedChanged fires on both the button losing and the button gaining the check, so each
        /// handler acts only when its own button becomes checked.
        /// </summary>
        private void gunaRadioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (guna2RadioButton1.Checked)
            {
                isOffice365 = true;
                guna2TextBox4.Enabled = false;
            }
        }

        private void gunaRadioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (guna2RadioButton2.Checked)
            {
                isOffice365 = false;
                guna2TextBox4.Enabled = true;
            }
        }

        private void metroButton2_Click(object sender, EventArgs e)
        {
            cancelled = true;
            Close();
        }

        /// <summary>
        /// Pressing Enter in the password box runs the same sign-in as the button. The handler does
        /// not use its sender or arguments, so passing nulls is enough.
        /// </summary>
        private void guna2TextBox2_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                guna2Button1_Click(null, null);
            }
        }

        /// <summary>
        /// Task.Run returns at once, so the token request runs on a thread-pool thread. Its results
        /// come back to the form through Invoke.
        /// </summary>
        private void Connect()
        {
            System.Threading.Tasks.Task.Run(new Action(modenAUTHWindows));
        }

        /// <summary>
        /// Requires a client ID and a tenant ID. The username and password are required only when
        /// the interactive option is cleared.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(metroTextBox4.Text))
            {
                System.Windows.Forms.MessageBox.Show(this, StringLiterals.Get(8370), StringLiterals.Get(8444), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            if (string.IsNullOrEmpty(metroTextBox7.Text))
            {
                System.Windows.Forms.MessageBox.Show(this, StringLiterals.Get(8470), StringLiterals.Get(8444), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            if (!metroCheckBox5.Checked)
            {
                if (string.IsNullOrEmpty(guna2TextBox5.Text))
                {
                    System.Windows.Forms.MessageBox.Show(this, StringLiterals.Get(8544), StringLiterals.Get(8444), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
                if (string.IsNullOrEmpty(guna2TextBox6.Text))
                {
                    System.Windows.Forms.MessageBox.Show(this, StringLiterals.Get(8610), StringLiterals.Get(8444), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
            }
            ClientID = metroTextBox4.Text;
            TenantID = metroTextBox7.Text;
            modernusername = guna2TextBox5.Text;
            modernpassword = guna2TextBox6.Text;
            label16.Text = StringLiterals.Get(8658);
            progressBar1.Style = ProgressBarStyle.Marquee;
            Connect();
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start with a string opens the target through the shell's default handler.
            Process.Start(StringLiterals.Get(8734));
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(StringLiterals.Get(8860));
        }

        private void button2_Click(object sender, EventArgs e)
        {
            cancelled = true;
            Close();
        }

        /// <summary>
        /// Disposes the designer component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two-tab layout and wires every event handler. The first tab holds the mode
        /// radios and a group with the domain, user and password boxes. The second holds the client
        /// and tenant IDs, an interactive option that starts checked, and a username and password.
        /// The Load handler selects the first tab at startup.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EWS_Office365Login));
            panel1 = new Panel();
            metroLabel1 = new Label();
            metroProgressBar1 = new ProgressBar();
            label1 = new Label();
            metroButton2 = new Button();
            guna2TextBox2 = new TextBox();
            metroButton1 = new Button();
            label2 = new Label();
            guna2TextBox1 = new TextBox();
            guna2RadioButton1 = new RadioButton();
            label3 = new Label();
            guna2RadioButton2 = new RadioButton();
            guna2TextBox4 = new TextBox();
            label4 = new Label();
            groupBox1 = new GroupBox();
            panel2 = new Panel();
            pictureBox1 = new PictureBox();
            metroTabControl1 = new MetroFramework.Controls.MetroTabControl();
            metroTabPage1 = new MetroFramework.Controls.MetroTabPage();
            metroTabPage2 = new MetroFramework.Controls.MetroTabPage();
            linkLabel1 = new LinkLabel();
            linkLabel2 = new LinkLabel();
            metroCheckBox5 = new CheckBox();
            label16 = new Label();
            button3 = new Button();
            progressBar1 = new ProgressBar();
            button2 = new Button();
            label7 = new Label();
            guna2TextBox5 = new TextBox();
            label8 = new Label();
            metroTextBox4 = new TextBox();
            label9 = new Label();
            metroTextBox7 = new TextBox();
            label10 = new Label();
            guna2TextBox6 = new TextBox();
            label5 = new Label();
            groupBox1.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize)pictureBox1).BeginInit();
            metroTabControl1.SuspendLayout();
            metroTabPage1.SuspendLayout();
            metroTabPage2.SuspendLayout();
            SuspendLayout();
            panel1.BackColor = Color.FromArgb(224, 224, 224);
            panel1.Location = new Point(6, 90);
            panel1.Name = StringLiterals.Get(2436);
            panel1.Size = new Size(418, 1);
            panel1.TabIndex = 47;
            metroLabel1.AutoSize = true;
            metroLabel1.BackColor = Color.Transparent;
            metroLabel1.ForeColor = Color.Black;
            metroLabel1.Location = new Point(18, 229);
            metroLabel1.Name = StringLiterals.Get(8998);
            metroLabel1.Size = new Size(52, 13);
            metroLabel1.TabIndex = 46;
            metroLabel1.Text = StringLiterals.Get(4662);
            metroLabel1.TextAlign = ContentAlignment.MiddleCenter;
            metroProgressBar1.ForeColor = Color.White;
            metroProgressBar1.Location = new Point(15, 248);
            metroProgressBar1.Name = StringLiterals.Get(9018);
            metroProgressBar1.Size = new Size(561, 10);
            metroProgressBar1.Style = ProgressBarStyle.Continuous;
            metroProgressBar1.TabIndex = 45;
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.ForeColor = Color.Black;
            label1.Location = new Point(24, 60);
            label1.Name = StringLiterals.Get(3396);
            label1.Size = new Size(98, 17);
            label1.TabIndex = 44;
            label1.Text = StringLiterals.Get(9046);
            metroButton2.BackColor = Color.FromArgb(107, 92, 115);
            metroButton2.FlatAppearance.BorderColor = Color.White;
            metroButton2.FlatStyle = FlatStyle.Flat;
            metroButton2.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            metroButton2.ForeColor = Color.White;
            metroButton2.Location = new Point(320, 267);
            metroButton2.Name = StringLiterals.Get(9078);
            metroButton2.Size = new Size(115, 38);
            metroButton2.TabIndex = 43;
            metroButton2.Text = StringLiterals.Get(3492);
            metroButton2.TextImageRelation = TextImageRelation.ImageBeforeText;
            metroButton2.UseVisualStyleBackColor = false;
            metroButton2.Click += new EventHandler(metroButton2_Click);
            guna2TextBox2.Location = new Point(147, 81);
            guna2TextBox2.Name = StringLiterals.Get(9114);
            guna2TextBox2.Size = new Size(408, 20);
            guna2TextBox2.TabIndex = 38;
            guna2TextBox2.UseSystemPasswordChar = true;
            guna2TextBox2.KeyDown += new KeyEventHandler(guna2TextBox2_KeyDown);
            metroButton1.BackColor = Color.FromArgb(107, 92, 115);
            metroButton1.FlatAppearance.BorderColor = Color.White;
            metroButton1.FlatStyle = FlatStyle.Flat;
            metroButton1.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            metroButton1.ForeColor = Color.White;
            metroButton1.Location = new Point(164, 267);
            metroButton1.Name = StringLiterals.Get(9158);
            metroButton1.Size = new Size(150, 37);
            metroButton1.TabIndex = 34;
            metroButton1.Text = StringLiterals.Get(8104);
            metroButton1.TextImageRelation = TextImageRelation.ImageBeforeText;
            metroButton1.UseVisualStyleBackColor = false;
            metroButton1.Click += new EventHandler(guna2Button1_Click);
            label2.AutoSize = true;
            label2.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.ForeColor = Color.Black;
            label2.Location = new Point(11, 81);
            label2.Name = StringLiterals.Get(2226);
            label2.Size = new Size(81, 17);
            label2.TabIndex = 36;
            label2.Text = StringLiterals.Get(4558);
            guna2TextBox1.Location = new Point(147, 50);
            guna2TextBox1.Name = StringLiterals.Get(9188);
            guna2TextBox1.Size = new Size(408, 20);
            guna2TextBox1.TabIndex = 37;
            guna2RadioButton1.AutoSize = true;
            guna2RadioButton1.BackColor = Color.Transparent;
            guna2RadioButton1.Checked = true;
            guna2RadioButton1.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            guna2RadioButton1.ForeColor = Color.Black;
            guna2RadioButton1.Location = new Point(162, 59);
            guna2RadioButton1.Name = StringLiterals.Get(9226);
            guna2RadioButton1.Size = new Size(87, 21);
            guna2RadioButton1.TabIndex = 39;
            guna2RadioButton1.TabStop = true;
            guna2RadioButton1.Text = StringLiterals.Get(9248);
            guna2RadioButton1.UseVisualStyleBackColor = false;
            guna2RadioButton1.CheckedChanged += new EventHandler(gunaRadioButton1_CheckedChanged);
            label3.AutoSize = true;
            label3.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label3.ForeColor = Color.Black;
            label3.Location = new Point(11, 50);
            label3.Name = StringLiterals.Get(4786);
            label3.Size = new Size(79, 17);
            label3.TabIndex = 35;
            label3.Text = StringLiterals.Get(9270);
            guna2RadioButton2.AutoSize = true;
            guna2RadioButton2.BackColor = Color.Transparent;
            guna2RadioButton2.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            guna2RadioButton2.ForeColor = Color.Black;
            guna2RadioButton2.Location = new Point(320, 58);
            guna2RadioButton2.Name = StringLiterals.Get(9292);
            guna2RadioButton2.Size = new Size(134, 21);
            guna2RadioButton2.TabIndex = 40;
            guna2RadioButton2.Text = StringLiterals.Get(9314);
            guna2RadioButton2.UseVisualStyleBackColor = false;
            guna2RadioButton2.CheckedChanged += new EventHandler(gunaRadioButton2_CheckedChanged);
            guna2TextBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            guna2TextBox4.Enabled = false;
            guna2TextBox4.Location = new Point(147, 19);
            guna2TextBox4.Name = StringLiterals.Get(9348);
            guna2TextBox4.Size = new Size(408, 20);
            guna2TextBox4.TabIndex = 42;
            label4.AutoSize = true;
            label4.Enabled = false;
            label4.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label4.ForeColor = Color.Black;
            label4.Location = new Point(9, 19);
            label4.Name = StringLiterals.Get(4432);
            label4.Size = new Size(114, 17);
            label4.TabIndex = 41;
            label4.Text = StringLiterals.Get(9382);
            groupBox1.BackColor = Color.Transparent;
            groupBox1.Controls.Add(guna2TextBox4);
            groupBox1.Controls.Add(label4);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(guna2TextBox1);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(guna2TextBox2);
            groupBox1.Location = new Point(15, 91);
            groupBox1.Name = StringLiterals.Get(2166);
            groupBox1.Size = new Size(561, 133);
            groupBox1.TabIndex = 48;
            groupBox1.TabStop = false;
            panel2.BackColor = Color.Transparent;
            panel2.Controls.Add(pictureBox1);
            panel2.Dock = DockStyle.Top;
            panel2.Location = new Point(0, 0);
            panel2.Name = StringLiterals.Get(4948);
            panel2.Size = new Size(682, 100);
            panel2.TabIndex = 49;
            pictureBox1.Image = (Image)resources.GetObject(StringLiterals.Get(414));
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = StringLiterals.Get(452);
            pictureBox1.Size = new Size(682, 97);
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 50;
            pictureBox1.TabStop = false;
            metroTabControl1.Controls.Add(metroTabPage1);
            metroTabControl1.Controls.Add(metroTabPage2);
            metroTabControl1.Location = new Point(12, 136);
            metroTabControl1.Name = StringLiterals.Get(9418);
            metroTabControl1.SelectedIndex = 1;
            metroTabControl1.Size = new Size(658, 365);
            metroTabControl1.Style = MetroFramework.MetroColorStyle.Default;
            metroTabControl1.TabIndex = 50;
            metroTabControl1.Theme = MetroFramework.MetroThemeStyle.Light;
            metroTabPage1.Controls.Add(groupBox1);
            metroTabPage1.Controls.Add(guna2RadioButton2);
            metroTabPage1.Controls.Add(panel1);
            metroTabPage1.Controls.Add(guna2RadioButton1);
            metroTabPage1.Controls.Add(metroLabel1);
            metroTabPage1.Controls.Add(metroButton1);
            metroTabPage1.Controls.Add(metroProgressBar1);
            metroTabPage1.Controls.Add(metroButton2);
            metroTabPage1.Controls.Add(label1);
            metroTabPage1.HorizontalScrollbarBarColor = true;
            metroTabPage1.Location = new Point(4, 35);
            metroTabPage1.Name = StringLiterals.Get(9454);
            metroTabPage1.Size = new Size(650, 326);
            metroTabPage1.TabIndex = 0;
            metroTabPage1.Text = StringLiterals.Get(9484);
            metroTabPage1.VerticalScrollbarBarColor = true;
            metroTabPage2.Controls.Add(linkLabel1);
            metroTabPage2.Controls.Add(linkLabel2);
            metroTabPage2.Controls.Add(metroCheckBox5);
            metroTabPage2.Controls.Add(label16);
            metroTabPage2.Controls.Add(button3);
            metroTabPage2.Controls.Add(progressBar1);
            metroTabPage2.Controls.Add(button2);
            metroTabPage2.Controls.Add(label7);
            metroTabPage2.Controls.Add(guna2TextBox5);
            metroTabPage2.Controls.Add(label8);
            metroTabPage2.Controls.Add(metroTextBox4);
            metroTabPage2.Controls.Add(label9);
            metroTabPage2.Controls.Add(metroTextBox7);
            metroTabPage2.Controls.Add(label10);
            metroTabPage2.Controls.Add(guna2TextBox6);
            metroTabPage2.HorizontalScrollbarBarColor = true;
            metroTabPage2.Location = new Point(4, 35);
            metroTabPage2.Name = StringLiterals.Get(9554);
            metroTabPage2.Size = new Size(650, 326);
            metroTabPage2.TabIndex = 1;
            metroTabPage2.Text = StringLiterals.Get(9584);
            metroTabPage2.VerticalScrollbarBarColor = true;
            linkLabel1.AutoSize = true;
            linkLabel1.BackColor = Color.Transparent;
            linkLabel1.Font = new Font(StringLiterals.Get(0), 9.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkLabel1.LinkColor = Color.Black;
            linkLabel1.Location = new Point(2, 297);
            linkLabel1.Name = StringLiterals.Get(9722);
            linkLabel1.Size = new Size(226, 16);
            linkLabel1.TabIndex = 54;
            linkLabel1.TabStop = true;
            linkLabel1.Text = StringLiterals.Get(9746);
            linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel1_LinkClicked);
            linkLabel2.AutoSize = true;
            linkLabel2.BackColor = Color.Transparent;
            linkLabel2.Font = new Font(StringLiterals.Get(0), 9.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            linkLabel2.LinkColor = Color.Black;
            linkLabel2.Location = new Point(315, 297);
            linkLabel2.Name = StringLiterals.Get(2024);
            linkLabel2.Size = new Size(264, 16);
            linkLabel2.TabIndex = 53;
            linkLabel2.TabStop = true;
            linkLabel2.Text = StringLiterals.Get(9828);
            linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel2_LinkClicked);
            metroCheckBox5.AutoSize = true;
            metroCheckBox5.BackColor = Color.Transparent;
            metroCheckBox5.Checked = true;
            metroCheckBox5.CheckState = CheckState.Checked;
            metroCheckBox5.Location = new Point(21, 108);
            metroCheckBox5.Name = StringLiterals.Get(9920);
            metroCheckBox5.Size = new Size(319, 17);
            metroCheckBox5.TabIndex = 52;
            metroCheckBox5.Text = StringLiterals.Get(9954);
            metroCheckBox5.UseVisualStyleBackColor = false;
            label16.AutoSize = true;
            label16.BackColor = Color.Transparent;
            label16.ForeColor = Color.Black;
            label16.Location = new Point(18, 202);
            label16.Name = StringLiterals.Get(10092);
            label16.Size = new Size(52, 13);
            label16.TabIndex = 50;
            label16.Text = StringLiterals.Get(4662);
            label16.TextAlign = ContentAlignment.MiddleCenter;
            button3.BackColor = Color.FromArgb(107, 92, 115);
            button3.FlatAppearance.BorderColor = Color.White;
            button3.FlatStyle = FlatStyle.Flat;
            button3.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            button3.ForeColor = Color.White;
            button3.Location = new Point(162, 239);
            button3.Name = StringLiterals.Get(3508);
            button3.Size = new Size(150, 40);
            button3.TabIndex = 47;
            button3.Text = StringLiterals.Get(8104);
            button3.TextImageRelation = TextImageRelation.ImageBeforeText;
            button3.UseVisualStyleBackColor = false;
            button3.Click += new EventHandler(button3_Click);
            progressBar1.ForeColor = Color.White;
            progressBar1.Location = new Point(18, 223);
            progressBar1.Name = StringLiterals.Get(10116);
            progressBar1.Size = new Size(561, 10);
            progressBar1.Style = ProgressBarStyle.Continuous;
            progressBar1.TabIndex = 49;
            button2.BackColor = Color.FromArgb(107, 92, 115);
            button2.FlatAppearance.BorderColor = Color.White;
            button2.FlatStyle = FlatStyle.Flat;
            button2.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            button2.ForeColor = Color.White;
            button2.Location = new Point(318, 239);
            button2.Name = StringLiterals.Get(2350);
            button2.Size = new Size(115, 41);
            button2.TabIndex = 48;
            button2.Text = StringLiterals.Get(3492);
            button2.TextImageRelation = TextImageRelation.ImageBeforeText;
            button2.UseVisualStyleBackColor = false;
            button2.Click += new EventHandler(button2_Click);
            label7.AutoSize = true;
            label7.BackColor = Color.Transparent;
            label7.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label7.ForeColor = Color.Black;
            label7.Location = new Point(22, 140);
            label7.Name = StringLiterals.Get(840);
            label7.Size = new Size(206, 17);
            label7.TabIndex = 45;
            label7.Text = StringLiterals.Get(10144);
            guna2TextBox5.Location = new Point(257, 142);
            guna2TextBox5.Name = StringLiterals.Get(10204);
            guna2TextBox5.Size = new Size(322, 20);
            guna2TextBox5.TabIndex = 46;
            label8.AutoSize = true;
            label8.BackColor = Color.Transparent;
            label8.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label8.ForeColor = Color.Black;
            label8.Location = new Point(22, 30);
            label8.Name = StringLiterals.Get(878);
            label8.Size = new Size(140, 17);
            label8.TabIndex = 43;
            label8.Text = StringLiterals.Get(10252);
            metroTextBox4.Location = new Point(257, 27);
            metroTextBox4.Name = StringLiterals.Get(10300);
            metroTextBox4.Size = new Size(322, 20);
            metroTextBox4.TabIndex = 44;
            label9.AutoSize = true;
            label9.BackColor = Color.Transparent;
            label9.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label9.ForeColor = Color.Black;
            label9.Location = new Point(22, 70);
            label9.Name = StringLiterals.Get(2270);
            label9.Size = new Size(150, 17);
            label9.TabIndex = 39;
            label9.Text = StringLiterals.Get(10334);
            metroTextBox7.Location = new Point(257, 70);
            metroTextBox7.Name = StringLiterals.Get(10382);
            metroTextBox7.Size = new Size(322, 20);
            metroTextBox7.TabIndex = 41;
            label10.AutoSize = true;
            label10.BackColor = Color.Transparent;
            label10.Font = new Font(StringLiterals.Get(0), 10.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label10.ForeColor = Color.Black;
            label10.Location = new Point(22, 175);
            label10.Name = StringLiterals.Get(4696);
            label10.Size = new Size(81, 17);
            label10.TabIndex = 40;
            label10.Text = StringLiterals.Get(4558);
            guna2TextBox6.Location = new Point(257, 172);
            guna2TextBox6.Name = StringLiterals.Get(10416);
            guna2TextBox6.Size = new Size(322, 20);
            guna2TextBox6.TabIndex = 42;
            guna2TextBox6.UseSystemPasswordChar = true;
            label5.AutoSize = true;
            label5.BackColor = Color.Transparent;
            label5.Font = new Font(StringLiterals.Get(0), 9.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label5.ForeColor = Color.Black;
            label5.Location = new Point(66, 112);
            label5.Name = StringLiterals.Get(10472);
            label5.Size = new Size(584, 16);
            label5.TabIndex = 51;
            label5.Text = StringLiterals.Get(10490);
            label5.TextAlign = ContentAlignment.MiddleCenter;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(682, 528);
            Controls.Add(metroTabControl1);
            Controls.Add(label5);
            Controls.Add(panel2);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject(StringLiterals.Get(926));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = StringLiterals.Get(10700);
            Text = StringLiterals.Get(10740);
            Load += new EventHandler(EWS_Office365Login_Load);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            panel2.ResumeLayout(false);
            ((ISupportInitialize)pictureBox1).EndInit();
            metroTabControl1.ResumeLayout(false);
            metroTabPage1.ResumeLayout(false);
            metroTabPage1.PerformLayout();
            metroTabPage2.ResumeLayout(false);
            metroTabPage2.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Builds an MSAL public client from ClientID and TenantID. It gets a token either
        /// interactively or with modernusername and modernpassword. Then it runs the same root
        /// folder listing test and writes a settings file that also holds the client and tenant
        /// lines.
        /// </summary>
        private async void modenAUTHWindows()
        {
            IPublicClientApplication pca = null;
            AuthenticationResult authResult = null;
            PublicClientApplicationOptions appOptions = new PublicClientApplicationOptions
            {
                ClientId = ClientID,
                TenantId = TenantID
            };
            pca = PublicClientApplicationBuilder
                .CreateWithApplicationOptions(appOptions)
                .Build();
            // The checkbox state is read on the thread-pool thread, so a change after the click
            // still takes effect until this point.
            if (metroCheckBox5.Checked)
            {
                try
                {
                    authResult = await pca.AcquireTokenInteractive(scopes).ExecuteAsync();
                    exservices = new ExchangeService();
                    exservices.Url = new Uri(StringLiterals.Get(6822));
                    exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                    // Each request carries an extra header whose name comes from the string table
                    // and whose value is the signed-in account name.
                    exservices.HttpHeaders.Add(StringLiterals.Get(89946), authResult.Account.Username);
                    Mailbox item = new Mailbox(authResult.Account.Username);
                    try
                    {
                        // The username property is replaced by the name MSAL returns, which the
                        // single-mailbox fallback below adds to the list.
                        username = authResult.Account.Username;
                        FolderView view = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        connecting_thread = true;
                        try
                        {
                            string settingsText = "";
                            settingsText = settingsText + StringLiterals.Get(6636) + authResult.Account.Username + Environment.NewLine;
                            // modernpassword is saved even on the interactive path, holding
                            // whatever the password field contained.
                            settingsText = settingsText + StringLiterals.Get(6674) + Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(modernpassword), null, DataProtectionScope.CurrentUser)) + Environment.NewLine;
                            settingsText = settingsText + StringLiterals.Get(6754) + ClientID + Environment.NewLine;
                            settingsText = settingsText + StringLiterals.Get(6798) + TenantID + Environment.NewLine;
                            File.WriteAllText(settingsfile, settingsText);
                        }
                        catch
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        errormessage = ex.Message;
                        System.Windows.Forms.MessageBox.Show(ex.Message, StringLiterals.Get(2722), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        connecting_thread = false;
                    }
                }
                catch (MsalException ex)
                {
                    System.Windows.Forms.MessageBox.Show(StringLiterals.Get(89980) + ex.Message, StringLiterals.Get(2722), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    connecting_thread = false;
                }
            }
            else
            {
                try
                {
                    authResult = await pca.AcquireTokenByUsernamePassword(scopes, modernusername, modernpassword).ExecuteAsync();
                    exservices = new ExchangeService();
                    exservices.Url = new Uri(StringLiterals.Get(6822));
                    exservices.Credentials = new OAuthCredentials(authResult.AccessToken);
                    exservices.HttpHeaders.Add(StringLiterals.Get(89946), authResult.Account.Username);
                    Mailbox item = new Mailbox(authResult.Account.Username);
                    try
                    {
                        username = authResult.Account.Username;
                        FolderView view = new FolderView(int.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, view);
                        connecting_thread = true;
                        try
                        {
                            string settingsText = "";
                            settingsText = settingsText + StringLiterals.Get(6636) + authResult.Account.Username + Environment.NewLine;
                            settingsText = settingsText + StringLiterals.Get(6674) + Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(modernpassword), null, DataProtectionScope.CurrentUser)) + Environment.NewLine;
                            settingsText = settingsText + StringLiterals.Get(6754) + ClientID + Environment.NewLine;
                            settingsText = settingsText + StringLiterals.Get(6798) + TenantID + Environment.NewLine;
                            File.WriteAllText(settingsfile, settingsText);
                        }
                        catch
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        errormessage = ex.Message;
                        System.Windows.Forms.MessageBox.Show(ex.Message, StringLiterals.Get(2722), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        connecting_thread = false;
                    }
                }
                catch (MsalException ex)
                {
                    // When the username-and-password request fails, this ticks the interactive
                    // option and starts Connect again, on the UI thread if needed. This call still
                    // continues below with connecting_thread false.
                    System.Windows.Forms.MessageBox.Show(StringLiterals.Get(89980) + ex.Message, StringLiterals.Get(2722), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    connecting_thread = false;
                    if (metroProgressBar1.InvokeRequired)
                    {
                        metroProgressBar1.Invoke(new System.Windows.Forms.MethodInvoker(this.RetryWithInteractiveSignIn));
                    }
                    else
                    {
                        metroCheckBox5.Checked = true;
                        Connect();
                    }
                }
            }
            // The code runs on a thread-pool thread, so InvokeRequired is normally true and
            // CompleteModernSignIn does the UI work. The inline block applies only when the code
            // is already on the UI thread.
            if (connecting_thread)
            {
                if (metroProgressBar1.InvokeRequired)
                {
                    metroProgressBar1.Invoke(new System.Windows.Forms.MethodInvoker(this.CompleteModernSignIn));
                    return;
                }
                metroLabel1.Text = StringLiterals.Get(7736);
                MailBoxList = GetMailBoxList(true);
                // Same rule as the first tab: zero or one address found appends the signed-in
                // username and gives one usertype value.
                if (MailBoxList.Count <= 1)
                {
                    usertype = StringLiterals.Get(7810);
                    MailBoxList.Add(username);
                }
                else
                {
                    usertype = StringLiterals.Get(7822);
                }
                metroButton1.Text = StringLiterals.Get(7852);
                guna2TextBox2.Enabled = false;
                guna2TextBox1.Enabled = false;
                metroButton1.Enabled = false;
                metroButton2.Enabled = true;
                label16.Text = StringLiterals.Get(7874);
                Close();
            }
            else
            {
                // Failure is shown on the second tab's label, and the progress bar leaves marquee
                // mode.
                if (metroProgressBar1.InvokeRequired)
                {
                    metroProgressBar1.Invoke(new System.Windows.Forms.MethodInvoker(this.ShowSignInError));
                }
                else
                {
                    label16.Text = errormessage;
                    progressBar1.Style = ProgressBarStyle.Blocks;
                }
            }
        }

        /// <summary>
        /// Target for Invoke from the worker: switches to interactive sign-in and starts a new
        /// token request task.
        /// </summary>
        private void RetryWithInteractiveSignIn()
        {
            metroCheckBox5.Checked = true;
            Connect();
        }

        /// <summary>
        /// The success steps of modenAUTHWindows, run through Invoke so that every control is
        /// touched on the UI thread.
        /// </summary>
        private void CompleteModernSignIn()
        {
            metroLabel1.Text = StringLiterals.Get(7736);
            MailBoxList = GetMailBoxList(true);
            if (MailBoxList.Count <= 1)
            {
                usertype = StringLiterals.Get(7810);
                MailBoxList.Add(username);
            }
            else
            {
                usertype = StringLiterals.Get(7822);
            }
            metroButton1.Text = StringLiterals.Get(7852);
            guna2TextBox2.Enabled = false;
            guna2TextBox1.Enabled = false;
            metroButton1.Enabled = false;
            metroButton2.Enabled = true;
            label16.Text = StringLiterals.Get(7874);
            Close();
        }

        /// <summary>
        /// Invoke target that shows the stored error message and stops the marquee animation.
        /// </summary>
        private void ShowSignInError()
        {
            label16.Text = errormessage;
            progressBar1.Style = ProgressBarStyle.Blocks;
        }
    }
}
