/*
 * Shows a dialog that collects IMAP server, port, security mode, address and password, then tests
 * them by connecting and listing the account's folders. The connect click checks the inputs and
 * starts a background worker, then waits by polling until the worker signals success or failure.
 * The worker builds the ImapClient, reads the controls through Invoke, and remembers the server's
 * junk folder name. The two sides share `_connecting_thread` (success) and `_zerr` (failure text).
 * On success the address is added to `MailBoxList` and the form closes, leaving the client
 * available through `imap_client`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email.Clients.Imap;

namespace TorbeTo
{
	public class IMAPLogin : Form
	{
		private ImapClient _imap_client;
		private string _usertype;
		private string _email_address;
		/// <summary>
		/// Set true by the worker only after the folder listing succeeds; the click handler polls
		/// it to decide whether to close.
		/// </summary>
		private bool _connecting_thread;
		/// <summary>
		/// Created in Load, and the entered address is appended on success, so it must exist before
		/// a connect can succeed.
		/// </summary>
		private List<string> _MailBoxList;
		private string _box_title;
		private BackgroundWorker _bworkerconnect;
		private ImapFolderInfoCollection _ifcimap;
		/// <summary>
		/// Empty means no failure yet; any non-empty value ends the click handler's wait. Cancel
		/// also stores text here.
		/// </summary>
		private string _zerr;
		/// <summary>
		/// Starts from a constant and is replaced by the server's own folder name when a listed
		/// folder matches the junk name case-insensitively, keeping the server's casing.
		/// </summary>
		private string _spamfolder;

		private System.ComponentModel.IContainer components = null;
		private Label lblport;
		private TextBox txtimapport;
		private Label lblencrypt;
		private ComboBox cboencrypt;
		private TextBox txtimapserver;
		private Label lblimapserver;
		private TextBox txtpwd;
		private TextBox txtuname;
		private Label lblpwd;
		private Label lbluname;
		private Button cmdcancel;
		private Button cmdcon;
		private Panel pnlline1;
		private Label lblerr;
		private Label lblnote1;
		private Label lblnote2;
		private Panel pnlline2;
		private Panel pnlbottom;
		private Panel pnltop;
		private Label lbltitle;
		private Label lblnote3;

		public IMAPLogin()
		{
			InitializeComponent();
			_zerr = "";
			_spamfolder= Util.Decrypted(Consts._imap_DfltBox);
		}
		private bool CheckMail(string address)
		{
			try
			{
				System.Net.Mail.MailAddress mailAddress = new System.Net.Mail.MailAddress(address);
				return mailAddress.Address == address;
			}
			catch
			{
				return false;
			}
		}

		private void cmdcon_Click(object sender, EventArgs e)
		{
			// A click while an attempt is still waiting below (DoEvents) is ignored.
			if (_bworkerconnect != null && _bworkerconnect.IsBusy)
				return;
			// Checks run in order and the first failure returns, so each click shows at most one
			// message.
			if (String.IsNullOrEmpty(txtimapserver.Text))
			{
				MessageBox.Show(Util.Decrypted(Consts._IMAP_ERR013));
				txtimapserver.Focus();
				return;
			}
			if (String.IsNullOrEmpty(txtuname.Text))
			{
				MessageBox.Show(Util.Decrypted(Consts._IMAP_ERR014));
				txtuname.Focus();
				return;
			}
			if (String.IsNullOrEmpty(txtpwd.Text))
			{
				MessageBox.Show(Util.Decrypted(Consts._IMAP_ERR015));
				txtpwd.Focus();
				return;
			}
			if (!CheckMail(txtuname.Text))
			{
				MessageBox.Show(Util.Decrypted(Consts._IMAP_ERR016));
				txtuname.Focus();
				return;
			}
			if (String.IsNullOrEmpty(cboencrypt.Text))
			{
				MessageBox.Show(Util.Decrypted(Consts._IMAP_ERR017));
				cboencrypt.Focus();
				return;
			}
			if (String.IsNullOrEmpty(txtimapport.Text))
			{
				MessageBox.Show(Util.Decrypted(Consts._IMAP_ERR018));
				cboencrypt.Focus();
				return;
			}
			// Clears the old error so a previous failure does not end the new wait at once.
			_email_address = txtuname.Text;
			_zerr = "";
			_bworkerconnect = new BackgroundWorker();
			_bworkerconnect.WorkerReportsProgress = true;
			_bworkerconnect.WorkerSupportsCancellation = true;
			_bworkerconnect.DoWork += Worker_DoWork;          
			if (!_bworkerconnect.IsBusy)
				_bworkerconnect.RunWorkerAsync();
			// Pumps messages every 100 ms so the worker's Invoke calls can run on this UI thread.
			// The loop ends on the success flag or on any error text.
			while (!_connecting_thread)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
				if (!String.IsNullOrEmpty(_zerr))
					break;
			}
			// Only success closes the form; a failure leaves it open with the message in lblerr.
			if (_connecting_thread)
			{
				_MailBoxList.Add(txtuname.Text);
				Close();
			}
		}

		/// <summary>
		/// Runs on a worker thread. Controls are touched only through Invoke when off the UI
		/// thread, because WinForms controls belong to the thread that created them.
		/// </summary>
		private void Worker_DoWork(object sender, DoWorkEventArgs e)
		{
			_connecting_thread = false; 
			string z_securityoptions = Util.Decrypted(Consts._IMAP_NonEncrypted);
			try
			{
				if (cmdcon.InvokeRequired)
				{
					cmdcon.Invoke(new MethodInvoker(delegate
					{
						z_securityoptions = cboencrypt.Text;
						_imap_client = new ImapClient();
						_imap_client.Host = txtimapserver.Text;
						_imap_client.Username = txtuname.Text;
						_imap_client.Password = txtpwd.Text;
						// A non-numeric port makes int.Parse throw; the outer catch reports the
						// message.
						_imap_client.Port = int.Parse(txtimapport.Text);
					}));
				}
				else
				{
					z_securityoptions = cboencrypt.Text;
					_imap_client = new ImapClient();
					_imap_client.Host = txtimapserver.Text;
					_imap_client.Username = txtuname.Text;
					_imap_client.Password = txtpwd.Text;
					_imap_client.Port = int.Parse(txtimapport.Text);
				}
				// Compares against the same strings that fill the combo box, so each list item
				// meets one branch. Any other text falls back to Auto.
				if (z_securityoptions == Util.Decrypted(Consts._IMAP_NonEncrypted))
				{
					_imap_client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
				}
				else if (z_securityoptions == Util.Decrypted(Consts._IMAP_SSLAuto))
				{
					_imap_client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLAuto;
				}
				else if (z_securityoptions == Util.Decrypted(Consts._IMAP_StartTLSAuto))
				{
					_imap_client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLAuto;
				}
				else if (z_securityoptions == Util.Decrypted(Consts._IMAP_ExplicitSSL))
				{
					_imap_client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLExplicit;
				}
				else if (z_securityoptions == Util.Decrypted(Consts._IMAP_ImplicitSSL))
				{
					_imap_client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.SSLImplicit;
				}
				else
				{
					_imap_client.SecurityOptions = Aspose.Email.Clients.SecurityOptions.Auto;
				}
				try
				{
					if (cmdcon.InvokeRequired)
					{
						cmdcon.Invoke(new MethodInvoker(delegate
						{
							lblerr.Text = Util.Decrypted(Consts._IMAP_INFO04);
						}));
					}
					else
						lblerr.Text = Util.Decrypted(Consts._IMAP_INFO04);
					// This is the first server call, so connection and login errors surface here
					// and reach the inner catch.
					_ifcimap = _imap_client.ListFolders();
					if (_ifcimap.Count > 0)
					{
						foreach (ImapFolderInfo f in _ifcimap)
						{
							if (f.Name.ToLower() == Util.Decrypted(Consts._IMAP_BOXJUNK))
							{
								_spamfolder = f.Name;
							}
						}
					}					
					if (cmdcon.InvokeRequired)
					{
						cmdcon.Invoke(new MethodInvoker(delegate
						{
							lblerr.Text = Util.Decrypted(Consts._IMAP_INFO05);
						}));
					}
					else
						lblerr.Text = Util.Decrypted(Consts._IMAP_INFO05);
					// Set last, after the folder scan, so the waiting click handler only closes
					// once everything above has finished.
					_connecting_thread = true;
				}
				catch (Exception ex)
				{
					if (cmdcon.InvokeRequired)
					{
						cmdcon.Invoke(new MethodInvoker(delegate
						{
							_zerr = ex.Message;
							lblerr.Text = Util.Decrypted(Consts._IMAP_INFO06) + ex.Message;
						}));
					}					
					else
					{						
						_zerr = ex.Message;
						lblerr.Text =Util.Decrypted(Consts._IMAP_INFO06) + ex.Message;
					}
					_connecting_thread = false;
				}
			}
			catch (Exception ex)
			{
				if (cmdcon.InvokeRequired)
				{					
					cmdcon.Invoke(new MethodInvoker(delegate
					{
						_zerr = ex.Message;
						lblerr.Text = Util.Decrypted(Consts._IMAP_INFO06) + ex.Message;
					}));
				}
				else
				{					
					lblerr.Text=Util.Decrypted(Consts._IMAP_INFO06) + ex.Message;
					_zerr = ex.Message;
				}
				_connecting_thread = false;
			}
		}

		/// <summary>
		/// Index 0 selects the first combo item, which the worker maps to Auto. A box_title set
		/// before showing replaces the caption.
		/// </summary>
		private void IMAPLogin_Load(object sender, EventArgs e)
		{
			_MailBoxList = new List<string>();
			cboencrypt.SelectedIndex = 0;
			if (!String.IsNullOrEmpty(_box_title))
				this.Text = _box_title;
		}

		private void cmdcancel_Click(object sender, EventArgs e)
		{
			// The same text is the cancel button's caption; it leaves _zerr non-empty after the
			// form closes.
			_zerr= Util.Decrypted(Consts._imap_UserCancelled);
			Close();
		}
		#region "Properties"
		/// <summary>
		/// After a successful connect this holds the client that listed the folders.
		/// </summary>
		public ImapClient imap_client
		{
			get => _imap_client;
			set => _imap_client = value;
		}
		public string usertype
		{
			get => _usertype;
			set => _usertype = value;
		}
		public string email_address
		{
			get => _email_address;
			set => _email_address = value;
		}
		public bool connecting_thread
		{
			get => _connecting_thread;
			set => _connecting_thread = value;
		}
		public List<string> MailBoxList
		{
			get => _MailBoxList;
			set => _MailBoxList = value;
		}
		public string box_title
		{
			get => _box_title;
			set => _box_title = value;
		}
		#endregion

		private void pnlbottom_Paint(object sender, PaintEventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. Visible text and font names come from Util.Decrypted constants, and
		/// the combo items are added in the same order the worker tests them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IMAPLogin));
			this.lblport = new System.Windows.Forms.Label();
			this.txtimapport = new System.Windows.Forms.TextBox();
			this.lblencrypt = new System.Windows.Forms.Label();
			this.cboencrypt = new System.Windows.Forms.ComboBox();
			this.txtimapserver = new System.Windows.Forms.TextBox();
			this.lblimapserver = new System.Windows.Forms.Label();
			this.txtpwd = new System.Windows.Forms.TextBox();
			this.txtuname = new System.Windows.Forms.TextBox();
			this.lblpwd = new System.Windows.Forms.Label();
			this.lbluname = new System.Windows.Forms.Label();
			this.cmdcancel = new System.Windows.Forms.Button();
			this.cmdcon = new System.Windows.Forms.Button();
			this.pnlline1 = new System.Windows.Forms.Panel();
			this.lblerr = new System.Windows.Forms.Label();
			this.lblnote1 = new System.Windows.Forms.Label();
			this.lblnote2 = new System.Windows.Forms.Label();
			this.pnlline2 = new System.Windows.Forms.Panel();
			this.pnlbottom = new System.Windows.Forms.Panel();
			this.pnltop = new System.Windows.Forms.Panel();
			this.lbltitle = new System.Windows.Forms.Label();
			this.lblnote3 = new System.Windows.Forms.Label();
			this.pnlbottom.SuspendLayout();
			this.pnltop.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblport
			// 
			this.lblport.AutoSize = true;
			this.lblport.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblport.Location = new System.Drawing.Point(18, 96);
			this.lblport.Name = "lblport";
			this.lblport.Size = new System.Drawing.Size(46, 17);
			this.lblport.TabIndex = 14;
			this.lblport.Text = Util.Decrypted(Consts._IMAP_LBLPORT);
			// 
			// txtimapport
			// 
			this.txtimapport.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtimapport.Location = new System.Drawing.Point(135, 94);
			this.txtimapport.Name = "txtimapport";
			this.txtimapport.Size = new System.Drawing.Size(399, 23);
			this.txtimapport.TabIndex = 13;
			this.txtimapport.Text = Util.Decrypted(Consts._IMAP_DFLTPORT);
			// 
			// lblencrypt
			// 
			this.lblencrypt.AutoSize = true;
			this.lblencrypt.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblencrypt.Location = new System.Drawing.Point(15, 126);
			this.lblencrypt.Name = "lblencrypt";
			this.lblencrypt.Size = new System.Drawing.Size(113, 17);
			this.lblencrypt.TabIndex = 12;
			this.lblencrypt.Text = Util.Decrypted(Consts._IMAP_LBLENCRYPT);
			// 
			// cboencrypt
			// 
			this.cboencrypt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboencrypt.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboencrypt.FormattingEnabled = true;
			this.cboencrypt.Items.AddRange(new object[] {
			Util.Decrypted(Consts._IMAP_NonEncrypted),
			Util.Decrypted(Consts._IMAP_SSLAuto),
			Util.Decrypted(Consts._IMAP_StartTLSAuto),
			Util.Decrypted(Consts._IMAP_ExplicitSSL),
			Util.Decrypted(Consts._IMAP_ImplicitSSL)});
			this.cboencrypt.Location = new System.Drawing.Point(135, 123);
			this.cboencrypt.Name = "cboencrypt";
			this.cboencrypt.Size = new System.Drawing.Size(399, 25);
			this.cboencrypt.TabIndex = 11;
			// 
			// txtimapserver
			// 
			this.txtimapserver.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtimapserver.Location = new System.Drawing.Point(135, 64);
			this.txtimapserver.Name = "txtimapserver";
			this.txtimapserver.Size = new System.Drawing.Size(399, 23);
			this.txtimapserver.TabIndex = 10;
			this.txtimapserver.Text = Util.Decrypted(Consts._IMAP_DFLTSERVER);
			// 
			// lblimapserver
			// 
			this.lblimapserver.AutoSize = true;
			this.lblimapserver.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblimapserver.Location = new System.Drawing.Point(15, 67);
			this.lblimapserver.Name = "lblimapserver";
			this.lblimapserver.Size = new System.Drawing.Size(92, 17);
			this.lblimapserver.TabIndex = 9;
			this.lblimapserver.Text = Util.Decrypted(Consts._IMAP_LBLSERVER);
			// 
			// txtpwd
			// 
			this.txtpwd.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtpwd.Location = new System.Drawing.Point(135, 211);
			this.txtpwd.Name = "txtpwd";
			this.txtpwd.Size = new System.Drawing.Size(399, 23);
			this.txtpwd.TabIndex = 5;
			this.txtpwd.UseSystemPasswordChar = true;
			// 
			// txtuname
			// 
			this.txtuname.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtuname.Location = new System.Drawing.Point(135, 170);
			this.txtuname.Name = "txtuname";
			this.txtuname.Size = new System.Drawing.Size(399, 23);
			this.txtuname.TabIndex = 4;
			// 
			// lblpwd
			// 
			this.lblpwd.AutoSize = true;
			this.lblpwd.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblpwd.Location = new System.Drawing.Point(15, 214);
			this.lblpwd.Name = "lblpwd";
			this.lblpwd.Size = new System.Drawing.Size(81, 17);
			this.lblpwd.TabIndex = 3;
			this.lblpwd.Text = Util.Decrypted(Consts._IMAP_LBLPWD);
			// 
			// lbluname
			// 
			this.lbluname.AutoSize = true;
			this.lbluname.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbluname.Location = new System.Drawing.Point(10, 173);
			this.lbluname.Name = "lbluname";
			this.lbluname.Size = new System.Drawing.Size(106, 17);
			this.lbluname.TabIndex = 2;
			this.lbluname.Text = Util.Decrypted(Consts._IMAP_LBLUNAME);
			// 
			// cmdcancel
			// 
			this.cmdcancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(92)))), ((int)(((byte)(115)))));
			this.cmdcancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdcancel.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdcancel.ForeColor = System.Drawing.Color.White;
			this.cmdcancel.Location = new System.Drawing.Point(323, 9);
			this.cmdcancel.Name = "cmdcancel";
			this.cmdcancel.Size = new System.Drawing.Size(108, 36);
			this.cmdcancel.TabIndex = 1;
			this.cmdcancel.Text = Util.Decrypted(Consts._imap_UserCancelled);
			this.cmdcancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.cmdcancel.UseVisualStyleBackColor = false;
			this.cmdcancel.Click += new System.EventHandler(this.cmdcancel_Click);
			// 
			// cmdcon
			// 
			this.cmdcon.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(107)))), ((int)(((byte)(92)))), ((int)(((byte)(115)))));
			this.cmdcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdcon.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdcon.ForeColor = System.Drawing.Color.White;
			this.cmdcon.Location = new System.Drawing.Point(184, 9);
			this.cmdcon.Name = "cmdcon";
			this.cmdcon.Size = new System.Drawing.Size(133, 36);
			this.cmdcon.TabIndex = 0;
			this.cmdcon.Text = Util.Decrypted(Consts._IMAP_CMDCONNECT);
			this.cmdcon.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.cmdcon.UseVisualStyleBackColor = false;
			this.cmdcon.Click += new System.EventHandler(this.cmdcon_Click);
			// 
			// pnlline1
			// 
			this.pnlline1.BackColor = System.Drawing.Color.CornflowerBlue;
			this.pnlline1.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pnlline1.Location = new System.Drawing.Point(1, 154);
			this.pnlline1.Name = "pnlline1";
			this.pnlline1.Size = new System.Drawing.Size(546, 1);
			this.pnlline1.TabIndex = 15;
			// 
			// lblerr
			// 
			this.lblerr.AutoSize = true;
			this.lblerr.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblerr.Location = new System.Drawing.Point(10, 262);
			this.lblerr.Name = "lblerr";
			this.lblerr.Size = new System.Drawing.Size(83, 17);
			this.lblerr.TabIndex = 16;
			this.lblerr.Text = Util.Decrypted(Consts._IMAP_LBLSTATUS);
			// 
			// lblnote1
			// 
			this.lblnote1.AutoSize = true;
			this.lblnote1.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblnote1.ForeColor = System.Drawing.Color.Crimson;
			this.lblnote1.Location = new System.Drawing.Point(12, 290);
			this.lblnote1.Name = "lblnote1";
			this.lblnote1.Size = new System.Drawing.Size(239, 17);
			this.lblnote1.TabIndex = 17;
			this.lblnote1.Text = Util.Decrypted(Consts._IMAP_NOTE01);
			// 
			// lblnote2
			// 
			this.lblnote2.AutoSize = true;
			this.lblnote2.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblnote2.ForeColor = System.Drawing.Color.Crimson;
			this.lblnote2.Location = new System.Drawing.Point(12, 315);
			this.lblnote2.Name = "lblnote2";
			this.lblnote2.Size = new System.Drawing.Size(470, 17);
			this.lblnote2.TabIndex = 18;
			this.lblnote2.Text = Util.Decrypted(Consts._IMAP_NOTE02);
			// 
			// pnlline2
			// 
			this.pnlline2.BackColor = System.Drawing.Color.CornflowerBlue;
			this.pnlline2.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pnlline2.Location = new System.Drawing.Point(0, 244);
			this.pnlline2.Name = "pnlline2";
			this.pnlline2.Size = new System.Drawing.Size(548, 1);
			this.pnlline2.TabIndex = 19;
			// 
			// pnlbottom
			// 
			this.pnlbottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
			this.pnlbottom.Controls.Add(this.cmdcancel);
			this.pnlbottom.Controls.Add(this.cmdcon);
			this.pnlbottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlbottom.Location = new System.Drawing.Point(0, 376);
			this.pnlbottom.Name = "pnlbottom";
			this.pnlbottom.Size = new System.Drawing.Size(546, 54);
			this.pnlbottom.TabIndex = 50;
			this.pnlbottom.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlbottom_Paint);
			// 
			// pnltop
			// 
			this.pnltop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(63)))), ((int)(((byte)(54)))), ((int)(((byte)(243)))));
			this.pnltop.Controls.Add(this.lbltitle);
			this.pnltop.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnltop.Location = new System.Drawing.Point(0, 0);
			this.pnltop.Name = "pnltop";
			this.pnltop.Size = new System.Drawing.Size(546, 45);
			this.pnltop.TabIndex = 51;
			// 
			// lbltitle
			// 
			this.lbltitle.AutoSize = true;
			this.lbltitle.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_TITLE), 15.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.lbltitle.ForeColor = System.Drawing.Color.White;
			this.lbltitle.Location = new System.Drawing.Point(12, 13);
			this.lbltitle.Name = "lbltitle";
			this.lbltitle.Size = new System.Drawing.Size(480, 18);
			this.lbltitle.TabIndex = 51;
			this.lbltitle.Text = Util.Decrypted(Consts._IMAP_TITLE);
			// 
			// lblnote3
			// 
			this.lblnote3.AutoSize = true;
			this.lblnote3.Font = new System.Drawing.Font(Util.Decrypted(Consts._FONT_DEFAULT), 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblnote3.ForeColor = System.Drawing.Color.Crimson;
			this.lblnote3.Location = new System.Drawing.Point(13, 339);
			this.lblnote3.Name = "lblnote3";
			this.lblnote3.Size = new System.Drawing.Size(402, 17);
			this.lblnote3.TabIndex = 52;
			this.lblnote3.Text = Util.Decrypted(Consts._IMAP_NOTE03);
			// 
			// IMAPLogin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(546, 430);
			this.Controls.Add(this.lblnote3);
			this.Controls.Add(this.pnltop);
			this.Controls.Add(this.pnlbottom);
			this.Controls.Add(this.pnlline2);
			this.Controls.Add(this.lblnote2);
			this.Controls.Add(this.lblnote1);
			this.Controls.Add(this.lblerr);
			this.Controls.Add(this.pnlline1);
			this.Controls.Add(this.lblport);
			this.Controls.Add(this.txtimapport);
			this.Controls.Add(this.txtimapserver);
			this.Controls.Add(this.lblencrypt);
			this.Controls.Add(this.cboencrypt);
			this.Controls.Add(this.lbluname);
			this.Controls.Add(this.lblimapserver);
			this.Controls.Add(this.lblpwd);
			this.Controls.Add(this.txtpwd);
			this.Controls.Add(this.txtuname);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IMAPLogin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = Util.Decrypted(Consts._IMAP_TITLE);
			this.Load += new System.EventHandler(this.IMAPLogin_Load);
			this.pnlbottom.ResumeLayout(false);
			this.pnltop.ResumeLayout(false);
			this.pnltop.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

	}
}
