/*
 * Lets the user pick a mail source and turns it into a flat list of folder_tree_node entries that
 * the save and Office 365 dialogs receive. browse_button_Click passes the current selection into
 * BrowseFileDialog and, only when it returns OK, copies its results back and rebuilds FolderList
 * from scratch. In folder mode the chosen directory and every extension-less file become profile
 * entries, and with subfolders on each subdirectory does too, recursively. In file mode a root
 * entry plus one EML entry per picked file are added. The other two buttons hand the same fields
 * to their dialogs, so those dialogs see whatever the last accepted browse produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace LanlaNia
{
	/// <summary>
	/// The main window: the source is picked in BrowseFileDialog, and the list built from it is
	/// handed to SaveData or Office365.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button browse_button;
		private System.Windows.Forms.Button save_button;
		private System.Windows.Forms.Button office365_button;
		private System.Windows.Forms.Label selection_label;
		/// <summary>
		/// One Product instance shared by both dialogs.
		/// </summary>
		private Product pd = new Product();
		private string fsFolderLocation;
		private string tempLocation;
		private List<string> EMLFileList;
		private string selection_mode;
		/// <summary>
		/// Applies until the first accepted browse replaces it.
		/// </summary>
		private bool subFolder = true;

		public List<folder_tree_node> FolderList { get; set; }

		public Form1()
		{
			InitializeComponent();
			FolderList = new List<folder_tree_node>();
		}

		private void InitializeComponent()
		{
			this.browse_button = new System.Windows.Forms.Button();
			this.save_button = new System.Windows.Forms.Button();
			this.office365_button = new System.Windows.Forms.Button();
			this.selection_label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// browse_button
			// 
			this.browse_button.Location = new System.Drawing.Point(30, 30);
			this.browse_button.Name = "browse_button";
			this.browse_button.Size = new System.Drawing.Size(160, 32);
			this.browse_button.TabIndex = 0;
			this.browse_button.Text = "Select Mail Source";
			this.browse_button.UseVisualStyleBackColor = true;
			this.browse_button.Click += new System.EventHandler(this.browse_button_Click);
			// 
			// save_button
			// 
			this.save_button.Location = new System.Drawing.Point(30, 110);
			this.save_button.Name = "save_button";
			this.save_button.Size = new System.Drawing.Size(160, 32);
			this.save_button.TabIndex = 2;
			this.save_button.Text = "Save Data";
			this.save_button.UseVisualStyleBackColor = true;
			this.save_button.Click += new System.EventHandler(this.save_button_Click);
			// 
			// office365_button
			// 
			this.office365_button.Location = new System.Drawing.Point(210, 110);
			this.office365_button.Name = "office365_button";
			this.office365_button.Size = new System.Drawing.Size(160, 32);
			this.office365_button.TabIndex = 3;
			this.office365_button.Text = "Office 365 / Exchange";
			this.office365_button.UseVisualStyleBackColor = true;
			this.office365_button.Click += new System.EventHandler(this.office365_button_Click);
			// 
			// selection_label
			// 
			this.selection_label.AutoSize = true;
			this.selection_label.Location = new System.Drawing.Point(30, 75);
			this.selection_label.Name = "selection_label";
			this.selection_label.Size = new System.Drawing.Size(120, 13);
			this.selection_label.TabIndex = 1;
			this.selection_label.Text = "No mail source selected";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(400, 170);
			this.Controls.Add(this.selection_label);
			this.Controls.Add(this.office365_button);
			this.Controls.Add(this.save_button);
			this.Controls.Add(this.browse_button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Thunderbird to PST Converter";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		void browse_button_Click(object sender, EventArgs e)
		{
			BrowseFileDialog dialog = new BrowseFileDialog();
			dialog.fsFolderLocation = fsFolderLocation;
			dialog.tempLocation = tempLocation;
			// A copy, so files picked before Back leave this list as it was.
			dialog.EMLFileList = EMLFileList == null ? null : new List<string>(EMLFileList);
			dialog.selection_mode = selection_mode;
			// Cancel leaves every field and FolderList as they were.
			if (dialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			fsFolderLocation = dialog.fsFolderLocation;
			tempLocation = dialog.tempLocation;
			EMLFileList = dialog.EMLFileList;
			selection_mode = dialog.selection_mode;
			subFolder = dialog.subFolder;
			// Reset before rebuilding, so entries of an earlier selection never mix with the new
			// ones.
			FolderList = new List<folder_tree_node>();
			if (selection_mode == "multiple")
			{
				// A folder that no longer exists leaves FolderList empty, yet the label still
				// names it.
				if (Directory.Exists(fsFolderLocation))
				{
					AddProfileEntry(fsFolderLocation);
					AddMailFolders(fsFolderLocation);
				}
				selection_label.Text = "Folder: " + fsFolderLocation;
			}
			else
			{
				// The root entry's TreePath is a single backslash. Each file entry gets two
				// backslashes plus the file name, so C:\mail\a.eml gives \\a.eml, and its rootPath
				// keeps the full path.
				FolderList.Add(new folder_tree_node { TreePath = "\\", rootPath = "", type = "EML" });
				foreach (string file in EMLFileList)
				{
					FolderList.Add(new folder_tree_node { TreePath = "\\\\" + Path.GetFileName(file), rootPath = file, type = "EML" });
				}
				selection_label.Text = "Files: " + EMLFileList.Count.ToString();
			}
		}

		/// <summary>
		/// Each mail folder is an mbox file with no extension; the subdirectories and their mbox
		/// files are added only when subfolders are included.
		/// </summary>
		void AddMailFolders(string directory)
		{
			// GetFiles lists only this directory's own files; deeper levels come from the
			// recursive call below.
			foreach (string file in Directory.GetFiles(directory))
			{
				if (Path.GetExtension(file) == "")
				{
					AddProfileEntry(file);
				}
			}
			if (subFolder)
			{
				foreach (string subDirectory in Directory.GetDirectories(directory))
				{
					AddProfileEntry(subDirectory);
					AddMailFolders(subDirectory);
				}
			}
		}

		/// <summary>
		/// TreePath is the chosen folder followed by the path below it with its parts joined by
		/// '\', which is the FullPath of the node the forms build for it.
		/// </summary>
		void AddProfileEntry(string path)
		{
			// Every path here comes from enumerating fsFolderLocation, so it starts with it. For
			// example, "C:\p" and "C:\p\Mail\Inbox" give below "\Mail\Inbox" and TreePath
			// "C:\p\Mail\Inbox". The folder itself gives an empty below.
			string below = path.Substring(fsFolderLocation.Length).Replace(Path.DirectorySeparatorChar, '\\');
			FolderList.Add(new folder_tree_node { TreePath = fsFolderLocation + below, rootPath = fsFolderLocation, type = Product.profile_type });
		}

		void save_button_Click(object sender, EventArgs e)
		{
			SaveData saveData = new SaveData();
			saveData.FolderList = FolderList;
			saveData.pd = pd;
			saveData.EMLFileList = EMLFileList;
			saveData.tempPath = tempLocation;
			saveData.subFolder = subFolder;
			saveData.SourceOSTPath = fsFolderLocation;
			saveData.ShowDialog(this);
		}

		void office365_button_Click(object sender, EventArgs e)
		{
			Office365 office365 = new Office365();
			office365.FolderList = FolderList;
			office365.pd = pd;
			office365.EMLFileList = EMLFileList;
			office365.tempPath = tempLocation;
			office365.subFolder = subFolder;
			office365.SourceOSTPath = fsFolderLocation;
			office365.ShowDialog(this);
		}
	}
}
