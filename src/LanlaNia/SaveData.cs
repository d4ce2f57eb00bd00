/*
 * Shows mailbox folders from the folder_tree_node entries in FolderList as a checkable tree, then
 * copies the messages of the checked folders into a PST store or into per-folder directories of
 * .msg, .eml or .html files. On load, a BackgroundWorker marshals BuildFolderTree onto the UI
 * thread, which fills the tree and records each node in checkableNodes. Browse sets exportPath to
 * a fresh timestamped folder, and Convert hands LoadData to another BackgroundWorker. LoadData
 * reads each checked entry either as a directory of loose .eml/.msg files or as an mbox file and
 * converts every message to a MapiMessage; in PST mode it stores them through CreatePST, AddFolder
 * and initFolder into the folder held in TFFolder. saveType, exportPath, stor, TFFolder and the
 * stop flag operationResult are shared between the UI handlers and the worker; Cancel or closing
 * the form sets the flag, the loops stop at their next check, and LoadData releases the store and
 * closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;
using Aspose.Email.Storage.Pst;
using MRG.Controls.UI;
using Aspose.Email.Mapi;
using LumiSoft.Net.Mime;

namespace LanlaNia
{
    public class SaveData : Form
    {
        /// <summary>
        /// The chosen export format. "KT" runs the PST pass in LoadData, while "MSG", "MSGU",
        /// "EML", "HTML" and "EMLX" run the file pass. The constructor and SaveData_Load both reset
        /// it to "KT", which matches rbPst being checked in the designer, and the radio-button
        /// handlers overwrite it.
        /// </summary>
        string saveType;
        /// <summary>
        /// The root output folder for a run. It stays empty until browseSaveFolder stores the
        /// chosen folder plus a timestamped subfolder, and getPSTPath and the file pass both build
        /// their paths from it.
        /// </summary>
        string exportPath;
        Mime my_mime;
        Thread t;
        ThreadStart ts;
        PersonalStorage pstFile;
        /// <summary>
        /// The PST store that CreatePST opens for the current run. AddFolder and initFolder walk
        /// its folders, and ReleaseStore disposes it when LoadData finishes, stops or fails.
        /// </summary>
        PersonalStorage stor;
        /// <summary>
        /// The target folder for message inserts. initFolder sets it to the PST folder that matches
        /// the current path, and the PST pass adds each converted message here, so it must be set
        /// before that pass reads any message of a folder.
        /// </summary>
        FolderInfo TFFolder;
        string selectedFolderPath_;
        int PSTSize;
        string BFO;
        string dstPST;
        /// <summary>
        /// The stop flag shared between the UI thread and the LoadData worker, where 1 means stop.
        /// btnConvert_Click resets it to 0, and btnCancel_Click and SaveData_FormClosing set it to
        /// 1. Each folder and message loop tests it before its next item, so a stop takes effect
        /// once the item in progress is done.
        /// </summary>
        int operationResult;
        int writeCounter;
        string PI;
        StreamWriter l;
        /// <summary>
        /// Drag state for the mouse handlers: true between button-down and button-up.
        /// </summary>
        bool IsMove;
        Point lastLocation;
        /// <summary>
        /// The cursor offset inside the form, captured at mouse-down. Form_MouseMove subtracts it
        /// from the screen cursor position so the form moves together with the point that was
        /// grabbed.
        /// </summary>
        Point op;
        /// <summary>
        /// Every node BuildFolderTree adds, in insertion order. CheckNodeStatus searches this list
        /// rather than the tree, so a folder with no node in it counts as unchecked.
        /// </summary>
        List<TreeNode> checkableNodes;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtexportpath;
        private System.Windows.Forms.GroupBox grpSaveOptions;
        private System.Windows.Forms.GroupBox grpDestination;
        private System.Windows.Forms.LinkLabel lnkDestination;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.LinkLabel lnkStatus;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.LinkLabel lnkCurrentFolder;
        private System.Windows.Forms.TreeView folderTreeView;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Panel pnlSeparator;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.RadioButton rbMsgu;
        private System.Windows.Forms.RadioButton rbHtml;
        private System.Windows.Forms.RadioButton rbMsg;
        private System.Windows.Forms.RadioButton rbEml;
        private System.Windows.Forms.RadioButton rbPst;
        private System.Windows.Forms.LinkLabel lnkSaveOptions;
        private System.Windows.Forms.RadioButton rbMsgUnicode;
        private System.Windows.Forms.Label lblPstType;
        private System.Windows.Forms.ComboBox cbxpstTypes;
        private System.Windows.Forms.CheckBox chkPstType;
        private System.Windows.Forms.Panel MainPanel;
        private MRG.Controls.UI.LoadingCircle loadingCircle;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.TreeView treeViewControl;

        private string softwareAs;
        private string destinationStoreName;
        private string sourceOstPath;
        private System.Collections.Generic.List<folder_tree_node> folderList;
        private System.Collections.Generic.List<string> emlFileList;
        private Product product;
        private bool subFolderFlag;
        private string tempPathValue;

        public System.Windows.Forms.TreeView treeView {
            get {
                return treeViewControl;
            }
            set {
                treeViewControl = value;
            }
        }

        /// <summary>
        /// Any value other than "Yes" makes btnConvert_Click ask about demo mode, and makes every
        /// message loop in LoadData stop after a fixed number of items per folder.
        /// </summary>
        public string SoftwareAs
        {
            get
            {
                return softwareAs;
            }
            set
            {
                softwareAs = value;
            }
        }

        /// <summary>
        /// Names the PST file in getPSTPath and becomes the store's display name in CreatePST.
        /// LoadData sets it to "Thunderbird Profile" at the start of every run, so any value set
        /// beforehand is replaced.
        /// </summary>
        public string DestinationStoreName
        {
            get
            {
                return destinationStoreName;
            }
            set
            {
                destinationStoreName = value;
            }
        }

        public string SourceOSTPath
        {
            get
            {
                return sourceOstPath;
            }
            set
            {
                sourceOstPath = value;
            }
        }

        /// <summary>
        /// The source list. BuildFolderTree turns its entries into tree nodes and LoadData walks it
        /// in order. It must be assigned before the form loads, because LoadFolderTreeData
        /// enumerates it then.
        /// </summary>
        public System.Collections.Generic.List<folder_tree_node> FolderList
        {
            get
            {
                return folderList;
            }
            set
            {
                folderList = value;
            }
        }

        public System.Collections.Generic.List<string> EMLFileList
        {
            get
            {
                return emlFileList;
            }
            set
            {
                emlFileList = value;
            }
        }

        /// <summary>
        /// pd_title from this object is the caption of the form's message boxes.
        /// </summary>
        public Product pd
        {
            get
            {
                return product;
            }
            set
            {
                product = value;
            }
        }

        public bool subFolder
        {
            get
            {
                return subFolderFlag;
            }
            set
            {
                subFolderFlag = value;
            }
        }

        public string tempPath
        {
            get
            {
                return tempPathValue;
            }
            set
            {
                tempPathValue = value;
            }
        }

        /// <summary>
        /// Sets the defaults before the designer code runs: PST mode, an empty selected-folder path
        /// and an empty node list. This way CheckNodeStatus and LoadData always find initialised
        /// state.
        /// </summary>
        public SaveData()
        {
            saveType = "KT";
            selectedFolderPath_ = "";
            op = new Point(0, 0);
            checkableNodes = new List<TreeNode>();
            InitializeComponent();
        }

        /// <summary>
        /// Starts a drag and stores where in the client area the button went down.
        /// </summary>
        private void Form_MouseDown(object sender, MouseEventArgs e)
        {
            IsMove = true;
            op = new Point(e.X, e.Y);
        }

        private void Form_MouseUp(object sender, MouseEventArgs e)
        {
            IsMove = false;
        }

        /// <summary>
        /// Keeps the grabbed point under the cursor. Example: grabbing at client point (10, 5) and
        /// then moving the cursor to screen point (300, 200) places the form's top-left corner at
        /// (290, 195).
        /// </summary>
        private void Form_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsMove)
            {
                Point mousePos = PointToScreen(e.Location);
                Location = new Point(mousePos.X - op.X, mousePos.Y - op.Y);
            }
        }

        /// <summary>
        /// Returns true when a COM type for Outlook can be resolved. It first tries the
        /// version-independent ProgID; only if that yields nothing does it look at the Office
        /// subkeys under the current user for a version-qualified ProgID. Every exception along the
        /// way is swallowed and leaves the result false.
        /// </summary>
        private Boolean COMCheck()
        {
            System.Type objInstance = null;
            try
            {
                // Passing false makes GetTypeFromProgID return null instead of throwing when the
                // ProgID is not registered, and the null check below relies on that.
                objInstance = Type.GetTypeFromProgID("Outlook.Application", false);
                if (objInstance == null)
                {
                    Microsoft.Win32.RegistryKey clsKey = null;
                    try
                    {
                        clsKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Office", false);
                        if (clsKey != null)
                        {
                            double max = 0;
                            double tmp = 0;
                            foreach (string key in clsKey.GetSubKeyNames())
                            {
                                if (tmp > max)
                                {
                                    max = tmp;
                                }
                            }
                            clsKey.Close();
                            if (max != 0)
                                objInstance =
                                    System.Type.GetTypeFromProgID("Outlook.Application." +
                                                                  max.ToString().Replace(".0", ""), false);
                        }
                    }
                    catch
                    {
                        if (clsKey != null)
                            clsKey.Close();
                    }
                }
            }
            catch
            {
            }
            return !(objInstance == null);
        }

        /// <summary>
        /// Starts a conversion run. It checks that an output folder exists, asks about demo mode
        /// when SoftwareAs is not "Yes", and hands LoadData to a BackgroundWorker. The handler then
        /// returns at once; LoadData restores the UI itself because no completion handler is
        /// attached to the worker.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing the stop flag first means a stop requested during an earlier run cannot
                // end this run before it starts.
                operationResult = 0;
                if (btnConvert.Text == "Convert")
                {
                    try
                    {
                        // exportPath is set only by browseSaveFolder, so a run cannot start until an
                        // output folder has been chosen.
                        if (string.IsNullOrEmpty(exportPath))
                        {
                            System.Windows.Forms.MessageBox.Show("Please select destination folder.", pd.pd_title);
                        }
                        else
                        {
                            if (SoftwareAs != "Yes")
                            {
                                DialogResult demoAnswer =
                                    MessageBox.Show(
                                        "This software may run in demo mode based on limitations imposed by product developer. If you purchase this software, you can avail all benefits of this software.\r\nDo you want to proceed in demo mode?",
                                        pd.pd_title, MessageBoxButtons.YesNo);
                                if (demoAnswer == DialogResult.No) return;
                            }
                            // LoadData runs on the worker thread, so its exceptions never reach
                            // the catch blocks here; LoadData catches and reports them itself.
                            BackgroundWorker backgroundWorker = new BackgroundWorker();
                            backgroundWorker.DoWork += new DoWorkEventHandler(LoadData);
                            backgroundWorker.RunWorkerAsync();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    Close();
                }
            }
            catch (System.Exception e1)
            {
                System.Windows.Forms.MessageBox.Show(e1.Message, pd.pd_title);
            }
        }

        /// <summary>
        /// Finds the node whose FullPath equals the given path. The first match decides, and a path
        /// with no matching node returns false, so LoadData skips it. Example: a root node with
        /// text C:\P and a child Inbox have FullPath C:\P\Inbox, which matches a TreePath of
        /// C:\P\Inbox.
        /// </summary>
        private bool CheckNodeStatus(string folderPath)
        {
            bool status = false;
            foreach (TreeNode node in checkableNodes)
            {
                if (node.FullPath == folderPath)
                {
                    if (node.Checked)
                    {
                        status = true;
                        break;
                    }
                    else
                    {
                        status = false;
                        break;
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Sets every descendant of treeNode to the given state, depth first. No branch here
        /// returns true, so the early return never fires and all descendants are visited; a leaf
        /// returns false at once.
        /// </summary>
        private bool CheckChildNodes(TreeNode treeNode, bool check)
        {
            if (treeNode.Nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeNode childNode in treeNode.Nodes)
            {
                // Assigning Checked raises AfterCheck for the child, so folderTreeView_AfterCheck
                // runs again for that child and repeats the cascade on its own subtree before this
                // loop moves on.
                childNode.Checked = check;
                if (CheckChildNodes(childNode, check)) return true;
            }
            return false;
        }

        /// <summary>
        /// Spreads a check or uncheck to the whole subtree of the node the user toggled.
        /// BeginUpdate and EndUpdate wrap the change so the tree repaints once rather than after
        /// every child. The handler runs on the UI thread, where Invoke runs the delegate directly.
        /// </summary>
        private void folderTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            folderTreeView.Invoke(new MethodInvoker(delegate { folderTreeView.BeginUpdate(); }));
            if (e.Node.Checked)
            {
                CheckChildNodes(e.Node, true);
            }
            else
            {
                CheckChildNodes(e.Node, false);
            }
            folderTreeView.Invoke(new MethodInvoker(delegate { folderTreeView.EndUpdate(); }));
        }

        /// <summary>
        /// Deletes all files first, then empties and deletes each subdirectory through recursion;
        /// the given directory itself is kept. Every exception is swallowed, so a file that cannot
        /// be deleted leaves the remaining entries at that level in place with no report.
        /// </summary>
        private void DeleteDirectoryContents(string directory)
        {
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(directory);
                foreach (FileInfo file in directoryInfo.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo subDirectory in directoryInfo.GetDirectories())
                {
                    DeleteDirectoryContents(subDirectory.FullName);
                    subDirectory.Delete();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread and converts the messages of the checked tree nodes. A
        /// profile_type entry is read as a directory of loose .eml and .msg files, or, when its
        /// TreePath is a file, as an mbox file; other entries read the mbox file at rootPath. In
        /// PST mode each message goes into the PST folder that initFolder resolves; in file mode
        /// each message is saved under exportPath, in a directory named after its folder. A stopped
        /// run releases the store and closes the form, and a failure shows the exception message.
        /// </summary>
        public void LoadData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            // Fixed for every run. The PST file is named after it unless getPSTPath has to add a
            // timestamp, and CreatePST gives the store this display name.
            DestinationStoreName = "Thunderbird Profile";
            try
            {
                // Called from the worker thread, so InvokeRequired is true and the controls are
                // disabled on the UI thread. Disabling Convert also marks the run as active for
                // SaveData_FormClosing, which then keeps the form open.
                if (btnConvert.InvokeRequired)
                {
                    btnConvert.Invoke(new MethodInvoker(delegate {
                        btnConvert.Enabled = false;
                        folderTreeView.Enabled = false;
                        MainPanel.Visible = true;
                        loadingCircle.Active = true;
                    }));
                }
                else
                {
                    btnConvert.Enabled = false;
                    folderTreeView.Enabled = false;
                    MainPanel.Visible = true;
                    loadingCircle.Active = true;
                }
                // An empty FolderList skips both passes and goes straight to the completion
                // message. A null list throws here and ends in the catch at the bottom, which
                // shows the exception message.
                if (FolderList.Count > 0)
                {
                    // The PST pass and the file pass are separate if blocks, and saveType holds
                    // one value, so a run takes at most one of them.
                    if (saveType == "KT")
                    {
                        // One store is created per run, before the loop, so every checked folder
                        // of this run becomes a folder inside the same PST file.
                        CreatePST(getPSTPath(selectedFolderPath_), DestinationStoreName);
                        foreach (folder_tree_node folderNode in FolderList)
                        {
                            // Stop requests are checked here for each folder and in the inner
                            // loops for each message. After Cancel, the current message finishes
                            // and the rest are skipped.
                            if (operationResult == 1) break;
                            if (folderNode.type == Product.profile_type)
                            {
                                if (CheckNodeStatus(folderNode.TreePath))
                                {
                                    // Makes the folder name relative by removing the parent of
                                    // rootPath from TreePath. Example: rootPath C:\Prof\Local and
                                    // TreePath C:\Prof\Local\Inbox give the parent C:\Prof and the
                                    // name \Local\Inbox, so the profile folder itself becomes part
                                    // of the PST path.
                                    string directoryName = System.IO.Path.GetDirectoryName(folderNode.rootPath);
                                    string folderpath = folderNode.TreePath.Replace(directoryName, "");
                                    if (folderpath == "")
                                    {
                                        folderpath = System.IO.Path.GetDirectoryName(folderNode.rootPath);
                                        folderpath = folderNode.TreePath.Replace(folderpath, "");
                                    }
                                    // When TreePath equals that parent directory the name would be
                                    // empty, so a fixed folder name is used instead.
                                    if (folderpath == "")
                                    {
                                        folderpath = "Thunderbird Profile Mails";
                                    }
                                    // AddFolder creates any missing segments of the path with the
                                    // mail folder class, and initFolder then walks the same path
                                    // to set TFFolder. initFolder must run before the message
                                    // loop, because AddMessage writes into TFFolder.
                                    AddFolder(folderpath, Product.normalfolder);
                                    initFolder(folderpath);
                                    try
                                    {
                                        if (Directory.Exists(folderNode.TreePath))
                                        {
                                            DirectoryInfo folderDirectory = new DirectoryInfo(folderNode.TreePath);
                                            // filecount counts every file in the directory,
                                            // including files skipped below because they are not
                                            // .eml or .msg.
                                            int filecount = folderDirectory.GetFiles().Length;
                                            if (lnkCurrentFolder.InvokeRequired)
                                            {
                                                lnkCurrentFolder.Invoke(new MethodInvoker(delegate { lnkCurrentFolder.Text = ""; }));
                                            }
                                            else
                                            {
                                                lnkCurrentFolder.Text = "";
                                            }
                                            if (lnkCurrentFolder.InvokeRequired)
                                            {
                                                lnkCurrentFolder.Invoke(new MethodInvoker(delegate {
                                                    // Maximum is one above the file count, so the
                                                    // highest value i can reach stays in range. Example:
                                                    // 12 files give Maximum 13, while i runs from 1 to
                                                    // 12.
                                                    progressBar.Maximum = filecount + 1;
                                                    lnkCurrentFolder.Text = "Reading data from the Thunderbird Profile Mails folder->" + folderpath + " ...";
                                                }));
                                            }
                                            else
                                            {
                                                progressBar.Maximum = filecount + 1;
                                                lnkCurrentFolder.Text = "Reading data from the Thunderbird Profile Mails folder->" + folderpath + " ...";
                                            }
                                            // An empty directory still gets its PST folder from
                                            // AddFolder, but no messages are read from it.
                                            if (filecount > 0)
                                            {
                                                int i = 0;
                                                foreach (FileInfo theFile in folderDirectory.GetFiles())
                                                {
                                                    if (operationResult == 1) break;
                                                    // i is incremented before the extension test, so it
                                                    // is the file's position in the listing, not the
                                                    // number of messages added. The progress bar and the
                                                    // demo cap both use this position.
                                                    i++;
                                                    string extension = theFile.Extension.ToLower();
                                                    try
                                                    {
                                                        // The extension was lowered above, so .EML and .Msg
                                                        // match as well. Any other file is skipped without a
                                                        // progress update.
                                                        if (extension == ".eml" || extension == ".msg")
                                                        {
                                                            // The demo cap works by file position: once an .eml
                                                            // or .msg file lies beyond position 30 in the
                                                            // listing, the folder loop ends. Only files among
                                                            // the first 30 of the listing are converted.
                                                            if (SoftwareAs != "Yes" && i > 30) break;
                                                            Aspose.Email.MailMessage message;
                                                            if (extension == ".eml")
                                                            {
                                                                message = Aspose.Email.MailMessage.Load(theFile.FullName);
                                                            }
                                                            else
                                                            {
                                                                message = Aspose.Email.MailMessage.Load(theFile.FullName);
                                                            }
                                                            // Converts the loaded message to MAPI form with
                                                            // Unicode options, the form that
                                                            // FolderInfo.AddMessage accepts.
                                                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                                            TFFolder.AddMessage(mapiMessage);
                                                            if (lblProgress.InvokeRequired)
                                                            {
                                                                lblProgress.Invoke(new MethodInvoker(delegate {
                                                                    progressBar.Value = i;
                                                                    lblProgress.Text = "Data Reading: " + i + " of " + filecount + ": " + theFile.FullName.ToString() + " ...";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                progressBar.Value = i;
                                                                lblProgress.Text = "Data Reading: " + i + " of " + filecount + ": " + theFile.FullName.ToString() + " ...";
                                                            }
                                                        }
                                                    }
                                                    catch (System.Exception readError)
                                                    {
                                                        // A failure on one file shows its message in a box
                                                        // raised from the worker thread. The loop continues
                                                        // with the next file once the box is dismissed.
                                                        MessageBox.Show(readError.Message);
                                                    }
                                                }
                                            }
                                        }
                                        else if (File.Exists(folderNode.TreePath))
                                        {
                                            if (lblProgress.InvokeRequired)
                                            {
                                                lblProgress.Invoke(new MethodInvoker(delegate { progressBar.Style = ProgressBarStyle.Marquee; }));
                                            }
                                            else
                                            {
                                                progressBar.Style = ProgressBarStyle.Marquee;
                                            }
                                            FileStream mboxStream = new FileStream(folderNode.TreePath, FileMode.Open, FileAccess.Read);
                                            Aspose.Email.Storage.Mbox.MboxrdStorageReader mboxReader = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(mboxStream, false);
                                            int messageIndex = 0;
                                            while (true)
                                            {
                                                if (operationResult == 1) break;
                                                // ReadNextMessage returns null once no message is
                                                // left, which ends the loop.
                                                Aspose.Email.MailMessage mboxMessage = mboxReader.ReadNextMessage();
                                                if (mboxMessage != null)
                                                {
                                                    // messageIndex is tested before it is incremented.
                                                    // In demo mode the messages at indexes 0 to 30 are
                                                    // added, 31 in all, and reading the 32nd message
                                                    // ends the loop.
                                                    if (SoftwareAs != "Yes" && messageIndex > 30) break;
                                                    Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mboxMessage, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                                    TFFolder.AddMessage(mapiMessage);
                                                    if (lblProgress.InvokeRequired)
                                                    {
                                                        lblProgress.Invoke(new MethodInvoker(delegate { lblProgress.Text = "Data Reading: " + mapiMessage.Subject; }));
                                                    }
                                                    else
                                                    {
                                                        lblProgress.Text = "Data Reading: " + mapiMessage.Subject;
                                                    }
                                                    messageIndex++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            mboxStream.Close();
                                            if (lblProgress.InvokeRequired)
                                            {
                                                lblProgress.Invoke(new MethodInvoker(delegate { progressBar.Style = ProgressBarStyle.Blocks; }));
                                            }
                                            else
                                            {
                                                progressBar.Style = ProgressBarStyle.Blocks;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                // Entries that are not profile_type read the mbox file at
                                // rootPath; their TreePath only supplies the node check and the
                                // folder name. The bar stays in marquee mode for the whole entry,
                                // even when the entry is skipped.
                                if (lblProgress.InvokeRequired)
                                {
                                    lblProgress.Invoke(new MethodInvoker(delegate { progressBar.Style = ProgressBarStyle.Marquee; }));
                                }
                                else
                                {
                                    progressBar.Style = ProgressBarStyle.Marquee;
                                }
                                // Both conditions are needed: a missing mbox file or an unchecked
                                // node skips the entry.
                                if (File.Exists(folderNode.rootPath) && CheckNodeStatus(folderNode.TreePath))
                                {
                                    string _folderPath = System.IO.Path.GetDirectoryName(folderNode.rootPath);
                                    string _folderPath2 = folderNode.TreePath.Replace(_folderPath, "");
                                    if (_folderPath2 == "")
                                    {
                                        _folderPath2 = System.IO.Path.GetDirectoryName(folderNode.rootPath);
                                        _folderPath2 = folderNode.TreePath.Replace(_folderPath2, "");
                                    }
                                    if (_folderPath2 == "")
                                    {
                                        _folderPath2 = "Thunderbird";
                                    }
                                    // A derived name that contains .eml or .msg falls back to the
                                    // fixed name, so a message file name never becomes a PST
                                    // folder.
                                    if (_folderPath2.Contains(".eml") || _folderPath2.Contains(".msg"))
                                    {
                                        _folderPath2 = "Thunderbird";
                                    }
                                    AddFolder(_folderPath2, Product.normalfolder);
                                    initFolder(_folderPath2);
                                    FileStream fs = new FileStream(folderNode.rootPath, FileMode.Open, FileAccess.Read);
                                    Aspose.Email.Storage.Mbox.MboxrdStorageReader reader = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(fs, false);
                                    int ix = 0;
                                    Aspose.Email.MailMessage message;
                                    while (true)
                                    {
                                        if (operationResult == 1) break;
                                        message = reader.ReadNextMessage();
                                        if (message != null)
                                        {
                                            // ix counts the messages read before this one, so at
                                            // most 31 messages are added in demo mode, the same as
                                            // in the profile mbox branch.
                                            if (SoftwareAs != "Yes" && ix > 30) break;
                                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                            TFFolder.AddMessage(mapiMessage);
                                            if (lblProgress.InvokeRequired)
                                            {
                                                lblProgress.Invoke(new MethodInvoker(delegate { lblProgress.Text = "Data Reading: " + mapiMessage.Subject; }));
                                            }
                                            else
                                            {
                                                lblProgress.Text = "Data Reading: " + mapiMessage.Subject;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                        ix++;
                                    }
                                    fs.Close();
                                }
                                if (lblProgress.InvokeRequired)
                                {
                                    lblProgress.Invoke(new MethodInvoker(delegate { progressBar.Style = ProgressBarStyle.Blocks; }));
                                }
                                else
                                {
                                    progressBar.Style = ProgressBarStyle.Blocks;
                                }
                            }
                        }
                    }
                    // The file pass selects folders and builds folder names the same way as the
                    // PST pass. Each checked folder becomes a directory under exportPath, and each
                    // message is written there as its own file instead of being added to a store.
                    if (saveType == "MSG" || saveType == "EML" || saveType == "HTML" || saveType == "EMLX" || saveType == "MSGU")
                    {
                        foreach (folder_tree_node folderNode in FolderList)
                        {
                            if (operationResult == 1) break;
                            if (folderNode.type == Product.profile_type)
                            {
                                if (CheckNodeStatus(folderNode.TreePath))
                                {
                                    string directoryName = System.IO.Path.GetDirectoryName(folderNode.rootPath);
                                    string folderpath = folderNode.TreePath.Replace(directoryName, "");
                                    if (folderpath == "")
                                    {
                                        folderpath = System.IO.Path.GetDirectoryName(folderNode.rootPath);
                                        folderpath = folderNode.TreePath.Replace(folderpath, "");
                                    }
                                    if (folderpath == "")
                                    {
                                        folderpath = "Thunderbird Profile Mails";
                                    }
                                    // CleanFolderName removes ':' and '\', so a nested path
                                    // becomes one flat directory name. Example: "\prof\Inbox"
                                    // becomes "profInbox" under exportPath.
                                    string localPath = exportPath + "\\" + CleanFolderName(folderpath);
                                    // CreateDirectory does nothing when the directory already
                                    // exists, so two entries with the same cleaned name write into
                                    // one directory.
                                    Directory.CreateDirectory(localPath);
                                    try
                                    {
                                        if (Directory.Exists(folderNode.TreePath))
                                        {
                                            DirectoryInfo folderDirectory = new DirectoryInfo(folderNode.TreePath);
                                            int filecount = folderDirectory.GetFiles().Length;
                                            if (lnkCurrentFolder.InvokeRequired)
                                            {
                                                lnkCurrentFolder.Invoke(new MethodInvoker(delegate { lnkCurrentFolder.Text = ""; }));
                                            }
                                            else
                                            {
                                                lnkCurrentFolder.Text = "";
                                            }
                                            if (lnkCurrentFolder.InvokeRequired)
                                            {
                                                lnkCurrentFolder.Invoke(new MethodInvoker(delegate {
                                                    progressBar.Maximum = filecount + 1;
                                                    lnkCurrentFolder.Text = "Reading data from the Thunderbird Profile Mails folder->" + folderpath + " ...";
                                                }));
                                            }
                                            else
                                            {
                                                progressBar.Maximum = filecount + 1;
                                                lnkCurrentFolder.Text = "Reading data from the Thunderbird Profile Mails folder->" + folderpath + " ...";
                                            }
                                            if (filecount > 0)
                                            {
                                                int i = 0;
                                                foreach (FileInfo theFile in folderDirectory.GetFiles())
                                                {
                                                    if (operationResult == 1) break;
                                                    i++;
                                                    string extension = theFile.Extension.ToLower();
                                                    try
                                                    {
                                                        if (extension == ".eml" || extension == ".msg")
                                                        {
                                                            if (SoftwareAs != "Yes" && i > 30) break;
                                                            Aspose.Email.MailMessage message;
                                                            if (extension == ".eml")
                                                            {
                                                                message = Aspose.Email.MailMessage.Load(theFile.FullName);
                                                            }
                                                            else
                                                            {
                                                                message = Aspose.Email.MailMessage.Load(theFile.FullName);
                                                            }
                                                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                                            // Turns the subject into a file name. Colon,
                                                            // backslash, slash and asterisk become spaces,
                                                            // question mark and double quote are removed, and
                                                            // RemoveInvalidFileNameChars strips whatever else
                                                            // the file system rejects. Example: Re: Q1/Q2?
                                                            // becomes Re  Q1 Q2. Messages whose subjects clean
                                                            // to the same text get the same path.
                                                            string MessageSubject = mapiMessage.Subject;
                                                            MessageSubject = MessageSubject.Replace(":", " ");
                                                            MessageSubject = MessageSubject.Replace("\\", " ");
                                                            MessageSubject = MessageSubject.Replace("/", " ");
                                                            MessageSubject = MessageSubject.Replace("*", " ");
                                                            MessageSubject = MessageSubject.Replace("?", "");
                                                            MessageSubject = MessageSubject.Replace("\"", "");
                                                            MessageSubject = RemoveInvalidFileNameChars(MessageSubject);
                                                            try
                                                            {
                                                                // The format follows saveType. MSG uses Save's
                                                                // default, MSGU writes Unicode MSG, and EML and HTML
                                                                // pass their own save types; a value that matches
                                                                // none of these writes no file.
                                                                if (saveType == "MSG")
                                                                {
                                                                    mapiMessage.Save(localPath + "\\" + MessageSubject + ".msg");
                                                                }
                                                                else if (saveType == "MSGU")
                                                                {
                                                                    mapiMessage.Save(localPath + "\\" + MessageSubject + ".msg", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.OutlookMessageFormatUnicode));
                                                                }
                                                                else if (saveType == "EML")
                                                                {
                                                                    mapiMessage.Save(localPath + "\\" + MessageSubject + ".eml", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat));
                                                                }
                                                                else if (saveType == "HTML")
                                                                {
                                                                    mapiMessage.Save(localPath + "\\" + MessageSubject + ".html", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat));
                                                                }
                                                            }
                                                            catch (System.Exception saveError)
                                                            {
                                                                // A failed save is reported in a message box and the
                                                                // loop goes on, so the progress update below still
                                                                // runs for that file.
                                                                MessageBox.Show(saveError.Message);
                                                            }
                                                            if (lblProgress.InvokeRequired)
                                                            {
                                                                lblProgress.Invoke(new MethodInvoker(delegate {
                                                                    progressBar.Value = i;
                                                                    lblProgress.Text = "Data Reading: " + i + " of " + filecount + ": " + theFile.FullName.ToString() + " ...";
                                                                }));
                                                            }
                                                            else
                                                            {
                                                                progressBar.Value = i;
                                                                lblProgress.Text = "Data Reading: " + i + " of " + filecount + ": " + theFile.FullName.ToString() + " ...";
                                                            }
                                                        }
                                                    }
                                                    catch (System.Exception readError)
                                                    {
                                                        MessageBox.Show(readError.Message);
                                                    }
                                                }
                                            }
                                        }
                                        else if (File.Exists(folderNode.TreePath))
                                        {
                                            if (lblProgress.InvokeRequired)
                                            {
                                                lblProgress.Invoke(new MethodInvoker(delegate { progressBar.Style = ProgressBarStyle.Marquee; }));
                                            }
                                            else
                                            {
                                                progressBar.Style = ProgressBarStyle.Marquee;
                                            }
                                            FileStream mboxStream = new FileStream(folderNode.TreePath, FileMode.Open, FileAccess.Read);
                                            Aspose.Email.Storage.Mbox.MboxrdStorageReader mboxReader = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(mboxStream, false);
                                            int messageIndex = 0;
                                            while (true)
                                            {
                                                if (operationResult == 1) break;
                                                Aspose.Email.MailMessage mboxMessage = mboxReader.ReadNextMessage();
                                                if (mboxMessage != null)
                                                {
                                                    if (SoftwareAs != "Yes" && messageIndex > 30) break;
                                                    Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(mboxMessage, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                                    string MessageSubject = mapiMessage.Subject;
                                                    MessageSubject = MessageSubject.Replace(":", " ");
                                                    MessageSubject = MessageSubject.Replace("\\", " ");
                                                    MessageSubject = MessageSubject.Replace("/", " ");
                                                    MessageSubject = MessageSubject.Replace("*", " ");
                                                    MessageSubject = MessageSubject.Replace("?", "");
                                                    MessageSubject = MessageSubject.Replace("\"", "");
                                                    MessageSubject = RemoveInvalidFileNameChars(MessageSubject);
                                                    // In this mbox branch a failed save is ignored
                                                    // without a message, unlike the loose-file branch
                                                    // above.
                                                    try
                                                    {
                                                        if (saveType == "MSG")
                                                        {
                                                            mapiMessage.Save(localPath + "\\" + MessageSubject + ".msg");
                                                        }
                                                        else if (saveType == "MSGU")
                                                        {
                                                            mapiMessage.Save(localPath + "\\" + MessageSubject + ".msg", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.OutlookMessageFormatUnicode));
                                                        }
                                                        else if (saveType == "EML")
                                                        {
                                                            mapiMessage.Save(localPath + "\\" + MessageSubject + ".eml", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat));
                                                        }
                                                        else if (saveType == "HTML")
                                                        {
                                                            mapiMessage.Save(localPath + "\\" + MessageSubject + ".html", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat));
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    if (lblProgress.InvokeRequired)
                                                    {
                                                        lblProgress.Invoke(new MethodInvoker(delegate { lblProgress.Text = "Data Reading: " + mapiMessage.Subject; }));
                                                    }
                                                    else
                                                    {
                                                        lblProgress.Text = "Data Reading: " + mapiMessage.Subject;
                                                    }
                                                    messageIndex++;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }
                                            mboxStream.Close();
                                            if (lblProgress.InvokeRequired)
                                            {
                                                lblProgress.Invoke(new MethodInvoker(delegate { progressBar.Style = ProgressBarStyle.Blocks; }));
                                            }
                                            else
                                            {
                                                progressBar.Style = ProgressBarStyle.Blocks;
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                // Mirrors the non-profile branch of the PST pass: it reads the
                                // mbox file at rootPath, but writes each message as a file into
                                // the directory named after the folder.
                                if (lblProgress.InvokeRequired)
                                {
                                    lblProgress.Invoke(new MethodInvoker(delegate { progressBar.Style = ProgressBarStyle.Marquee; }));
                                }
                                else
                                {
                                    progressBar.Style = ProgressBarStyle.Marquee;
                                }
                                if (File.Exists(folderNode.rootPath) && CheckNodeStatus(folderNode.TreePath))
                                {
                                    string _folderPath = System.IO.Path.GetDirectoryName(folderNode.rootPath);
                                    string _folderPath2 = folderNode.TreePath.Replace(_folderPath, "");
                                    if (_folderPath2 == "")
                                    {
                                        _folderPath2 = System.IO.Path.GetDirectoryName(folderNode.rootPath);
                                        _folderPath2 = folderNode.TreePath.Replace(_folderPath2, "");
                                    }
                                    if (_folderPath2 == "")
                                    {
                                        _folderPath2 = "Thunderbird";
                                    }
                                    if (_folderPath2.Contains(".eml") || _folderPath2.Contains(".msg"))
                                    {
                                        _folderPath2 = "Thunderbird";
                                    }
                                    // Unlike the profile branch, the directory is created only
                                    // after the existence and check tests pass, so a skipped entry
                                    // leaves no empty directory.
                                    string localPath = exportPath + "\\" + CleanFolderName(_folderPath2);
                                    Directory.CreateDirectory(localPath);
                                    FileStream fs = new FileStream(folderNode.rootPath, FileMode.Open, FileAccess.Read);
                                    Aspose.Email.Storage.Mbox.MboxrdStorageReader reader = new Aspose.Email.Storage.Mbox.MboxrdStorageReader(fs, false);
                                    int ix = 0;
                                    Aspose.Email.MailMessage message;
                                    while (true)
                                    {
                                        if (operationResult == 1) break;
                                        message = reader.ReadNextMessage();
                                        if (message != null)
                                        {
                                            if (SoftwareAs != "Yes" && ix > 30) break;
                                            Aspose.Email.Mapi.MapiMessage mapiMessage = Aspose.Email.Mapi.MapiMessage.FromMailMessage(message, Aspose.Email.Mapi.MapiConversionOptions.UnicodeFormat);
                                            string MessageSubject = mapiMessage.Subject;
                                            MessageSubject = MessageSubject.Replace(":", " ");
                                            MessageSubject = MessageSubject.Replace("\\", " ");
                                            MessageSubject = MessageSubject.Replace("/", " ");
                                            MessageSubject = MessageSubject.Replace("*", " ");
                                            MessageSubject = MessageSubject.Replace("?", "");
                                            MessageSubject = MessageSubject.Replace("\"", "");
                                            MessageSubject = RemoveInvalidFileNameChars(MessageSubject);
                                            try
                                            {
                                                if (saveType == "MSG")
                                                {
                                                    mapiMessage.Save(localPath + "\\" + MessageSubject + ".msg");
                                                }
                                                else if (saveType == "MSGU")
                                                {
                                                    mapiMessage.Save(localPath + "\\" + MessageSubject + ".msg", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.OutlookMessageFormatUnicode));
                                                }
                                                else if (saveType == "EML")
                                                {
                                                    mapiMessage.Save(localPath + "\\" + MessageSubject + ".eml", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.EmlFormat));
                                                }
                                                else if (saveType == "HTML")
                                                {
                                                    mapiMessage.Save(localPath + "\\" + MessageSubject + ".html", Aspose.Email.SaveOptions.CreateSaveOptions(Aspose.Email.MailMessageSaveType.HtmlFormat));
                                                }
                                            }
                                            catch (System.Exception saveError)
                                            {
                                                MessageBox.Show(saveError.Message);
                                            }
                                            if (lblProgress.InvokeRequired)
                                            {
                                                lblProgress.Invoke(new MethodInvoker(delegate { lblProgress.Text = "Data Reading: " + mapiMessage.Subject; }));
                                            }
                                            else
                                            {
                                                lblProgress.Text = "Data Reading: " + mapiMessage.Subject;
                                            }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                        ix++;
                                    }
                                    fs.Close();
                                }
                                if (lblProgress.InvokeRequired)
                                {
                                    lblProgress.Invoke(new MethodInvoker(delegate { progressBar.Style = ProgressBarStyle.Blocks; }));
                                }
                                else
                                {
                                    progressBar.Style = ProgressBarStyle.Blocks;
                                }
                            }
                        }
                    }
                }
                // A run stopped by closing the form ends here: the store is released and the form,
                // kept open by SaveData_FormClosing until now, is closed.
                if (operationResult == 1)
                {
                    ReleaseStore();
                    // Convert is enabled before Close so that SaveData_FormClosing sees no active
                    // run and lets this close go through, instead of cancelling it again.
                    btnConvert.Invoke(new MethodInvoker(delegate { btnConvert.Enabled = true; Close(); }));
                    return;
                }
                // Normal completion: restores the controls, clears the progress and shows the
                // closing message from the UI thread.
                if (btnConvert.InvokeRequired)
                {
                    btnConvert.Invoke(new MethodInvoker(delegate {
                        MainPanel.Visible = false;
                        loadingCircle.Active = false;
                        btnConvert.Enabled = true;
                        folderTreeView.Enabled = true;
                        progressBar.Value = 0;
                        lnkCurrentFolder.Text = "";
                        lblProgress.Text = "Thank you for using this software";
                        MessageBox.Show("Thank you for using this software", pd.pd_title);
                    }));
                }
                else
                {
                    MainPanel.Visible = false;
                    loadingCircle.Active = false;
                    btnConvert.Enabled = true;
                    folderTreeView.Enabled = true;
                    progressBar.Value = 0;
                    lnkCurrentFolder.Text = "";
                    lblProgress.Text = "Thank you for using this software";
                    MessageBox.Show("Thank you for using this software", pd.pd_title);
                }
                // The PST is disposed at the end of a run, or when it stops or fails. For the
                // file-export formats stor is never opened here, and any exception from Dispose is
                // caught.
                ReleaseStore();
            }
            catch (System.Exception loadError)
            {
                // Errors that escape the per-file handlers end the whole run here. The store is
                // released, the controls are restored, the bar is reset from marquee in case the
                // error came during an mbox read, and the message is shown.
                ReleaseStore();
                btnConvert.Invoke(new MethodInvoker(delegate {
                    MainPanel.Visible = false;
                    loadingCircle.Active = false;
                    btnConvert.Enabled = true;
                    folderTreeView.Enabled = true;
                    progressBar.Style = ProgressBarStyle.Blocks;
                    MessageBox.Show(loadError.Message, pd.pd_title);
                }));
            }
        }

        /// <summary>
        /// Removes each character that Path.GetInvalidFileNameChars lists by folding Replace over
        /// that array. The result may be empty if the input held only such characters. Example:
        /// a|b&lt;c becomes abc.
        /// </summary>
        private static string RemoveInvalidFileNameChars(string str)
        {
            return System.IO.Path.GetInvalidFileNameChars()
              .Aggregate(str, (current, c) => current.Replace(c.ToString(), string.Empty));
        }

        private string CleanFolderName(string folderName)
        {
            folderName = folderName.Replace(":", "");
            return folderName.Replace("\\", string.Empty);
        }

        /// <summary>
        /// Writes the whole array to a new or truncated file and returns true. Any exception is
        /// written to the console and the method returns false.
        /// </summary>
        public bool ByteArrayToFile(string _FileName, byte[] _ByteArray)
        {
            try
            {
                FileStream _FileStream =
                    new FileStream(_FileName, FileMode.Create, FileAccess.Write);
                // Writes a block of bytes to this stream using data from    
                // a byte array.    
                _FileStream.Write(_ByteArray, 0, _ByteArray.Length);
                // close file stream    
                _FileStream.Close();
                return true;
            }
            catch (Exception _Exception)
            {
                // Error    
                Console.WriteLine("Exception caught in process: {0}",
                                  _Exception.ToString());
            }
            // error occured, return false    
            return false;
        }

        /// <summary>
        /// Walks FolderPath one segment at a time from the store root. For each segment it steps
        /// into the subfolder whose display name matches, or creates one when none does. It then
        /// stores the final folder in TFFolder and returns its full path. Example: Local\Inbox ends
        /// at root, then Local, then Inbox. A segment that fails is skipped and the walk continues
        /// from the current folder.
        /// </summary>
        public string initFolder(string FolderPath)
        {
            try
            {
                string[] PathSplitInfo = FolderPath.Split(Path.DirectorySeparatorChar);
                FolderInfo TFFolderInfo = stor.RootFolder;
                foreach (string PathSplitInfoItem in PathSplitInfo)
                {
                    if (stor != null)
                    {
                        try
                        {
                            IEnumerable<FolderInfo> TFSubFolders = TFFolderInfo.EnumerateFolders();
                            bool TFFolderNewFlg = false;
                            // The loop does not stop at a match, so among subfolders with the same
                            // display name the last one enumerated is used.
                            foreach (FolderInfo TFSubFolder in TFSubFolders)
                            {
                                if (TFSubFolder.DisplayName == PathSplitInfoItem)
                                {
                                    TFFolderNewFlg = true;
                                    TFFolderInfo = TFSubFolder;
                                }
                            }
                            if (TFFolderNewFlg == false)
                            {
                                TFFolderInfo = TFFolderInfo.AddSubFolder(PathSplitInfoItem);
                            }
                        }
                        catch
                        {
                            // ignored
                        }
                    }
                }
                TFFolder = TFFolderInfo;
            }
            catch
            {
            }
            // If an exception escapes before TFFolder is assigned, TFFolder keeps the folder from
            // the previous call and that folder's path is returned.
            return TFFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Creates a Unicode PST at Path, or opens the file already there, and stores it in stor.
        /// With a non-empty store name it also renames the store and adds the standard folders. All
        /// of these share one try, so the first failure leaves the remaining folders uncreated.
        /// </summary>
        public void CreatePST(string Path, string PSTStoreName)
        {
            if (!File.Exists(Path))
                stor = PersonalStorage.Create(Path, FileFormatVersion.Unicode);
            else
                stor = PersonalStorage.FromFile(Path, true);
            if (PSTStoreName != "")
            {
                stor.Store.ChangeDisplayName(PSTStoreName);
                try
                {
                    stor.CreatePredefinedFolder("Deleted Items", StandardIpmFolder.DeletedItems);
                    stor.CreatePredefinedFolder("Sent Items", StandardIpmFolder.SentItems);
                    stor.CreatePredefinedFolder("Junk E-mail", StandardIpmFolder.Junk);
                    stor.CreatePredefinedFolder("Calendar", StandardIpmFolder.Appointments);
                    stor.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                    stor.CreatePredefinedFolder("Journal", StandardIpmFolder.Journal);
                    stor.CreatePredefinedFolder("Tasks", StandardIpmFolder.Tasks);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Disposes stor. Any exception, including the one a null store causes, is ignored, so all
        /// three exit paths of LoadData can call this.
        /// </summary>
        public void ReleaseStore()
        {
            try
            {
                stor.Dispose();
            }
            catch
            {
            }
        }

        public string AddFolder(string folderPath, string FolderType)
        {
            string[] PathSplitInfo = folderPath.Split(Path.DirectorySeparatorChar);
            if (FolderType == "IPF.Appointment" || FolderType == "IPF.Schedule")
            {
                FolderType = "IPF.Appointment";
            }
            else if (FolderType == "IPF.Journal" || FolderType == "IPF.Activities")
            {
                FolderType = "IPF.Journal";
            }
            else if (FolderType == "IPF.Task" || FolderType == "IPF.ToDo")
            {
                FolderType = "IPF.Task";
            }
            else if (FolderType == "IPF.Contact" || FolderType == "IPF.AbchPerson")
            {
                FolderType = "IPF.Contact";
            }
            else if (FolderType == "IPF.StickyNote" || FolderType == "Notes")
            {
                FolderType = "IPF.StickyNote";
            }
            // stor must be open here: stor.RootFolder throws when stor is null, and unlike
            // initFolder this method has no outer try. The exception reaches the caller; in
            // LoadData that is the catch that ends the run.
            FolderInfo TFFolderInfo = stor.RootFolder;
            foreach (string PathSplitInfoItem in PathSplitInfo)
            {
                if (stor != null)
                {
                    try
                    {
                        IEnumerable<FolderInfo> TFSubFolders = TFFolderInfo.EnumerateFolders();
                        bool TFFolderNewFlg = false;
                        // As in initFolder, the loop does not break on a match, so duplicate names
                        // resolve to the last folder enumerated.
                        foreach (FolderInfo TFSubFolder in TFSubFolders)
                        {
                            if (TFSubFolder.DisplayName == PathSplitInfoItem)
                            {
                                TFFolderNewFlg = true;
                                TFFolderInfo = TFSubFolder;
                            }
                        }
                        if (TFFolderNewFlg == false)
                        {
                            // The class is inferred from the segment name only when the caller
                            // passes an empty type; every call in this file passes Product.normalfolder.
                            if (FolderType == "")
                            {
                                if (PathSplitInfoItem == "Calendar")
                                {
                                    FolderType = "IPF.Appointment";
                                }
                                else if (PathSplitInfoItem == "Contacts")
                                {
                                    FolderType = "IPF.Task";
                                }
                                else if (PathSplitInfoItem == "Deleted Items")
                                {
                                    FolderType = "IPF.Note";
                                }
                                else if (PathSplitInfoItem == "Notes")
                                {
                                    FolderType = "IPF.StickyNote";
                                }
                                else if (PathSplitInfoItem == "Sent Items")
                                {
                                    FolderType = "IPF.Contact";
                                }
                                else if (PathSplitInfoItem == "Tasks")
                                {
                                    FolderType = "IPF.Journal";
                                }
                                else
                                {
                                    FolderType = "IPF.Note";
                                }
                            }
                            // FolderType is replaced the first time a segment is created with an
                            // empty type, so every later missing segment of the same path gets the
                            // class chosen for that first one.
                            TFFolderInfo = TFFolderInfo.AddSubFolder(PathSplitInfoItem, FolderType);
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            return stor.RootFolder.RetrieveFullPath();
        }

        /// <summary>
        /// Builds a multipart/mixed MIME message and writes it to TFFileName. Address lists hold
        /// entries separated by semicolons: an entry containing :| splits into display name and
        /// address, and an entry without it is used whole. Attachments are file paths separated by
        /// the **|FILE|** marker. Every failure is swallowed, and TFFileName is returned whether or
        /// not a file was written.
        /// </summary>
        private string BuildMimeFile(string TFFileName, string reserved, string bodyText, string bodyFormat, string attachmentList, string fromList, string toList, string ccList, string bccList, string dateText, string subject)
        {
            string attachmentName = "";
            try
            {
                // 邮件头、附件及图片的实例化    
                Mime TFMime = new Mime();
                MimeEntity TFEntity = TFMime.MainEntity;
                TFEntity.To = new AddressList();
                toList.Trim();
                if (toList != "")
                {
                    try
                    {
                        string[] entries = System.Text.RegularExpressions.Regex.Split(toList, ";");
                        foreach (string entry in entries)
                        {
                            if (entry != "")
                            {
                                string[] parts = System.Text.RegularExpressions.Regex.Split(entry, ":\\|");
                                int partCount = 0;
                                string displayName = "";
                                string emailAddress = "";
                                partCount = parts.Length;
                                if (partCount == 1)
                                {
                                    TFEntity.To.Add(new MailboxAddress(entry));
                                }
                                else
                                {
                                    if (partCount > 1)
                                    {
                                        displayName = parts[0];
                                        emailAddress = parts[1];
                                        string cleanedAddress =
                                            emailAddress.Replace("<", "");
                                        emailAddress = cleanedAddress;
                                    }
                                    // When name and address are equal, only one value is passed to
                                    // MailboxAddress.
                                    if (displayName == emailAddress)
                                    {
                                        TFEntity.To.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        TFEntity.To.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // From, Cc and Bcc are parsed the same way as To, but their lists are created only
                // when the input is non-empty.
                if (fromList != "")
                {
                    try
                    {
                        TFEntity.From = new AddressList();
                        fromList.Trim();
                        string[] entries = System.Text.RegularExpressions.Regex.Split(fromList, ";");
                        foreach (string entry in entries)
                        {
                            if (entry != "")
                            {
                                string[] parts = System.Text.RegularExpressions.Regex.Split(entry, ":\\|");
                                int partCount = 0;
                                partCount = parts.Length;
                                if (partCount == 1)
                                {
                                    TFEntity.From.Add(new MailboxAddress(entry));
                                }
                                else
                                {
                                    string displayName = "";
                                    string emailAddress = "";
                                    if (partCount > 1)
                                    {
                                        displayName = parts[0];
                                        emailAddress = parts[1];
                                        string cleanedAddress =
                                            emailAddress.Replace("<", "");
                                        emailAddress = cleanedAddress;
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        TFEntity.From.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        TFEntity.From.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (ccList != "")
                {
                    try
                    {
                        TFEntity.Cc = new AddressList();
                        ccList.Trim();
                        string[] entries = System.Text.RegularExpressions.Regex.Split(ccList, ";");
                        foreach (string entry in entries)
                        {
                            if (entry != "")
                            {
                                string[] parts =
                                    System.Text.RegularExpressions.Regex.Split(entry, ":\\|");
                                int partCount = 0;
                                partCount = parts.Length;
                                if (partCount == 1)
                                {
                                    TFEntity.Cc.Add(new MailboxAddress(entry));
                                }
                                else
                                {
                                    string displayName = "";
                                    string emailAddress = "";
                                    if (partCount > 1)
                                    {
                                        displayName = parts[0];
                                        emailAddress = parts[1];
                                        string cleanedAddress = emailAddress.Replace("<", "");
                                        emailAddress = cleanedAddress;
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        TFEntity.Cc.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        TFEntity.Cc.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                if (bccList != "")
                {
                    try
                    {
                        TFEntity.Bcc = new AddressList();
                        bccList.Trim();
                        string[] entries = System.Text.RegularExpressions.Regex.Split(bccList, ";");
                        foreach (string entry in entries)
                        {
                            if (entry != "")
                            {
                                string[] parts =
                                    System.Text.RegularExpressions.Regex.Split(entry, ":\\|");
                                int partCount = 0;
                                partCount = parts.Length;
                                if (partCount == 1)
                                {
                                    TFEntity.Bcc.Add(new MailboxAddress(entry));
                                }
                                else
                                {
                                    string displayName = "";
                                    string emailAddress = "";
                                    if (partCount > 1)
                                    {
                                        displayName = parts[0];
                                        emailAddress = parts[1];
                                        string cleanedAddress =
                                            emailAddress.Replace("<", "");
                                        emailAddress = cleanedAddress;
                                    }
                                    if (displayName == emailAddress)
                                    {
                                        TFEntity.Bcc.Add(new MailboxAddress(displayName));
                                    }
                                    else
                                    {
                                        TFEntity.Bcc.Add(new MailboxAddress(displayName, emailAddress));
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // DateTime.Parse uses the current culture; text it cannot parse leaves the Date
                // header unset.
                if (dateText != null && dateText != "")
                {
                    try
                    {
                        TFEntity.Date = DateTime.Parse(dateText);
                    }
                    catch
                    {
                    }
                }
                if (subject != null)
                {
                    TFEntity.Subject = subject;
                }
                try
                {
                    TFEntity.ContentType = MediaType_enum.Multipart_mixed;
                    // Each attachment becomes a base64 child entity whose disposition file name is
                    // the file name. The whole loop shares one try, so a path that fails stops the
                    // remaining attachments.
                    if (attachmentList != "")
                    {
                        string[] attachmentPaths = System.Text.RegularExpressions.Regex.Split(attachmentList, "\\*\\*\\|FILE\\|\\*\\*");
                        foreach (string attachmentPath in attachmentPaths)
                        {
                            if (attachmentPath != "")
                            {
                                attachmentName = System.IO.Path.GetFileName(attachmentPath);
                                // 实例化一个附件实体    
                                MimeEntity attachmentF = TFEntity.ChildEntities.Add();
                                attachmentF.ContentType = MediaType_enum.Application_octet_stream;
                                attachmentF.ContentDisposition = ContentDisposition_enum.Attachment;
                                attachmentF.ContentTransferEncoding = ContentTransferEncoding_enum.Base64;
                                // 设置附件名    
                                attachmentF.ContentDisposition_FileName = attachmentName;
                                // 将附件以二进制方法插入到邮件中    
                                attachmentF.DataFromFile(attachmentPath);
                            }
                        }
                    }
                }
                catch
                {
                }
                // The body part is added after the attachments. Its content is set only when
                // bodyFormat exactly equals one of the two strings below; any other value leaves
                // an empty child entity.
                try
                {
                    // 实例化邮件体(邮件正文)    
                    MimeEntity bodyPart = TFEntity.ChildEntities.Add();
                    // 条件，发送的邮件模式（text_plain纯文本，text_html为html格式)    
                    if (bodyFormat == "    text_plain")
                    {
                        bodyPart.ContentType = MediaType_enum.Text_plain;
                        bodyPart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyPart.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyPart.DataText = bodyText;
                    }
                    else if (bodyFormat == "    text_html")
                    {
                        bodyPart.ContentType = MediaType_enum.Text_html;
                        bodyPart.ContentTransferEncoding = ContentTransferEncoding_enum.QuotedPrintable;
                        bodyPart.ContentDisposition = ContentDisposition_enum.Inline;
                        bodyPart.DataText = bodyText;
                    }
                }
                catch
                {
                }
                // The outer catch also covers this write, so a failure here leaves no file and
                // still returns the name.
                TFMime.ToFile(TFFileName);
            }
            catch
            {
            }
            return TFFileName;
        }

        /// <summary>
        /// Reads the file one character at a time and drops every U+0000 character. StreamReader
        /// detects a byte order mark if there is one and otherwise decodes as UTF-8.
        /// </summary>
        private static string ReadFileWithoutNulls(string fileName)
        {
            StreamReader reader;
            string content = "";
            char currentChar;
            int readCount = 0;
            reader = new StreamReader(fileName, Encoding.UTF8, true);
            do
            {
                currentChar = (char)reader.Read();
                if (Convert.ToInt32(currentChar) != 0)
                {
                    content += currentChar;
                }
                readCount += 1;
            }
            while (reader.EndOfStream != true);
            reader.Close();
            reader.Dispose();
            return content;
        }

        /// <summary>
        /// Flattens HTML to text with a fixed sequence of regex replacements. Line breaks and tabs
        /// become spaces and runs of spaces collapse; head, script and style blocks are removed
        /// with their content; table cells become tabs, br and li become \r, and div, tr and p
        /// become \r\r. Every other tag is then stripped, and a few entities and typographic quotes
        /// are mapped to ASCII. Example: &lt;p&gt;Hi&amp;nbsp;&lt;b&gt;there&lt;/b&gt;&lt;/p&gt;
        /// becomes \r\rHi there.
        /// </summary>
        public static string ConvertHtmlToText(string source)
        {
            // Line breaks are removed first, so the .* patterns below can span text that was on
            // several lines.
            string result = source.Replace("\r", " ");
            result = result.Replace("\n", " ");
            result = result.Replace("\t", string.Empty);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"( )+", " ");
            // Opening and closing tags are first normalised to bare forms, for example < HEAD
            // lang=x> to <head>, so the removal that follows only has to match one spelling.
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*head([^>])*>", "<head>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"(<( )*(/)( )*head( )*>)", "</head>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // .* is greedy, so everything from the first <head> to the last </head> is removed in
            // one match.
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"(<head>).*(</head>)", string.Empty,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*script([^>])*>", "<script>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"(<( )*(/)( )*script( )*>)", "</script>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"(<script>).*(</script>)", string.Empty,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*style([^>])*>", "<style>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"(<( )*(/)( )*style( )*>)", "</style>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                 @"(<style>).*(</style>)", string.Empty,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Cell and block tags are converted only after the head, script and style contents are
            // gone. Example: <td class=x>a<td>b becomes \ta\tb.
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*td([^>])*>", "\t",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*br( )*>", "\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*li( )*>", "\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*div([^>])*>", "\r\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*tr([^>])*>", "\r\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<( )*p([^>])*>", "\r\r",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            // Every tag still left, including all closing tags, is deleted here. Entity decoding
            // comes after this step, so an encoded &lt;b&gt; survives as the literal text <b>.
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<[^>]*>", string.Empty,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"&nbsp;", " ",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"&bp;", " ",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"&lt;", "<",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"&gt;", ">",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"&apos;", "'",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"&quot;", "\"",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"<", "<",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @">", ">",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"’", "'",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"›", "'>>",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"‹", string.Empty,
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"‘", "'",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"“", "\"",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"”", "\"",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"«", "\"",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"»", "\"",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            result =
                System.Text.RegularExpressions.Regex.Replace(result,
                @"—", "-",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            string decimalEntity = "&#";
            string hexEntity = "&#x";
            for (int j = 0; j < result.Length; j++)
            {
                result = result.Replace(decimalEntity, " ");
                result = result.Replace(hexEntity, "&#x");
                decimalEntity += "/r";
                hexEntity += "/n";
            }
            return result;
        }

        /// <summary>
        /// Replaces each run of characters other than ASCII letters, digits, @, ., -, ^ and x with
        /// one space. Example: a_b!!c becomes a b c.
        /// </summary>
        public string RemoveSpecialCharacters(string str)
        {
            return Regex.Replace(str, "([^a-zA-Z0-9@.\\-^x]+)", " ", RegexOptions.Compiled);
        }

        /// <summary>
        /// Decodes base64 text to bytes and reads them as UTF-8; invalid base64 throws
        /// FormatException.
        /// </summary>
        private string DecodeBase64(string SenderEmailAddress)
        {
            var decodedBytes = Convert.FromBase64String(SenderEmailAddress);
            return Encoding.UTF8.GetString(decodedBytes);
        }

        /// <summary>
        /// Returns the string form of the first element of an object array, or an empty string for
        /// null. A value that cannot be cast to object[] throws InvalidCastException, and an empty
        /// array throws IndexOutOfRangeException.
        /// </summary>
        private static string FirstElementToString(object value)
        {
            if (value == null)
            {
                return "";
            }
            object[] items = (Object[])value;
            return items[0].ToString();
        }

        /// <summary>
        /// A depth-first, pre-order search by FullPath: each node is compared before its children,
        /// and the first match in that order is returned. Returns null when nothing matches.
        /// </summary>
        public TreeNode GetNodeFromPath(TreeNodeCollection nodes, string path)
        {
            TreeNode node = null;
            foreach (TreeNode n in nodes)
            {
                if (n.FullPath == path)
                    return n;
                if (n.Nodes.Count > 0)
                    node = GetNodeFromPath(n.Nodes, path);
                if (node != null) return node;
            }
            return null;
        }

        /// <summary>
        /// Asks for a base folder and, on OK, creates a new subfolder named after the current local
        /// time. Each Browse therefore gives a fresh output folder, and earlier runs are not
        /// overwritten. Cancelling keeps the previous exportPath.
        /// </summary>
        private void browseSaveFolder(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
            DialogResult result = folderBrowser.ShowDialog();
            if (result == DialogResult.OK)
            {
                exportPath = folderBrowser.SelectedPath;
                // DateTime.ToString follows the current culture, so the folder name depends on the
                // machine's format settings. The replacements below take out the separators that
                // may appear in that text but are not allowed in a folder name.
                string saveDir = DateTime.Now.ToString();
                saveDir = saveDir.Replace(":", "");
                saveDir = saveDir.Replace("\\", "");
                saveDir = saveDir.Replace("/", "");
                saveDir = saveDir.Replace("*", " ");
                saveDir = saveDir.Replace(",", " ");
                // exportPath ends with a backslash, so the paths built later with "\\" contain a doubled
                // separator, which Windows path handling accepts.
                exportPath = exportPath + @"\" + saveDir + @"\";
                Directory.CreateDirectory(exportPath);
                txtexportpath.Text = exportPath;
            }
        }

        /// <summary>
        /// Returns exportPath plus DestinationStoreName.pst. When that file already exists, it
        /// appends the current time, with colon, backslash, slash and asterisk removed. This is why
        /// CreatePST, when called from LoadData, normally creates a new file rather than opening an
        /// old one.
        /// </summary>
        public string getPSTPath(string SelectedFolder)
        {
            string pstPath = exportPath + "\\" + DestinationStoreName + ".pst";
            if (File.Exists(pstPath))
            {
                DateTime currentTime = DateTime.Now;
                string timestamp = currentTime.ToString();
                timestamp = timestamp.Replace(":", "");
                timestamp = timestamp.Replace("\\", "");
                timestamp = timestamp.Replace("/", "");
                timestamp = timestamp.Replace("*", "");
                pstPath = exportPath + "\\" + DestinationStoreName + timestamp + ".pst";
            }
            return pstPath;
        }

        /// <summary>
        /// Asks for confirmation, then sets the stop flag and requests a close. While a run is
        /// active, SaveData_FormClosing cancels that close, and LoadData closes the form once the
        /// worker has stopped.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = MessageBox.Show("The process is in progress! Do you want to stop the process?", pd.pd_title, MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.Yes)
            {
                operationResult = 1;
                try
                {
                    if ((t.ThreadState).ToString() == (ThreadState.Running).ToString() && t !=null )
                    {
                        t.Suspend();
                        ts = null;
                    }
                }
                catch
                {
                }
                Close();
            }
        }

        private void SaveData_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While a run is going (Convert is disabled) the form stays open and the run is told to
            // stop; LoadData closes the form once it has stopped.
            if (!btnConvert.Enabled)
            {
                operationResult = 1;
                e.Cancel = true;
            }
            try
            {
                if ((t.ThreadState).ToString() == (ThreadState.Running).ToString() && t !=null)
                {
                    t.Suspend();
                    ts = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps a format name S, or failing that a file name S1, to a numeric code. The first
        /// matching branch wins, so the order matters. Example: S of XYZ with S1 of a.eml.msg gives
        /// 8, because the .eml test comes before the .msg test. When S matches none of the earlier
        /// name-only branches, S1 is read and must not be null. Input that matches nothing gives
        /// 10.
        /// </summary>
        int GetFormatCode(string S, string S1)
        {
            int c = 0;
            if (S == this.ProductName)
            {
                c = 0;
            }
            else if (S == "OLK" || S == "MSO")
            {
                c = 3;
            }
            else if (S == "PST" || S == "OST")
            {
                c = 10;
            }
            else if (S == "NETEMLX")
            {
                c = 9;
            }
            else if (S == "OLM")
            {
                c = 7;
            }
            else if (S == "RAW")
            {
                c = 5;
            }
            else if (S == "WLM")
            {
                c = 10;
            }
            else if (S == "OLCF")
            {
                c = 4;
            }
            else if (S == "EDB" || S1.Contains(".json") || S1.Contains(".adt"))
            {
                c = 2;
            }
            else if (S == "EXH" || S1.Contains(".ws") || S1.Contains(".olc"))
            {
                c = 1;
            }
            else if (S == "EMLX" || S1.Contains(".eml") || S1.Contains(".olk"))
            {
                c = 8;
            }
            else if (S == "NSF" || S1.Contains(".msg") || S1.Contains(".dat"))
            {
                c = 6;
            }
            else if (S == "WinMail.dat")
            {
                c = 10;
            }
            else if (S == "HTM" || S == "HTML" || S == "MHT" || S1.Contains(".htm") || S1.Contains(".mht"))
            {
                c = 9;
            }
            else if (S == "MBOX")
            {
                c = 10;
            }
            else if (S == "TXT")
            {
                c = 10;
            }
            else if (S == "CSV")
            {
                c = 10;
            }
            else
            {
                c = 10;
            }
            return c;
        }

        /// <summary>
        /// Fills folderTreeView from FolderList. Each entry's path is reduced to a relative path
        /// and split on backslash, and each segment becomes a node keyed by the cumulative path,
        /// for example Local\ and then Local\Inbox\. Later entries reuse existing nodes through
        /// Nodes.Find. Every node is added checked and recorded in checkableNodes.
        /// </summary>
        private void BuildFolderTree(string file)
        {
            int imageIndex = 10;
            char sep = '\\';
            foreach (folder_tree_node folderNode in FolderList)
            {
                string currentNode = "";
                TreeNode pNode = null;
                string folderPath_ = folderNode.TreePath;
                if (folderNode.type == Product.profile_type)
                {
                    // Image 11 marks an entry whose source is a file, which LoadData reads as
                    // mbox; image 10 marks a directory or a missing path.
                    if (File.Exists(folderPath_))
                    {
                        imageIndex = 11;
                    }
                    else
                    {
                        imageIndex = 10;
                    }
                }
                else
                {
                    if (File.Exists(folderNode.rootPath))
                    {
                        imageIndex = 11;
                    }
                    else
                    {
                        imageIndex = 10;
                    }
                }
                if (!string.IsNullOrEmpty(folderPath_))
                {
                    if (folderNode.type == Product.profile_type)
                    {
                        // Profile entries drop their root path and keep the part below it. Other
                        // entries drop every backslash, so their whole path becomes one segment.
                        // Example: a TreePath of \Local\Inbox becomes LocalInbox.
                        folderPath_ = folderPath_.Replace(folderNode.rootPath, "");
                    }
                    else
                    {
                        folderPath_ = folderPath_.Replace("\\", "");
                    }
                    // An entry whose relative path is empty adds a top-level node, with the root
                    // path as its text for profile entries and a backslash for others. Segment
                    // nodes are attached under Nodes[0], so such a node must exist before the
                    // first segment is added, or Nodes[0] throws ArgumentOutOfRangeException.
                    if (folderPath_ == "")
                    {
                        TreeNode nn = null;
                        if (folderNode.type == Product.profile_type)
                        {
                            nn = folderTreeView.Nodes.Add(folderNode.rootPath, folderNode.rootPath, imageIndex, imageIndex);
                        }
                        else
                        {
                            nn = folderTreeView.Nodes.Add("\\", "\\", imageIndex, imageIndex);
                        }
                        nn.Checked = true;
                        checkableNodes.Add(nn);
                    }
                    foreach (string str in folderPath_.Split(sep))
                    {
                        if (str != "")
                        {
                            currentNode += str + sep;
                            // Find with searchAllChildren true looks up the key across the whole
                            // tree, so entries that share a relative path share one node.
                            TreeNode[] nodes = folderTreeView.Nodes.Find(currentNode, true);
                            if (nodes.Length == 0)
                            {
                                if (pNode == null)
                                {
                                    pNode = folderTreeView.Nodes[0].Nodes.Add(currentNode, str, imageIndex, imageIndex);
                                    pNode.Checked = true;
                                    checkableNodes.Add(pNode);
                                }
                                else
                                {
                                    pNode = pNode.Nodes.Add(currentNode, str, imageIndex, imageIndex);
                                    pNode.Checked = true;
                                    checkableNodes.Add(pNode);
                                }
                            }
                            else
                            {
                                pNode = nodes[0];
                            }
                            pNode.Expand();
                        }
                    }
                }
            }
        }

        private void CloseForm(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Builds the tree through a BackgroundWorker once the form loads; any exception from
        /// starting the worker is ignored.
        /// </summary>
        private void SaveData_Load(object sender, EventArgs e)
        {
            saveType = "KT";
            try
            {
                BackgroundWorker backgroundWorker = new BackgroundWorker();
                backgroundWorker.DoWork += new DoWorkEventHandler(LoadFolderTreeData);
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the worker thread, where InvokeRequired is true. The two-second wait, the tree
        /// build and ExpandAll therefore all run inside Invoke on the UI thread, the only thread
        /// allowed to touch tree nodes. The lines after the return run only when this is called on
        /// the UI thread directly.
        /// </summary>
        public void LoadFolderTreeData(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            if (folderTreeView.InvokeRequired)
            {
                folderTreeView.Invoke(new MethodInvoker(delegate {
                    Thread.Sleep(2000);
                    BuildFolderTree(this.tempPath);
                    folderTreeView.ExpandAll();
                }));
                return;
            }
            BuildFolderTree(this.tempPath);
            folderTreeView.ExpandAll();
        }

        /// <summary>
        /// Each radio button stores its format code in saveType when its checked state changes.
        /// </summary>
        private void rbPst_CheckedChanged(object sender, EventArgs e)
        {
            saveType = "KT";
        }

        private void rbEml_CheckedChanged(object sender, EventArgs e)
        {
            saveType = "EML";
        }

        private void rbMsgu_CheckedChanged(object sender, EventArgs e)
        {
            saveType = "MSGU";
        }

        private void rbMsg_CheckedChanged(object sender, EventArgs e)
        {
            saveType = "MSG";
        }

        private void rbHtml_CheckedChanged(object sender, EventArgs e)
        {
            saveType = "HTML";
        }

        private void rbEmlx_CheckedChanged(object sender, EventArgs e)
        {
            saveType = "EMLX";
        }

        /// <summary>
        /// The Unicode MSG button stores "MSG", the same code as rbMsg, so LoadData saves with
        /// Save's default. It is the "MSGU" code from rbMsgu that selects the Unicode MSG save
        /// type.
        /// </summary>
        private void rbMsgUnicode_CheckedChanged(object sender, EventArgs e)
        {
            saveType = "MSG";
        }

        /// <summary>
        /// Enables the size list only while Split PST is checked.
        /// </summary>
        private void chkPstType_CheckedChanged(object sender, EventArgs e)
        {
            if (chkPstType.Checked)
            {
                cbxpstTypes.Enabled = true;
            }
            else
            {
                cbxpstTypes.Enabled = false;
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the image list, and then lets
        /// Form dispose its controls.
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
        /// Designer layout: places the controls and wires Load, FormClosing, AfterCheck and the
        /// button and radio handlers. rbPst starts checked, matching the constructor's "KT", and
        /// MainPanel, which holds the spinner, stays hidden until LoadData shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveData));
            this.txtexportpath = new System.Windows.Forms.TextBox();
            this.grpSaveOptions = new System.Windows.Forms.GroupBox();
            this.chkPstType = new System.Windows.Forms.CheckBox();
            this.rbMsgUnicode = new System.Windows.Forms.RadioButton();
            this.rbMsgu = new System.Windows.Forms.RadioButton();
            this.rbHtml = new System.Windows.Forms.RadioButton();
            this.lblPstType = new System.Windows.Forms.Label();
            this.cbxpstTypes = new System.Windows.Forms.ComboBox();
            this.rbMsg = new System.Windows.Forms.RadioButton();
            this.rbPst = new System.Windows.Forms.RadioButton();
            this.rbEml = new System.Windows.Forms.RadioButton();
            this.grpDestination = new System.Windows.Forms.GroupBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lnkDestination = new System.Windows.Forms.LinkLabel();
            this.btnConvert = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lnkStatus = new System.Windows.Forms.LinkLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.lnkCurrentFolder = new System.Windows.Forms.LinkLabel();
            this.folderTreeView = new System.Windows.Forms.TreeView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.pnlSeparator = new System.Windows.Forms.Panel();
            this.lnkSaveOptions = new System.Windows.Forms.LinkLabel();
            this.MainPanel = new System.Windows.Forms.Panel();
            this.loadingCircle = new MRG.Controls.UI.LoadingCircle();
            this.lblWait = new System.Windows.Forms.Label();
            this.grpSaveOptions.SuspendLayout();
            this.grpDestination.SuspendLayout();
            this.MainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtexportpath
            // 
            this.txtexportpath.Enabled = false;
            this.txtexportpath.Location = new System.Drawing.Point(11, 14);
            this.txtexportpath.Multiline = true;
            this.txtexportpath.Name = "txtexportpath";
            this.txtexportpath.Size = new System.Drawing.Size(304, 24);
            this.txtexportpath.TabIndex = 5;
            // 
            // grpSaveOptions
            // 
            this.grpSaveOptions.Controls.Add(this.chkPstType);
            this.grpSaveOptions.Controls.Add(this.rbMsgUnicode);
            this.grpSaveOptions.Controls.Add(this.rbMsgu);
            this.grpSaveOptions.Controls.Add(this.rbHtml);
            this.grpSaveOptions.Controls.Add(this.lblPstType);
            this.grpSaveOptions.Controls.Add(this.cbxpstTypes);
            this.grpSaveOptions.Controls.Add(this.rbMsg);
            this.grpSaveOptions.Controls.Add(this.rbPst);
            this.grpSaveOptions.Controls.Add(this.rbEml);
            this.grpSaveOptions.Location = new System.Drawing.Point(211, 96);
            this.grpSaveOptions.Name = "grpSaveOptions";
            this.grpSaveOptions.Size = new System.Drawing.Size(407, 159);
            this.grpSaveOptions.TabIndex = 7;
            this.grpSaveOptions.TabStop = false;
            // 
            // chkPstType
            // 
            this.chkPstType.AutoSize = true;
            this.chkPstType.Location = new System.Drawing.Point(122, 22);
            this.chkPstType.Name = "chkPstType";
            this.chkPstType.Size = new System.Drawing.Size(70, 17);
            this.chkPstType.TabIndex = 11;
            this.chkPstType.Text = "Split PST";
            this.chkPstType.UseVisualStyleBackColor = true;
            this.chkPstType.CheckedChanged += new System.EventHandler(this.chkPstType_CheckedChanged);
            // 
            // rbMsgUnicode
            // 
            this.rbMsgUnicode.AutoSize = true;
            this.rbMsgUnicode.Location = new System.Drawing.Point(11, 122);
            this.rbMsgUnicode.Name = "rbMsgUnicode";
            this.rbMsgUnicode.Size = new System.Drawing.Size(86, 17);
            this.rbMsgUnicode.TabIndex = 10;
            this.rbMsgUnicode.TabStop = true;
            this.rbMsgUnicode.Text = "Unicode MSG";
            this.rbMsgUnicode.UseVisualStyleBackColor = true;
            this.rbMsgUnicode.CheckedChanged += new System.EventHandler(this.rbMsgUnicode_CheckedChanged);
            // 
            // rbMsgu
            // 
            this.rbMsgu.AutoSize = true;
            this.rbMsgu.Location = new System.Drawing.Point(11, 92);
            this.rbMsgu.Name = "rbMsgu";
            this.rbMsgu.Size = new System.Drawing.Size(94, 17);
            this.rbMsgu.TabIndex = 5;
            this.rbMsgu.TabStop = true;
            this.rbMsgu.Text = "Save as MSGU";
            this.rbMsgu.UseVisualStyleBackColor = true;
            this.rbMsgu.CheckedChanged += new System.EventHandler(this.rbMsgu_CheckedChanged);
            // 
            // rbHtml
            // 
            this.rbHtml.AutoSize = true;
            this.rbHtml.Location = new System.Drawing.Point(218, 59);
            this.rbHtml.Name = "rbHtml";
            this.rbHtml.Size = new System.Drawing.Size(95, 17);
            this.rbHtml.TabIndex = 4;
            this.rbHtml.TabStop = true;
            this.rbHtml.Text = "Save as HTML";
            this.rbHtml.UseVisualStyleBackColor = true;
            this.rbHtml.CheckedChanged += new System.EventHandler(this.rbHtml_CheckedChanged);
            // 
            // lblPstType
            // 
            this.lblPstType.AutoSize = true;
            this.lblPstType.Enabled = false;
            this.lblPstType.Location = new System.Drawing.Point(215, 22);
            this.lblPstType.Name = "lblPstType";
            this.lblPstType.Size = new System.Drawing.Size(45, 13);
            this.lblPstType.TabIndex = 9;
            this.lblPstType.Text = "Size:";
            // 
            // cbxpstTypes
            // 
            this.cbxpstTypes.Enabled = false;
            this.cbxpstTypes.FormattingEnabled = true;
            this.cbxpstTypes.Items.AddRange(new object[] {
            "1 GB",
            "2 GB",
            "5 GB",
            "10 GB",
            "20 GB",
            "50 GB"});
            this.cbxpstTypes.Location = new System.Drawing.Point(266, 18);
            this.cbxpstTypes.Name = "cbxpstTypes";
            this.cbxpstTypes.Size = new System.Drawing.Size(121, 21);
            this.cbxpstTypes.TabIndex = 8;
            this.cbxpstTypes.Text = "1 GB";
            // 
            // rbMsg
            // 
            this.rbMsg.AutoSize = true;
            this.rbMsg.Location = new System.Drawing.Point(11, 59);
            this.rbMsg.Name = "rbMsg";
            this.rbMsg.Size = new System.Drawing.Size(89, 17);
            this.rbMsg.TabIndex = 3;
            this.rbMsg.TabStop = true;
            this.rbMsg.Text = "Save as MSG";
            this.rbMsg.UseVisualStyleBackColor = true;
            this.rbMsg.CheckedChanged += new System.EventHandler(this.rbMsg_CheckedChanged);
            // 
            // rbPst
            // 
            this.rbPst.AutoSize = true;
            this.rbPst.Checked = true;
            this.rbPst.Location = new System.Drawing.Point(11, 20);
            this.rbPst.Name = "rbPst";
            this.rbPst.Size = new System.Drawing.Size(86, 17);
            this.rbPst.TabIndex = 1;
            this.rbPst.TabStop = true;
            this.rbPst.Text = "Save as PST";
            this.rbPst.UseVisualStyleBackColor = true;
            this.rbPst.CheckedChanged += new System.EventHandler(this.rbPst_CheckedChanged);
            // 
            // rbEml
            // 
            this.rbEml.AutoSize = true;
            this.rbEml.Location = new System.Drawing.Point(218, 92);
            this.rbEml.Name = "rbEml";
            this.rbEml.Size = new System.Drawing.Size(87, 17);
            this.rbEml.TabIndex = 2;
            this.rbEml.TabStop = true;
            this.rbEml.Text = "Save as EML";
            this.rbEml.UseVisualStyleBackColor = true;
            this.rbEml.CheckedChanged += new System.EventHandler(this.rbEml_CheckedChanged);
            // 
            // grpDestination
            // 
            this.grpDestination.Controls.Add(this.btnBrowse);
            this.grpDestination.Controls.Add(this.txtexportpath);
            this.grpDestination.Location = new System.Drawing.Point(211, 28);
            this.grpDestination.Name = "grpDestination";
            this.grpDestination.Size = new System.Drawing.Size(406, 47);
            this.grpDestination.TabIndex = 12;
            this.grpDestination.TabStop = false;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(321, 13);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 27);
            this.btnBrowse.TabIndex = 6;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.browseSaveFolder);
            // 
            // lnkDestination
            // 
            this.lnkDestination.AutoSize = true;
            this.lnkDestination.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkDestination.Location = new System.Drawing.Point(209, 13);
            this.lnkDestination.Name = "lnkDestination";
            this.lnkDestination.Size = new System.Drawing.Size(119, 13);
            this.lnkDestination.TabIndex = 13;
            this.lnkDestination.TabStop = true;
            this.lnkDestination.Text = "Select destination folder";
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(210, 390);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(120, 32);
            this.btnConvert.TabIndex = 14;
            this.btnConvert.Text = "Convert";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(336, 390);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 32);
            this.btnCancel.TabIndex = 15;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lnkStatus
            // 
            this.lnkStatus.AutoSize = true;
            this.lnkStatus.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkStatus.Location = new System.Drawing.Point(211, 258);
            this.lnkStatus.Name = "lnkStatus";
            this.lnkStatus.Size = new System.Drawing.Size(40, 13);
            this.lnkStatus.TabIndex = 16;
            this.lnkStatus.TabStop = true;
            this.lnkStatus.Text = "Status";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(214, 366);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(409, 18);
            this.progressBar.TabIndex = 17;
            // 
            // lblProgress
            // 
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.Location = new System.Drawing.Point(214, 311);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(406, 49);
            this.lblProgress.TabIndex = 18;
            // 
            // lnkCurrentFolder
            // 
            this.lnkCurrentFolder.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkCurrentFolder.Location = new System.Drawing.Point(217, 279);
            this.lnkCurrentFolder.Name = "lnkCurrentFolder";
            this.lnkCurrentFolder.Size = new System.Drawing.Size(398, 23);
            this.lnkCurrentFolder.TabIndex = 19;
            this.lnkCurrentFolder.TabStop = true;
            this.lnkCurrentFolder.Text = "Current folder";
            // 
            // folderTreeView
            // 
            this.folderTreeView.CheckBoxes = true;
            this.folderTreeView.FullRowSelect = true;
            this.folderTreeView.HideSelection = false;
            this.folderTreeView.ImageIndex = 0;
            this.folderTreeView.ImageList = this.imageList;
            this.folderTreeView.Location = new System.Drawing.Point(3, 3);
            this.folderTreeView.Name = "folderTreeView";
            this.folderTreeView.SelectedImageIndex = 0;
            this.folderTreeView.Size = new System.Drawing.Size(198, 458);
            this.folderTreeView.TabIndex = 20;
            this.folderTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.folderTreeView_AfterCheck);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "image0.png");
            this.imageList.Images.SetKeyName(1, "image1.png");
            this.imageList.Images.SetKeyName(2, "image2.png");
            this.imageList.Images.SetKeyName(3, "image3.png");
            this.imageList.Images.SetKeyName(4, "image4.png");
            this.imageList.Images.SetKeyName(5, "image5.png");
            this.imageList.Images.SetKeyName(6, "image6.png");
            this.imageList.Images.SetKeyName(7, "image7.png");
            this.imageList.Images.SetKeyName(8, "image8.png");
            this.imageList.Images.SetKeyName(9, "image9.png");
            this.imageList.Images.SetKeyName(10, "image10.png");
            this.imageList.Images.SetKeyName(11, "image11.png");
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 466);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(624, 22);
            this.statusStrip.TabIndex = 21;
            this.statusStrip.Text = "statusStrip";
            // 
            // pnlSeparator
            // 
            this.pnlSeparator.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSeparator.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlSeparator.Location = new System.Drawing.Point(204, 0);
            this.pnlSeparator.Name = "pnlSeparator";
            this.pnlSeparator.Size = new System.Drawing.Size(1, 463);
            this.pnlSeparator.TabIndex = 22;
            // 
            // lnkSaveOptions
            // 
            this.lnkSaveOptions.AutoSize = true;
            this.lnkSaveOptions.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.lnkSaveOptions.Location = new System.Drawing.Point(211, 80);
            this.lnkSaveOptions.Name = "lnkSaveOptions";
            this.lnkSaveOptions.Size = new System.Drawing.Size(82, 13);
            this.lnkSaveOptions.TabIndex = 23;
            this.lnkSaveOptions.TabStop = true;
            this.lnkSaveOptions.Text = "Saving options";
            // 
            // MainPanel
            // 
            this.MainPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.MainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MainPanel.Controls.Add(this.loadingCircle);
            this.MainPanel.Controls.Add(this.lblWait);
            this.MainPanel.Location = new System.Drawing.Point(211, 424);
            this.MainPanel.Name = "MainPanel";
            this.MainPanel.Size = new System.Drawing.Size(406, 39);
            this.MainPanel.TabIndex = 24;
            this.MainPanel.Visible = false;
            // 
            // loadingCircle
            // 
            this.loadingCircle.Active = false;
            this.loadingCircle.BackColor = System.Drawing.Color.Transparent;
            this.loadingCircle.Color = System.Drawing.Color.DarkGray;
            this.loadingCircle.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.loadingCircle.InnerCircleRadius = 5;
            this.loadingCircle.Location = new System.Drawing.Point(9, 3);
            this.loadingCircle.Name = "loadingCircle";
            this.loadingCircle.NumberSpoke = 12;
            this.loadingCircle.OuterCircleRadius = 11;
            this.loadingCircle.RotationSpeed = 80;
            this.loadingCircle.Size = new System.Drawing.Size(46, 33);
            this.loadingCircle.SpokeThickness = 2;
            this.loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.loadingCircle.TabIndex = 15;
            this.loadingCircle.Text = "loadingCircle";
            // 
            // lblWait
            // 
            this.lblWait.AutoSize = true;
            this.lblWait.Location = new System.Drawing.Point(57, 12);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(158, 13);
            this.lblWait.TabIndex = 0;
            this.lblWait.Text = "Please wait, processing data...";
            // 
            // SaveData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(243)))), ((int)(((byte)(243)))), ((int)(((byte)(243)))));
            this.ClientSize = new System.Drawing.Size(624, 488);
            this.Controls.Add(this.MainPanel);
            this.Controls.Add(this.lnkSaveOptions);
            this.Controls.Add(this.pnlSeparator);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.folderTreeView);
            this.Controls.Add(this.lnkCurrentFolder);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lnkStatus);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.lnkDestination);
            this.Controls.Add(this.grpDestination);
            this.Controls.Add(this.grpSaveOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveData";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Data";
            this.Load += new System.EventHandler(this.SaveData_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SaveData_FormClosing);
            this.grpSaveOptions.ResumeLayout(false);
            this.grpSaveOptions.PerformLayout();
            this.grpDestination.ResumeLayout(false);
            this.grpDestination.PerformLayout();
            this.MainPanel.ResumeLayout(false);
            this.MainPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
