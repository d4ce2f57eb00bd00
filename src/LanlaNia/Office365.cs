/*
 * Shows a dialog that uploads local message files (.eml/.msg in folders, or mbox files) into an
 * Exchange or Office 365 mailbox through EWS. On load, a BackgroundWorker hands control back to
 * the UI thread, which builds a checkable tree from FolderList. The logon button validates the
 * fields and tests the credentials on a separate thread while the UI thread pumps messages. On
 * success, a second BackgroundWorker runs LoadData, which walks FolderList, resolves or creates
 * the matching mailbox folder into target_folder, and uploads each message through
 * ImportOffice365Server and UploadMessageFile. All of these steps share the static exservices
 * connection, which each connection test replaces.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Exchange.WebServices.Data;
using MRG.Controls.UI;

namespace LanlaNia
{
    /// <summary>
    /// Callers set FolderList, pd and SoftwareAs before the form is shown. Load, check_logon and
    /// LoadData read them without null checks.
    /// </summary>
    public class Office365 : Form
    {
        /// <summary>
        /// Holds every node that import_folder adds, in the order it adds them. IsNodeChecked scans
        /// this list, not the TreeView, to find a node by its FullPath.
        /// </summary>
        List<TreeNode> treenode_array;
        /// <summary>
        /// Selects the endpoint in test_connect: "login" uses the Office 365 EWS URL and "webmail"
        /// uses the address typed by the user. Any other value makes test_connect return false
        /// without connecting.
        /// </summary>
        private string server;
        /// <summary>
        /// Result channel of a connection test. Empty means the test succeeded. After a failure it
        /// holds the account name that was tried, which check_logon then puts into its error
        /// message.
        /// </summary>
        private string u365_login;
        /// <summary>
        /// oauth_user, password, version and serverURL carry the logon inputs to
        /// connect_exchange_run, because a ThreadStart delegate takes no arguments.
        /// </summary>
        private string oauth_user;
        private string password;
        private string version;
        private string serverURL;
        /// <summary>
        /// Written by test_connect on the connection thread and reset by connect_exchange before
        /// each attempt.
        /// </summary>
        private bool res;
        /// <summary>
        /// The mailbox folder that the next uploads go into. LoadData sets it once per FolderList
        /// entry before uploading that entry's messages. Null makes ImportOffice365Server skip each
        /// file.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder target_folder;
        /// <summary>
        /// Static, so every instance of this form shares one connection. test_connect replaces it
        /// on each attempt, and connect_exchange_run sets it to null first, so a failed attempt
        /// leaves no usable service behind.
        /// </summary>
        public static ExchangeService exservices = new ExchangeService();
        public TreeView treeView { get; set; }
        /// <summary>
        /// Any value other than exactly "Professional" limits how many messages LoadData uploads
        /// per folder or mbox file.
        /// </summary>
        public string SoftwareAs { get; set; }
        public string DestinationStoreName { get; set; }
        public string SourceOSTPath { get; set; }
        /// <summary>
        /// Each entry's type, TreePath and rootPath drive both the tree that import_folder builds
        /// and the paths that LoadData imports. The list must not be null when the form loads.
        /// </summary>
        public List<folder_tree_node> FolderList { get; set; }
        public List<string> EMLFileList { get; set; }
        /// <summary>
        /// Supplies the title of every message box and some of the folder-class names that
        /// checkfolder compares against.
        /// </summary>
        public Product pd { get; set; }
        public string Plan { get; set; }

        public string tempPath { get; set; }
        public bool subFolder { get; set; }

        /// <summary>
        /// server starts as "login" to match rbn_office365, which InitializeComponent checks before
        /// its CheckedChanged handler is attached. As a result, no handler runs to set server on
        /// startup.
        /// </summary>
        public Office365()
        {
            InitializeComponent();
            treenode_array = new List<TreeNode>();
            server = "login";
            u365_login = "";
            oauth_user = "";
            password = "";
            version = "";
            serverURL = "";
        }

        /// <summary>
        /// The tree is built later, when the worker thread invokes back onto the UI thread. The
        /// version combo is set at once, on the UI thread.
        /// </summary>
        private void Office365_Load(object sender, EventArgs e)
        {
            try
            {
                // The try covers only creating and starting the worker. Exceptions thrown inside
                // LoadFolderTreeData are raised on the worker thread, outside this block.
                BackgroundWorker worker = new BackgroundWorker();
                
                worker.DoWork += new DoWorkEventHandler(LoadFolderTreeData);
                
                worker.RunWorkerAsync();
            }
            catch (Exception e1)
            {
            }
            // FindString matches the first item that starts with the text, ignoring case.
            // "Exchange 2013" therefore selects index 4, the plain "Exchange 2013" item, ahead of
            // "Exchange 2013 SP1" at index 5. A result of -1 would clear the selection.
            int index = cbo_version.FindString("Exchange 2013");
            cbo_version.SelectedIndex = index;
        }

        /// <summary>
        /// On the worker thread, InvokeRequired is true, so the method calls itself again
        /// synchronously on the UI thread and returns. The tree is therefore built entirely on the
        /// UI thread, and the worker only defers the work until after Load returns.
        /// </summary>
        public void LoadFolderTreeData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if(folderTreeView.InvokeRequired)
            {
              MethodInvoker button = delegate { LoadFolderTreeData(sender, doWorkEventArgs); };

              folderTreeView.Invoke(button); 
              return;
            }
            
            import_folder("Eml");
            folderTreeView.ExpandAll();
        }

        private void btn_quit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// itemType is not read. For each FolderList entry, the path is cut into segments and a
        /// node is found or added for each segment, keyed by the accumulated relative path.
        /// Example: rootPath "C:\Mail" and TreePath "C:\Mail\Inbox\Sub" give str "\Inbox\Sub", then
        /// keys "Inbox\" and "Inbox\Sub\", with texts "Inbox" and "Sub" under the root node. That
        /// node's FullPath, "C:\Mail\Inbox\Sub", then matches TreePath in IsNodeChecked.
        /// </summary>
        private void import_folder(string itemType)
        {
            // Image 11 marks an entry whose path is an existing file (an mbox), and image 10 marks
            // anything else. The value is recomputed for every entry.
            int index = 10;
            char c = '\\';
            foreach (folder_tree_node nd in FolderList)
            {
                string c_node = "";
                TreeNode n1 = null;
                string str = nd.TreePath;
                // If this is a ost pst    
                if (nd.type == Product.profile_type)
                {
                    if (System.IO.File.Exists(str))
                        index = 11; 
                    else
                        index = 10;
                }
                else
                { 
                    if (System.IO.File.Exists(nd.rootPath))
                        index = 11;   
                    else
                        index = 10; 
                }
                if (!string.IsNullOrEmpty(str))
                {
                    if (nd.type == Product.profile_type)
                    {
                        // For profile entries, only the root prefix is removed, so the remaining
                        // backslashes still separate the levels of the tree.
                        str = str.Replace(nd.rootPath, "");
                    }
                    else
                    {
                        // For other entries, every backslash is removed, so the whole path
                        // collapses into one segment. For example, "a\b" becomes the single child
                        // "ab", and a path made only of backslashes becomes the root.
                        str = str.Replace(@"\", "");
                    }
                    // root
                    if (str == "")
                    {
                        TreeNode n2 = null;
                        if (nd.type == Product.profile_type)
                        {
                            // The root node's key and text are the full rootPath, so the FullPath
                            // of every descendant begins with rootPath.
                            n2 = folderTreeView.Nodes.Add(nd.rootPath, nd.rootPath, index, index);
                        }
                        else
                        {
                            n2 = folderTreeView.Nodes.Add(@"\", @"\", index, index);
                        }
                        
                        // Setting Checked raises AfterCheck, which also sets the check state of
                        // any children that already exist.
                        n2.Checked = true; treenode_array.Add(n2);
                    }
                    foreach (string fdr_array in str.Split(c))
                    {
                        if (fdr_array != "")
                        {
                            // The key keeps a trailing backslash, so "Inbox\" and "Inbox\Sub\" are
                            // distinct keys for Find.
                            c_node = c_node + fdr_array + c;
                            // The search covers every level of the tree. A segment seen in an
                            // earlier entry is reused rather than added twice.
                            TreeNode[] treenode = folderTreeView.Nodes.Find(c_node, true);

                            if (treenode.Length == 0)
                            {

                                if (n1 == null)
                                {
                                    // The first new segment of an entry hangs under Nodes[0]. A
                                    // root entry must therefore already have been added, or
                                    // indexing Nodes[0] throws on an empty tree.
                                    n1 = folderTreeView.Nodes[0].Nodes.Add(c_node, fdr_array, index, index);
                                    n1.Checked = true; treenode_array.Add(n1);
                                }
                                else
                                {
                                    n1 = n1.Nodes.Add(c_node, fdr_array, index, index);
                                    n1.Checked = true; treenode_array.Add(n1);
                                }
                            }
                            else
                            {
                                // Continues from the existing node, so the next segment of this
                                // entry is added beneath it.
                                n1 = treenode[0];
                            }
                            n1.Expand();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only after a successful connection test, and then disables the logon group.
        /// The Office 365 branch relies on server already being "login". The Exchange branch sets
        /// "webmail" itself.
        /// </summary>
        private bool check_logon()
        {
            if (rbn_office365.Checked)
            {
                if (string.IsNullOrEmpty(txt_accountname.Text))
                {
                    System.Windows.Forms.MessageBox.Show(Dict.oauth_failed, pd.pd_title);
                    txt_accountname.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(txt_password.Text))
                {
                    System.Windows.Forms.MessageBox.Show(Dict.error_4, pd.pd_title);
                    txt_password.Focus();
                    return false;        
                }
                if (txt_accountname.Text.Length <= 4 || !txt_accountname.Text.Contains("@") || !txt_accountname.Text.Contains("."))
                {
                    System.Windows.Forms.MessageBox.Show(Dict.error_8, pd.pd_title);
                    txt_accountname.Focus();
                    return false;
                }
                this.Cursor = Cursors.WaitCursor;
                lb_connection.Visible = true;
                if (!rbn_office365.Checked && !rbn_exchange.Checked)
                {
                    rbn_office365.Checked = true;
                    rbn_exchange.Checked = false;
                }
                // The server address is passed as empty because the Office 365 branch of
                // test_connect uses a fixed EWS URL.
                connect_exchange(txt_accountname.Text, txt_password.Text, cbo_version.Text, "");
                // connect_exchange blocks until the worker thread ends, so the cursor is only
                // restored after the connection test has finished.
                this.Cursor = Cursors.Default;                      
                // The result comes from u365_login, not from a return value, because the test ran
                // on another thread.
                if (string.IsNullOrEmpty(u365_login))
                {
                    lb_connection.Text = Dict.success_5;
                    gb_logon.Enabled = false;
                    return true;
                }
                else
                {
                    lb_connection.Text = Dict.worry_5;
                    System.Windows.Forms.MessageBox.Show(Dict.worry_6 + u365_login + Dict.worry_7, pd.pd_title);
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(txt_exchangeserver.Text))
                {
                    System.Windows.Forms.MessageBox.Show(this, Dict.error_5, "Error", MessageBoxButtons.OK);
                    txt_exchangeserver.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(cbo_version.Text))
                {
                    System.Windows.Forms.MessageBox.Show(Dict.error_6, pd.pd_title);
                    cbo_version.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(txt_accountname.Text))
                {
                    System.Windows.Forms.MessageBox.Show(Dict.error_7, pd.pd_title);
                    txt_accountname.Focus();
                    return false;
                }
                if (string.IsNullOrEmpty(txt_password.Text))
                {
                    System.Windows.Forms.MessageBox.Show(Dict.oauth_failed, pd.pd_title);
                    txt_password.Focus();
                    return false;
                }

                // The Exchange branch also requires a server address and a version. cbo_version is
                // a DropDownList, so its text is one of the six items or empty.
                this.Cursor = Cursors.WaitCursor;
                server = "webmail";
                connect_exchange(txt_accountname.Text, txt_password.Text, cbo_version.Text, txt_exchangeserver.Text);
                this.Cursor = Cursors.Default;         
                if (string.IsNullOrEmpty(u365_login))
                {
                    lb_connection.Text = Dict.success_5;
                    gb_logon.Enabled = false;
                    return true;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Dict.worry_6 + u365_login + Dict.worry_7, pd.pd_title);
                    return false;
                }
            }   
        }

        /// <summary>
        /// The u365_login parameter is the account name and hides the field of the same name. The
        /// field is not written here. A connection counts as working when FindFolders under the
        /// message root returns without throwing. The returned folders are not used.
        /// </summary>
        private bool test_connect(string u365_login, string password, string serverURL)
        {
            res = false;
            try
            {
                if (server == @"login")
                { 
                    exservices = new ExchangeService();
                    exservices.Credentials = new WebCredentials(u365_login, password);
                    exservices.Url = new Uri(@"https://outlook.office365.com/EWS/Exchange.asmx");
                    try
                    {
                        // Int32.MaxValue asks for all child folders in one page. Any exception
                        // from the call, such as rejected credentials or an unreachable host,
                        // gives false.
                        var folderView = new FolderView(Int32.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, folderView);
                        res = true;
                    }
                    catch(Exception e)
                    {
                        res = false;
                    }
                }
                
                if (server == "webmail")
                {
                    // version is the combo box text; an unknown or empty text maps to
                    // Exchange2010_SP2 in get_exchange_version.
                    ExchangeVersion ev = get_exchange_version(version);
                    exservices = new ExchangeService(ev);
                    exservices.UseDefaultCredentials = false;
                    exservices.Credentials = new WebCredentials(u365_login, password);
                    exservices.Url = new Uri(@"https://" + serverURL + @"/EWS/Exchange.asmx");
                    try
                    {
                        var folderView = new FolderView(Int32.MaxValue);
                        exservices.FindFolders(WellKnownFolderName.MsgFolderRoot, folderView);
                        res = true;
                    }
                    catch (Exception e)
                    {
                        res = false;
                    }
                }
            }
            catch(Exception e)
            {
                // This message box is shown from the connection thread, because test_connect runs
                // inside connect_exchange_run.
                MessageBox.Show(e.Message);
                res = false;  
            }                  
            return res;
         }

        private void rbn_office365_CheckedChanged(object sender, EventArgs e)
        {
            // Enables the server address and version fields only for an Exchange logon.
            if (rbn_office365.Checked)
            {
                lb_serveradd.Enabled = false;
                txt_exchangeserver.Enabled = false;
                lb_version.Enabled = false;
                cbo_version.Enabled = false;
            }
            else
            {
                lb_serveradd.Enabled = true;
                txt_exchangeserver.Enabled = true; 
                lb_version.Enabled = true;
                cbo_version.Enabled = true;
            }
            // Resetting to "login" here and to "webmail" in the other handler decides the endpoint
            // that test_connect uses. The Exchange branch of check_logon sets "webmail" again
            // before connecting.
            server = "login";
        }

        /// <summary>
        /// check_logon shows its own message on failure, so a failed logon is followed by a second
        /// message, Dict.error_8. The import runs on a new BackgroundWorker, and LoadData restores
        /// the controls itself when it finishes.
        /// </summary>
        private void btn_exchange_logon_Click(object sender, EventArgs e)
        {
            
            if (check_logon())
            {
                gb_status2.Visible = true;
                try
                {
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(LoadData);
                    worker.RunWorkerAsync();
                }
                catch (Exception e1)
                {
                }
            }
            else
               MessageBox.Show(Dict.error_8, pd.pd_title);                   
        }

        /// <summary>
        /// Copies the arguments into fields for the connection thread. It clears res and u365_login
        /// so that a result from an earlier attempt cannot carry over. It then polls the thread
        /// every 100 ms. DoEvents keeps the form painting, and other UI events can also be handled
        /// during the wait.
        /// </summary>
        private void connect_exchange(string oauth_user, string password, string version, string serverURL)
        {
            this.oauth_user = oauth_user;
            this.password = password;
            this.version = version;
            this.serverURL = serverURL;
            res = false;
            this.u365_login = "";
            System.Threading.Thread t_connect = new System.Threading.Thread(new System.Threading.ThreadStart(connect_exchange_run));
            t_connect.Start();
            while (t_connect.IsAlive)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }          
        }

        /// <summary>
        /// test_connect catches its own exceptions, so res is always assigned when it returns. An
        /// empty catch here covers anything else.
        /// </summary>
        private void connect_exchange_run()
        {
            try
            {
                exservices = null;
                res = test_connect(oauth_user, password, serverURL);
                // Failure is signalled through u365_login holding the account name; check_logon
                // treats any non-empty value as failure.
                if (!res)
                    u365_login = oauth_user;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Matches the six combo texts exactly and with case. For example, "Exchange 2013 SP1"
        /// gives Exchange2013_SP1, while "exchange 2013" falls through to the default.
        /// </summary>
        private static ExchangeVersion get_exchange_version(string shortname)
        {
            ExchangeVersion exchange_ver;
            if (shortname == "Exchange 2007 SP1")
                exchange_ver = ExchangeVersion.Exchange2007_SP1;
            else if (shortname == "Exchange 2010")
                exchange_ver = ExchangeVersion.Exchange2010;
            else if (shortname == "Exchange 2010 SP1")
                exchange_ver = ExchangeVersion.Exchange2010_SP1;
            else if (shortname == "Exchange 2010 SP2")
                exchange_ver = ExchangeVersion.Exchange2010_SP2;
            else if (shortname == "Exchange 2013")
                exchange_ver = ExchangeVersion.Exchange2013;
            else if (shortname == "Exchange 2013 SP1")
                exchange_ver = ExchangeVersion.Exchange2013_SP1;
            else
                exchange_ver = ExchangeVersion.Exchange2010_SP2;
            return exchange_ver;
        }

        /// <summary>
        /// Uses the same enable and disable logic as rbn_office365_CheckedChanged, keyed on
        /// rbn_office365. The fields end up consistent whichever of the two handlers runs last.
        /// </summary>
        private void rbn_exchange_CheckedChanged(object sender, EventArgs e)
        {
            if (rbn_office365.Checked)
            {
                lb_serveradd.Enabled = false;
                txt_exchangeserver.Enabled = false;
                lb_version.Enabled = false;
                cbo_version.Enabled = false;
            }
            else
            {
                lb_serveradd.Enabled = true;
                txt_exchangeserver.Enabled = true;
                lb_version.Enabled = true;
                cbo_version.Enabled = true;
            }
            server = "webmail";
        }

        /// <summary>
        /// Uploads into whatever target_folder was last set to by LoadData; if folder resolution gave
        /// null, the file is skipped silently. itemType is not read.
        /// </summary>
        public void ImportOffice365Server(string itemType, string emlpath)
        {
            try
            {
                // UploadMessageFile catches and shows its own errors, so this catch is reached
                // only if reading target_folder.Id throws.
                if (target_folder != null)
                {
                    UploadMessageFile(target_folder.Id, emlpath);
                }
            }
            catch (Exception e)
            { }
        }

        /// <summary>
        /// Walks folderPath one segment at a time below the mailbox's message root. It looks up
        /// each segment among the current folder's children and creates it if it is absent. It
        /// returns the deepest folder reached. Example: "\Mail\Inbox" splits into "", "Mail" and
        /// "Inbox". The empty segment is skipped, and the result is root/Mail/Inbox. A path of only
        /// "\" returns the message root itself.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder checkfolder(string folderPath,string folderClass)
        {
            try
            {
                string[] folder_arry = folderPath.Split(Path.DirectorySeparatorChar);
                // The requested class is normalised first. Any value not matched in this chain
                // becomes Product.normalfolder, which is the class given to every folder created
                // later on this path.
                if (folderClass == pd.mailbox_calendar || folderClass == Product.ipm_appointmentfolder) { folderClass = Product.appointmentfolder1; }
                else if (folderClass == Product.contactfolder || folderClass == pd.mailbox_contacts) { folderClass = Product.contactfolder1; }
                else if (folderClass == pd.mailbox_tasks || folderClass == Product.ipm_taskfolder) { folderClass = Product.taskfolder1; }
                else if (folderClass == Product.taskfolder1|| folderClass == Product.ipm_normalfolder) { folderClass = Product.notefolder1; }
                else if (folderClass == Product.taskfolder2 || folderClass == Product.ipm_normalfolder) { folderClass = Product.notefolder2; }
                else { folderClass = Product.normalfolder; }
                // This bind is outside the inner try. If it fails, the outer catch returns null,
                // and the caller then skips the uploads.
                Microsoft.Exchange.WebServices.Data.Folder folderRoot = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, WellKnownFolderName.MsgFolderRoot);
                foreach (string folder_name in folder_arry)
                {
                    if (!string.IsNullOrEmpty(folder_name) && exservices != null)
                    {
                        try
                        {
                            // Lists only the direct children of the current folder, so matching is
                            // done one level at a time.
                            FindFoldersResults findresult = exservices.FindFolders(folderRoot.Id, (new FolderView(Int32.MaxValue)));
                            bool hasfolder = false;
                            foreach (Microsoft.Exchange.WebServices.Data.Folder f1 in findresult)
                            {
                                // There is no break, so if two children share the display name,
                                // the last one listed is used.
                                if (f1.DisplayName == folder_name) { hasfolder = true; folderRoot = f1; }
                            }
                            if (!hasfolder)
                            {
                                // The name-based class choice applies only while folderClass is
                                // still empty after the normalisation above.
                                if (folderClass == "")
                                {
                                    if (folder_name == Product.mailfolder) { folderClass = Product.normalfolder; }
                                    else if (folder_name == Product.contactfolder) { folderClass = Product.contactfolder1; }
                                    else if (folder_name == Product.calendarfolder) { folderClass = Product.appointmentfolder1; }
                                    else if (folder_name == Product.deleteditemsfolder) { folderClass = Product.journalfolder1; }
                                    else if (folder_name == Product.taskfolder) { folderClass = Product.taskfolder1; }
                                    else if (folder_name == Product.outboxfolder) { folderClass = Product.taskfolder2; }
                                    else { folderClass = Product.normalfolder; }
                                }
                                Microsoft.Exchange.WebServices.Data.Folder createFolder = new Microsoft.Exchange.WebServices.Data.Folder(exservices);
                                createFolder.DisplayName = folder_name;
                                createFolder.FolderClass = folderClass;
                                // Creates the folder under the current parent and then descends
                                // into it, so later segments are created inside it.
                                createFolder.Save(folderRoot.Id);
                                folderRoot = createFolder;
                            }
                        }
                        catch (Exception e)
                        { }
                    }
                }
                return folderRoot;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// checkfolder reports failure by returning null, not by throwing, so a null result reaches
        /// ImportOffice365Server and the files are skipped. The Inbox fallback below applies only
        /// to an exception.
        /// </summary>
        private Microsoft.Exchange.WebServices.Data.Folder getfolder( string folderPath,string folderClass)
        {
            Microsoft.Exchange.WebServices.Data.Folder folderRoot = null;
            try
            {
                folderRoot = checkfolder(folderPath,folderClass);
                return folderRoot;
            }
            catch (Exception e)
            {
                folderRoot = Microsoft.Exchange.WebServices.Data.Folder.Bind(exservices, WellKnownFolderName.Inbox);
                return folderRoot;
            }
        }

         /// <summary>
         /// Runs on a BackgroundWorker thread, so every control change goes through Invoke. Entries
         /// are processed in FolderList order. Only entries whose tree node is checked are
         /// uploaded. A directory's top-level .eml and .msg files are uploaded, and an mbox file's
         /// messages are uploaded one by one. Both kinds go into the folder that getfolder resolved
         /// for that entry.
         /// </summary>
         public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
         {
            DestinationStoreName = "o365";
            try
            {
                //Disable Button To Wait For Completion
                if(btn_quit.InvokeRequired)    
                {
                  MethodInvoker button = delegate { 
                      btn_quit.Enabled = false;
                      folderTreeView.Enabled = false;
                      gb_logon.Enabled = false;
                      gb_import_folder.Enabled = false;
                      panel1.Visible = true;
                      loadingCircle1.Active = true;   
                };
            
                  btn_quit.Invoke(button); 
                }
                else
                {
                    btn_quit.Enabled = false;
                    gb_logon.Enabled = false;
                    gb_import_folder.Enabled = false;
                    folderTreeView.Enabled = false;
                    panel1.Visible = true;
                    loadingCircle1.Active = true; 
                }

                // An empty list skips straight to the completion block, which still reports the
                // run as complete.
                if (FolderList.Count > 0)
                {
                    foreach (folder_tree_node tn in FolderList)
                    {
                        if (tn.type == Product.profile_type)
                        {
                            if (IsNodeChecked(tn.TreePath))
                            {
                                // The mailbox path keeps the root folder's own name. For example,
                                // rootPath "C:\Mail" gives "C:\", and TreePath "C:\Mail\Inbox"
                                // then becomes "Mail\Inbox".
                                string folder_path = System.IO.Path.GetDirectoryName(tn.rootPath);
                                string folderPath1 = tn.TreePath.Replace(folder_path, "");
                                if (folderPath1 == "")
                                { 
                                    folderPath1 = System.IO.Path.GetDirectoryName(tn.rootPath);
                                    folderPath1 = tn.TreePath.Replace(folderPath1, "");
                                }
                                // An empty path becomes "\", which checkfolder resolves to the
                                // mailbox root.
                                if (folderPath1 == "")
                                { 
                                    folderPath1 = @"\"; 
                                }
                                target_folder = getfolder(folderPath1,Product.normalfolder);
                                try
                                {
                                    // A TreePath that is a directory uploads its files. One that
                                    // is a file is read as an mbox. Anything else uploads nothing,
                                    // but target_folder has already been resolved, which may
                                    // create folders.
                                    if (System.IO.Directory.Exists(tn.TreePath))
                                    {
                                        DirectoryInfo directory = new DirectoryInfo(tn.TreePath);
                                        // GetFiles lists only this directory, not its
                                        // subdirectories. Subfolders arrive as their own
                                        // FolderList entries.
                                        int filecount = directory.GetFiles().Length;
                                        if (this.folderTreeView.InvokeRequired)
                                        {
                                            MethodInvoker button = delegate
                                            {
                                                lb_status.Text = "Scanning..is path..";
                                                progressBar1.Style = ProgressBarStyle.Marquee;                                             
                                            };
                                            this.folderTreeView.Invoke(button);
                                        }
                                        else
                                        {
                                            lb_status.Text = "Scanning..is path..";
                                            progressBar1.Style = ProgressBarStyle.Marquee;
                                        }
                                        if (this.folderTreeView.InvokeRequired)
                                        {
                                            MethodInvoker button = delegate
                                            { 
                                                progressBar1.Maximum = filecount + 1;
                                                lb_status.Text = "Importing..folder: " + folderPath1; 
                                            };
                                            this.folderTreeView.Invoke(button);
                                        }
                                        else
                                        {
                                            progressBar1.Maximum = filecount + 1;
                                            lb_status.Text = "Importing..folder: " + folderPath1;  
                                        }


                                        if (filecount > 0)
                                        {
                                            int i = 0;
                                            MethodInvoker change_text = null;
                                            foreach (FileInfo theFile in directory.GetFiles())
                                            {
                                                i++;
                                                string fileExtension = theFile.Extension.ToLower();
                                                try
                                                {
                                                    if (fileExtension == ".eml" || fileExtension == ".msg")
                                                    {
                                                        // i counts every file, including files that are not
                                                        // mail. Without "Professional", the loop stops at
                                                        // the first .eml or .msg file after the 30th file.
                                                        // For example, with 40 mail files, files 1 to 30 are
                                                        // uploaded and file 31 ends the loop.
                                                        if (SoftwareAs != "Professional" && i > 30)
                                                        {
                                                            break;
                                                        }
                                                        ImportOffice365Server("Eml", theFile.FullName);                            
                                                        if (lb_accountname.InvokeRequired)
                                                        {
                                                            change_text = delegate
                                                             {
                                                                 lb_status.Text = "Importing(Cloud)..emlfile: " + theFile.FullName.ToString();
                                                             };
                                                            lb_accountname.Invoke(change_text);
                                                        }
                                                        else
                                                        {
                                                            lb_status.Text = "Importing(Cloud)..emlfile: " + theFile.FullName.ToString();
                                                        }                                                 
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }

                                        }
                                    }
                                    else if (System.IO.File.Exists(tn.TreePath))
                                    {
                                        MethodInvoker change_text = null;
                                        Aspose.Email.MailMessage message1;
                                        if (lb_accountname.InvokeRequired)
                                        {
                                            MethodInvoker button = delegate { progressBar1.Style = ProgressBarStyle.Marquee; };
                                            lb_accountname.Invoke(button);
                                        }
                                        else
                                        {
                                            progressBar1.Style = ProgressBarStyle.Marquee;
                                        }
                                        // A single scratch folder, "KTC", is used under the system
                                        // temp path. Emptying it first means each mbox starts from
                                        // a clean set of temp files.
                                        string tempFolder = System.IO.Path.GetTempPath() + "\\" + "KTC\\";
                                        if (System.IO.Directory.Exists(tempFolder))
                                        {
                                            EmptyDirectory(tempFolder);
                                        }
                                        System.IO.Directory.CreateDirectory(tempFolder);
                                        // Opened read-only, and closed once its messages are
                                        // read.
                                        FileStream fileStream = new FileStream(tn.TreePath, FileMode.Open, FileAccess.Read);
                                        Aspose.Email.Storage.Mbox.MboxrdStorageReader r = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(fileStream, false);
                                        int item = 0;
                                        message1 = r.ReadNextMessage();
                                        while (message1 != null)
                                        {
                                            // item starts at 0 and is tested before the upload, so
                                            // without "Professional" up to 31 messages (items 0 to
                                            // 30) are uploaded. The loop stops when it reaches
                                            // item 31.
                                            if (SoftwareAs != "Professional" && item > 30)
                                            {
                                                break;
                                            }
                                            // The name is zero-padded to six digits. For example,
                                            // item 7 is saved as "000007.eml". Each message is
                                            // written to disk because ImportOffice365Server
                                            // uploads from a file path.
                                            string temp_name = item.ToString("D6");
                                            string temp_file = tempFolder + temp_name + ".eml";
                                            message1.Save(temp_file);
                                            Aspose.Email.Mapi.MapiMessage.FromMailMessage(message1, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                            ImportOffice365Server("Eml", temp_file);
                                            if (lb_accountname.InvokeRequired)
                                            {
                                                change_text = delegate
                                                {
                                                    lb_status.Text = "Importing(Office365)..emlfile: " + message1.Subject; 
                                                };
                                                lb_accountname.Invoke(change_text);
                                            }
                                            else
                                            {
                                                lb_status.Text = "Importing(Office365)..emlfile: " + message1.Subject;
                                            }  
                                            message1 = r.ReadNextMessage();
                                            item++;
                                        }
                                        fileStream.Close();
                                        if (lb_accountname.InvokeRequired)
                                        {
                                            MethodInvoker button = delegate { progressBar1.Style = ProgressBarStyle.Blocks; };
                                            lb_accountname.Invoke(button);
                                        }
                                        else
                                        {
                                            progressBar1.Style = ProgressBarStyle.Blocks;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // An error in one entry is shown, and the loop continues with
                                    // the next FolderList entry.
                                    System.Windows.Forms.MessageBox.Show(e.Message);
                                }
                            }
                        }
                        else
                        {
                            // Entries that are not profile_type are imported only from their
                            // rootPath, and only when that path is an existing file (an mbox) and
                            // the node is checked.
                            if (lb_accountname.InvokeRequired)
                            {
                                MethodInvoker button = delegate { progressBar1.Style = ProgressBarStyle.Marquee; };
                                lb_accountname.Invoke(button);
                            }
                            else
                            {
                                progressBar1.Style = ProgressBarStyle.Marquee;
                            }
                            if (System.IO.File.Exists(tn.rootPath) && IsNodeChecked(tn.TreePath))
                            {
                                MethodInvoker change_text = null;
                                Aspose.Email.MailMessage message1;
                                string folder_path = System.IO.Path.GetDirectoryName(tn.rootPath);
                                string folderPath1 = tn.TreePath.Replace(folder_path, "");
                                if (folderPath1 == "")
                                {
                                    folderPath1 = System.IO.Path.GetDirectoryName(tn.rootPath);
                                    folderPath1 = tn.TreePath.Replace(folderPath1, "");
                                }
                                if (folderPath1 == "")
                                {
                                    folderPath1 = @"\";
                                }
                                // A path that still names a message file is sent to the mailbox
                                // root.
                                if (folderPath1.Contains(".eml") || folderPath1.Contains(".msg"))
                                {
                                    folderPath1 = @"\";
                                }
                                string tempFolder = System.IO.Path.GetTempPath() + "\\" + "KTC\\";
                                if (System.IO.Directory.Exists(tempFolder))
                                {
                                    EmptyDirectory(tempFolder);
                                }
                                System.IO.Directory.CreateDirectory(tempFolder);
                                // The folder is resolved after the temp folder is prepared and
                                // before the mbox is opened. A null result means the messages are
                                // still written to temp but are not uploaded.
                                target_folder = getfolder(folderPath1, Product.normalfolder);
                                FileStream fileStream = new FileStream(tn.rootPath, FileMode.Open, FileAccess.Read);
                                Aspose.Email.Storage.Mbox.MboxrdStorageReader r = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(fileStream, false);
                                int item = 0;
                                message1 = r.ReadNextMessage();
                                while (message1 != null)
                                {
                                    if (SoftwareAs != "Professional" && item > 30)
                                    {
                                        break;
                                    }
                                    string temp_name = item.ToString("D6");
                                    string temp_file = tempFolder + temp_name + ".eml";
                                    message1.Save(temp_file);
                                    Aspose.Email.Mapi.MapiMessage.FromMailMessage(message1, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                    ImportOffice365Server("Eml", temp_file);
                                    if (lb_accountname.InvokeRequired)
                                    {
                                        change_text = delegate
                                        {
                                            lb_status.Text = "Importing(Office365)..emlfile: " + message1.Subject;
                                        };
                                        lb_accountname.Invoke(change_text);
                                    }
                                    else
                                    {
                                        lb_status.Text = "Importing(Office365)..emlfile: " + message1.Subject;
                                    }
                                    message1 = r.ReadNextMessage();
                                    item++;
                                }
                                fileStream.Close();
                            }
                            if (lb_accountname.InvokeRequired)
                            {
                                MethodInvoker button = delegate { progressBar1.Style = ProgressBarStyle.Blocks; };
                                lb_accountname.Invoke(button);
                            }
                            else
                            {
                                progressBar1.Style = ProgressBarStyle.Blocks;
                            }
                        }
                    }     
                
                }
                // Gives the form back to the user, resets the progress bar and reports completion.
                // The same steps run here whether or not any entry was checked.
                if (btn_quit.InvokeRequired)
                {
                    MethodInvoker button = delegate
                    {
                        panel1.Visible = false;
                        loadingCircle1.Active = false;
                        btn_quit.Enabled = true;
                        folderTreeView.Enabled = true;
                        gb_logon.Enabled = true;
                        gb_import_folder.Enabled = true;
                        progressBar1.Value = 0;
                        btn_close.Text = Dict.complete;
                        lb_status.Text = Dict.progress_c1;
                        System.Windows.Forms.MessageBox.Show(Dict.progress_c1, pd.pd_title);
                    };
                    btn_quit.Invoke(button);
                }
                else
                {
                    panel1.Visible = false;
                    loadingCircle1.Active = false;
                    btn_quit.Enabled = true;
                    folderTreeView.Enabled = true;
                    gb_logon.Enabled = true;
                    gb_import_folder.Enabled = true;
                    progressBar1.Value = 0;
                    btn_close.Text = Dict.complete;
                    lb_status.Text = Dict.progress_c1;
                    System.Windows.Forms.MessageBox.Show(Dict.progress_c1, pd.pd_title);
                }
            }
            catch (Exception e)
            {
                // A failed upload is reported, and the form is given back as at the end of a run.
                MethodInvoker button = delegate
                {
                    panel1.Visible = false;
                    loadingCircle1.Active = false;
                    btn_quit.Enabled = true;
                    folderTreeView.Enabled = true;
                    gb_logon.Enabled = true;
                    gb_import_folder.Enabled = true;
                    progressBar1.Style = ProgressBarStyle.Blocks;
                    System.Windows.Forms.MessageBox.Show(e.Message, pd.pd_title);
                };
                btn_quit.Invoke(button);
            }
            
        }

        /// <summary>
        /// Deletes the files and then, recursively, the subdirectories. The directory itself is
        /// kept. Any failure stops the clean-up silently, leaving the remaining items in place.
        /// LoadData then calls CreateDirectory, which does nothing when the directory already
        /// exists.
        /// </summary>
        void EmptyDirectory(string strPath)
        {
            try
            {
                DirectoryInfo diPath = new DirectoryInfo(strPath);
                //delete files in directory
                foreach (FileInfo file in diPath.GetFiles())
                {
                    file.Delete();
                }
                // remove directories and their files
                foreach (DirectoryInfo subdirectory in diPath.GetDirectories())
                {
                    EmptyDirectory(subdirectory.FullName);
                    subdirectory.Delete();
                }
            }
            catch (Exception e)
            { }
        }

        /// <summary>
        /// Setting a child's Checked in settreecheck raises AfterCheck again for that child. A
        /// check or uncheck therefore spreads through the whole subtree, and deeper nodes may be
        /// set more than once to the same value.
        /// </summary>
        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Checked)
                settreecheck(e.Node, true);
            else
                settreecheck(e.Node, false);
        }

        private void btn_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Compares the path as an exact string with each stored node's FullPath, which joins node
        /// texts with the tree's separator. The first match decides the result. A path with no
        /// matching node gives false, so its entry is not imported.
        /// </summary>
        private bool IsNodeChecked(string path)
        {
            bool res = false;
            foreach (TreeNode tn in treenode_array)
            {
                if (tn.FullPath == path)
                {
                    if (tn.Checked == true)
                    {
                        res = true; break;
                  }
                  else
                  {
                        res = false; break;
                  }
                }
            }
            return res;
        }

        /// <summary>
        /// Always returns false, since both exits of each call do, so the loop visits and sets
        /// every child.
        /// </summary>
        private bool settreecheck(TreeNode tn, bool Checked)
        {
            if (tn.Nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeNode n0 in tn.Nodes)
            {
                n0.Checked = Checked;
                if (settreecheck(n0, Checked))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the whole file into memory and sends it as MIME content labelled "us-ascii". It
        /// sets the extended property to 1 and then creates the item in the given folder. A file
        /// that cannot be read is reported by the outer catch, and nothing is saved.
        /// </summary>
        private void UploadMessageFile(Microsoft.Exchange.WebServices.Data.FolderId folderid, string theFile)
        {
            try
            {
                EmailMessage message = new EmailMessage(exservices);

                byte[] mimeContent = System.IO.File.ReadAllBytes(theFile);

                message.MimeContent = new MimeContent("us-ascii", mimeContent);
                // PR_MESSAGE_FLAGS
                ExtendedPropertyDefinition EPropDef = new ExtendedPropertyDefinition(
                    3591, MapiPropertyType.Integer);

                message.SetExtendedProperty(EPropDef, 1);
                try
                {
                    // A failed save is shown, as any other failure here is, and the next message
                    // is uploaded.
                    message.Save(folderid);

                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show(e.Message);
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// components owns the image list, so disposing it releases those images with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The server address and version controls start disabled and
        /// rbn_office365 starts checked, which matches the Office 365 mode in the constructor. The
        /// status group and the loading panel stay hidden until a logon succeeds and an import
        /// starts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Office365));
            this.gb_logon = new System.Windows.Forms.GroupBox();
            this.lb_version = new System.Windows.Forms.Label();
            this.cbo_version = new System.Windows.Forms.ComboBox();
            this.txt_exchangeserver = new System.Windows.Forms.TextBox();
            this.lb_serveradd = new System.Windows.Forms.Label();
            this.rbn_exchange = new System.Windows.Forms.RadioButton();
            this.rbn_office365 = new System.Windows.Forms.RadioButton();
            this.txt_password = new System.Windows.Forms.TextBox();
            this.txt_accountname = new System.Windows.Forms.TextBox();
            this.lb_password = new System.Windows.Forms.Label();
            this.lb_accountname = new System.Windows.Forms.Label();
            this.btn_quit = new System.Windows.Forms.Button();
            this.btn_exchange_logon = new System.Windows.Forms.Button();
            this.gb_import_folder = new System.Windows.Forms.GroupBox();
            this.folderTreeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.lb_connection = new System.Windows.Forms.Label();
            this.gb_status2 = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.loadingCircle1 = new MRG.Controls.UI.LoadingCircle();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.lb_status = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.gb_logon.SuspendLayout();
            this.gb_import_folder.SuspendLayout();
            this.gb_status2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_logon
            // 
            this.gb_logon.Controls.Add(this.lb_version);
            this.gb_logon.Controls.Add(this.cbo_version);
            this.gb_logon.Controls.Add(this.txt_exchangeserver);
            this.gb_logon.Controls.Add(this.lb_serveradd);
            this.gb_logon.Controls.Add(this.rbn_exchange);
            this.gb_logon.Controls.Add(this.rbn_office365);
            this.gb_logon.Controls.Add(this.txt_password);
            this.gb_logon.Controls.Add(this.txt_accountname);
            this.gb_logon.Controls.Add(this.lb_password);
            this.gb_logon.Controls.Add(this.lb_accountname);
            this.gb_logon.Controls.Add(this.btn_quit);
            this.gb_logon.Controls.Add(this.btn_exchange_logon);
            this.gb_logon.Location = new System.Drawing.Point(235, 87);
            this.gb_logon.Name = "gb_logon";
            this.gb_logon.Size = new System.Drawing.Size(487, 246);
            this.gb_logon.TabIndex = 0;
            this.gb_logon.TabStop = false;
            // 
            // lb_version
            // 
            this.lb_version.AutoSize = true;
            this.lb_version.Enabled = false;
            this.lb_version.Location = new System.Drawing.Point(20, 98);
            this.lb_version.Name = "lb_version";
            this.lb_version.Size = new System.Drawing.Size(93, 13);
            this.lb_version.TabIndex = 12;
            // 
            // cbo_version
            // 
            this.cbo_version.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_version.Enabled = false;
            this.cbo_version.FormattingEnabled = true;
            this.cbo_version.Items.AddRange(new object[] {
            "Exchange 2007 SP1",
            "Exchange 2010",
            "Exchange 2010 SP1",
            "Exchange 2010 SP2",
            "Exchange 2013",
            "Exchange 2013 SP1"});
            this.cbo_version.Location = new System.Drawing.Point(151, 95);
            this.cbo_version.Name = "cbo_version";
            this.cbo_version.Size = new System.Drawing.Size(314, 21);
            this.cbo_version.TabIndex = 11;
            // 
            // txt_exchangeserver
            // 
            this.txt_exchangeserver.Enabled = false;
            this.txt_exchangeserver.Location = new System.Drawing.Point(151, 62);
            this.txt_exchangeserver.Name = "txt_exchangeserver";
            this.txt_exchangeserver.Size = new System.Drawing.Size(314, 20);
            this.txt_exchangeserver.TabIndex = 10;
            // 
            // lb_serveradd
            // 
            this.lb_serveradd.AutoSize = true;
            this.lb_serveradd.Enabled = false;
            this.lb_serveradd.Location = new System.Drawing.Point(20, 65);
            this.lb_serveradd.Name = "lb_serveradd";
            this.lb_serveradd.Size = new System.Drawing.Size(98, 13);
            this.lb_serveradd.TabIndex = 9;
            // 
            // rbn_exchange
            // 
            this.rbn_exchange.AutoSize = true;
            this.rbn_exchange.Location = new System.Drawing.Point(285, 29);
            this.rbn_exchange.Name = "rbn_exchange";
            this.rbn_exchange.Size = new System.Drawing.Size(107, 17);
            this.rbn_exchange.TabIndex = 7;
            this.rbn_exchange.UseVisualStyleBackColor = true;
            this.rbn_exchange.CheckedChanged += new System.EventHandler(this.rbn_exchange_CheckedChanged);
            // 
            // rbn_office365
            // 
            this.rbn_office365.AutoSize = true;
            this.rbn_office365.Checked = true;
            this.rbn_office365.Location = new System.Drawing.Point(34, 29);
            this.rbn_office365.Name = "rbn_office365";
            this.rbn_office365.Size = new System.Drawing.Size(117, 17);
            this.rbn_office365.TabIndex = 6;
            this.rbn_office365.TabStop = true;
            this.rbn_office365.UseVisualStyleBackColor = true;
            this.rbn_office365.CheckedChanged += new System.EventHandler(this.rbn_office365_CheckedChanged);
            // 
            // txt_password
            // 
            this.txt_password.Location = new System.Drawing.Point(151, 158);
            this.txt_password.Name = "txt_password";
            this.txt_password.PasswordChar = '*';
            this.txt_password.Size = new System.Drawing.Size(314, 20);
            this.txt_password.TabIndex = 5;
            this.txt_password.UseSystemPasswordChar = true;
            // 
            // txt_accountname
            // 
            this.txt_accountname.Location = new System.Drawing.Point(151, 128);
            this.txt_accountname.Name = "txt_accountname";
            this.txt_accountname.Size = new System.Drawing.Size(314, 20);
            this.txt_accountname.TabIndex = 4;
            // 
            // lb_password
            // 
            this.lb_password.AutoSize = true;
            this.lb_password.Location = new System.Drawing.Point(20, 161);
            this.lb_password.Name = "lb_password";
            this.lb_password.Size = new System.Drawing.Size(62, 13);
            this.lb_password.TabIndex = 3;
            // 
            // lb_accountname
            // 
            this.lb_accountname.AutoSize = true;
            this.lb_accountname.Location = new System.Drawing.Point(20, 131);
            this.lb_accountname.Name = "lb_accountname";
            this.lb_accountname.Size = new System.Drawing.Size(116, 13);
            this.lb_accountname.TabIndex = 2;
            // 
            // btn_quit
            // 
            this.btn_quit.Location = new System.Drawing.Point(312, 198);
            this.btn_quit.Name = "btn_quit";
            this.btn_quit.Size = new System.Drawing.Size(84, 32);
            this.btn_quit.TabIndex = 1;
            this.btn_quit.UseVisualStyleBackColor = true;
            this.btn_quit.Click += new System.EventHandler(this.btn_quit_Click);
            // 
            // btn_exchange_logon
            // 
            this.btn_exchange_logon.Location = new System.Drawing.Point(151, 198);
            this.btn_exchange_logon.Name = "btn_exchange_logon";
            this.btn_exchange_logon.Size = new System.Drawing.Size(155, 32);
            this.btn_exchange_logon.TabIndex = 0;
            this.btn_exchange_logon.UseVisualStyleBackColor = true;
            this.btn_exchange_logon.Click += new System.EventHandler(this.btn_exchange_logon_Click);
            // 
            // gb_import_folder
            // 
            this.gb_import_folder.Controls.Add(this.folderTreeView);
            this.gb_import_folder.Location = new System.Drawing.Point(2, 45);
            this.gb_import_folder.Name = "gb_import_folder";
            this.gb_import_folder.Size = new System.Drawing.Size(227, 438);
            this.gb_import_folder.TabIndex = 2;
            this.gb_import_folder.TabStop = false;
            // 
            // folderTreeView
            // 
            this.folderTreeView.CheckBoxes = true;
            this.folderTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderTreeView.FullRowSelect = true;
            this.folderTreeView.HideSelection = false;
            this.folderTreeView.ImageIndex = 0;
            this.folderTreeView.ImageList = this.imageList;
            this.folderTreeView.Location = new System.Drawing.Point(3, 16);
            this.folderTreeView.Name = "folderTreeView";
            this.folderTreeView.SelectedImageIndex = 0;
            this.folderTreeView.Size = new System.Drawing.Size(221, 419);
            this.folderTreeView.TabIndex = 21;
            this.folderTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCheck);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font(this.Font.FontFamily, 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label2.Location = new System.Drawing.Point(544, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 13);
            this.label2.TabIndex = 3;
            // 
            // lb_connection
            // 
            this.lb_connection.AutoSize = true;
            this.lb_connection.Font = new System.Drawing.Font(this.Font.FontFamily, 10.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lb_connection.ForeColor = System.Drawing.Color.Green;
            this.lb_connection.Location = new System.Drawing.Point(630, 61);
            this.lb_connection.Name = "lb_connection";
            this.lb_connection.Size = new System.Drawing.Size(92, 13);
            this.lb_connection.TabIndex = 4;
            this.lb_connection.Text = Dict.worry_5;
            // 
            // gb_status2
            // 
            this.gb_status2.Controls.Add(this.panel1);
            this.gb_status2.Controls.Add(this.btn_close);
            this.gb_status2.Controls.Add(this.lb_status);
            this.gb_status2.Controls.Add(this.progressBar1);
            this.gb_status2.Location = new System.Drawing.Point(232, 351);
            this.gb_status2.Name = "gb_status2";
            this.gb_status2.Size = new System.Drawing.Size(490, 132);
            this.gb_status2.TabIndex = 5;
            this.gb_status2.TabStop = false;
            this.gb_status2.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.loadingCircle1);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new System.Drawing.Point(210, 79);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(255, 39);
            this.panel1.TabIndex = 13;
            this.panel1.Visible = false;
            // 
            // loadingCircle1
            // 
            this.loadingCircle1.Active = false;
            this.loadingCircle1.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle1.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.loadingCircle1.InnerCircleRadius = 5;
            this.loadingCircle1.Location = new System.Drawing.Point(9, 3);
            this.loadingCircle1.Name = "loadingCircle1";
            this.loadingCircle1.NumberSpoke = 12;
            this.loadingCircle1.OuterCircleRadius = 11;
            this.loadingCircle1.RotationSpeed = 80;
            this.loadingCircle1.Size = new System.Drawing.Size(46, 33);
            this.loadingCircle1.SpokeThickness = 2;
            this.loadingCircle1.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle1.TabIndex = 15;
            this.loadingCircle1.Text = "loadingCircle1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(57, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(158, 13);
            this.label4.TabIndex = 0;
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(73, 83);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(101, 29);
            this.btn_close.TabIndex = 2;
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // lb_status
            // 
            this.lb_status.AutoSize = true;
            this.lb_status.Location = new System.Drawing.Point(6, 33);
            this.lb_status.Name = "lb_status";
            this.lb_status.Size = new System.Drawing.Size(52, 13);
            this.lb_status.TabIndex = 1;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(6, 49);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(459, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(2, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(724, 43);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // Office365
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 492);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.gb_status2);
            this.Controls.Add(this.lb_connection);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gb_import_folder);
            this.Controls.Add(this.gb_logon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Office365";
            this.Load += new System.EventHandler(this.Office365_Load);
            this.gb_logon.ResumeLayout(false);
            this.gb_logon.PerformLayout();
            this.gb_import_folder.ResumeLayout(false);
            this.gb_status2.ResumeLayout(false);
            this.gb_status2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gb_logon;
        private System.Windows.Forms.GroupBox gb_import_folder;
        private System.Windows.Forms.Button btn_quit;
        private System.Windows.Forms.Button btn_exchange_logon;
        private System.Windows.Forms.Label lb_password;
        private System.Windows.Forms.Label lb_accountname;
        private System.Windows.Forms.TextBox txt_password;
        private System.Windows.Forms.TextBox txt_accountname;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lb_connection;
        private System.Windows.Forms.RadioButton rbn_office365;
        private System.Windows.Forms.RadioButton rbn_exchange;
        private System.Windows.Forms.Label lb_serveradd;
        private System.Windows.Forms.TreeView folderTreeView;
        private System.Windows.Forms.GroupBox gb_status2;
        private System.Windows.Forms.Label lb_status;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.TextBox txt_exchangeserver;
        private System.Windows.Forms.Label lb_version;
        private System.Windows.Forms.ComboBox cbo_version;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Panel panel1;
        private LoadingCircle loadingCircle1;
        private Label label4;
    }
}
