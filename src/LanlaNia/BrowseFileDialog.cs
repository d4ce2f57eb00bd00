/*
 * A modal Windows Forms dialog that collects settings for a conversion job: a source folder or a
 * set of chosen files, a temporary folder, a single or multiple mode flag, and whether to recurse
 * into subfolders. The caller may preset the public properties before showing it. The Load handler
 * fills the controls from those properties and applies defaults. Radio, checkbox and browse
 * handlers then write the user's choices back into the same backing fields. Submit closes the form
 * with OK; Back closes it without setting a result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanlaNia
{
	public class BrowseFileDialog : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox location_textbox;
		private System.Windows.Forms.Button eml_browse_button;
		private System.Windows.Forms.Button folder_browse_button;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox temp_textbox;
		private System.Windows.Forms.Button temp_browse_button;
		private System.Windows.Forms.Button cancel_button;
		private System.Windows.Forms.Button submit_button;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radioSingleMode;
		private System.Windows.Forms.RadioButton radioMultipleMode;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.CheckBox checkbox_subFolder;
		private string _fsFolderLocation;
		private string _tempLocation;
		/// <summary>
		/// Holds full paths added in single mode; Load creates it when the caller passed none, so
		/// the browse handlers can add to it without a null check.
		/// </summary>
		private System.Collections.Generic.List<string> _EMLFileList;
		private string _selection_mode;
		private bool _subFolder = false;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseFileDialog));
			this.label3 = new System.Windows.Forms.Label();
			this.location_textbox = new System.Windows.Forms.TextBox();
			this.eml_browse_button = new System.Windows.Forms.Button();
			this.folder_browse_button = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.temp_textbox = new System.Windows.Forms.TextBox();
			this.temp_browse_button = new System.Windows.Forms.Button();
			this.cancel_button = new System.Windows.Forms.Button();
			this.submit_button = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.radioSingleMode = new System.Windows.Forms.RadioButton();
			this.radioMultipleMode = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.checkbox_subFolder = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(30, 129);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(97, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Path to Pst Location";
			// 
			// location_textbox
			// 
			this.location_textbox.Enabled = false;
			this.location_textbox.Location = new System.Drawing.Point(33, 152);
			this.location_textbox.Multiline = true;
			this.location_textbox.Name = "location_textbox";
			this.location_textbox.Size = new System.Drawing.Size(384, 27);
			this.location_textbox.TabIndex = 3;
			// 
			// eml_browse_button
			// 
			this.eml_browse_button.Location = new System.Drawing.Point(520, 152);
			this.eml_browse_button.Name = "eml_browse_button";
			this.eml_browse_button.Size = new System.Drawing.Size(107, 28);
			this.eml_browse_button.TabIndex = 4;
			this.eml_browse_button.Text = "Browse EML";
			this.eml_browse_button.UseVisualStyleBackColor = true;
			this.eml_browse_button.Click += new System.EventHandler(this.emlBrowseButtonClicked);
			// 
			// folder_browse_button
			// 
			this.folder_browse_button.Location = new System.Drawing.Point(427, 152);
			this.folder_browse_button.Name = "folder_browse_button";
			this.folder_browse_button.Size = new System.Drawing.Size(87, 28);
			this.folder_browse_button.TabIndex = 5;
			this.folder_browse_button.Text = "&Select EML";
			this.folder_browse_button.UseVisualStyleBackColor = true;
			this.folder_browse_button.Click += new System.EventHandler(this.folderBrowseButtonClicked);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(30, 221);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(134, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "Path to Temporary Location";
			// 
			// temp_textbox
			// 
			this.temp_textbox.Enabled = false;
			this.temp_textbox.Location = new System.Drawing.Point(33, 237);
			this.temp_textbox.Multiline = true;
			this.temp_textbox.Name = "temp_textbox";
			this.temp_textbox.Size = new System.Drawing.Size(447, 27);
			this.temp_textbox.TabIndex = 7;
			// 
			// temp_browse_button
			// 
			this.temp_browse_button.Location = new System.Drawing.Point(486, 237);
			this.temp_browse_button.Name = "temp_browse_button";
			this.temp_browse_button.Size = new System.Drawing.Size(105, 30);
			this.temp_browse_button.TabIndex = 8;
			this.temp_browse_button.Text = "Browse Folder";
			this.temp_browse_button.UseVisualStyleBackColor = true;
			this.temp_browse_button.Click += new System.EventHandler(this.temp_browse_button_Click);
			// 
			// cancel_button
			// 
			this.cancel_button.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cancel_button.Location = new System.Drawing.Point(202, 289);
			this.cancel_button.Name = "cancel_button";
			this.cancel_button.Size = new System.Drawing.Size(124, 32);
			this.cancel_button.TabIndex = 9;
			this.cancel_button.Text = "Back";
			this.cancel_button.UseVisualStyleBackColor = true;
			this.cancel_button.Click += new System.EventHandler(this.cancel_button_Click);
			// 
			// submit_button
			// 
			this.submit_button.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.submit_button.Location = new System.Drawing.Point(332, 289);
			this.submit_button.Name = "submit_button";
			this.submit_button.Size = new System.Drawing.Size(96, 32);
			this.submit_button.TabIndex = 10;
			this.submit_button.Text = "Submit";
			this.submit_button.UseVisualStyleBackColor = true;
			this.submit_button.Click += new System.EventHandler(this.submit_button_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(32, 102);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(81, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "Conversion Type";
			// 
			// radioSingleMode
			// 
			this.radioSingleMode.AutoSize = true;
			this.radioSingleMode.BackColor = System.Drawing.Color.Transparent;
			this.radioSingleMode.Location = new System.Drawing.Point(433, 100);
			this.radioSingleMode.Name = "radioSingleMode";
			this.radioSingleMode.Size = new System.Drawing.Size(88, 17);
			this.radioSingleMode.TabIndex = 12;
			this.radioSingleMode.Text = "Single Folder";
			this.radioSingleMode.UseVisualStyleBackColor = false;
			this.radioSingleMode.CheckedChanged += new System.EventHandler(this.radioSingleMode_CheckedChanged);
			// 
			// radioMultipleMode
			// 
			this.radioMultipleMode.AutoSize = true;
			this.radioMultipleMode.BackColor = System.Drawing.Color.Transparent;
			this.radioMultipleMode.Checked = true;
			this.radioMultipleMode.Location = new System.Drawing.Point(193, 100);
			this.radioMultipleMode.Name = "radioMultipleMode";
			this.radioMultipleMode.Size = new System.Drawing.Size(101, 17);
			this.radioMultipleMode.TabIndex = 13;
			this.radioMultipleMode.TabStop = true;
			this.radioMultipleMode.Text = "Multiple Folders";
			this.radioMultipleMode.UseVisualStyleBackColor = false;
			this.radioMultipleMode.CheckedChanged += new System.EventHandler(this.radioMultipleMode_CheckedChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(39, 240);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(0, 13);
			this.label4.TabIndex = 14;
			// 
			// checkbox_subFolder
			// 
			this.checkbox_subFolder.AutoSize = true;
			this.checkbox_subFolder.BackColor = System.Drawing.Color.Transparent;
			this.checkbox_subFolder.Checked = true;
			this.checkbox_subFolder.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkbox_subFolder.Location = new System.Drawing.Point(33, 195);
			this.checkbox_subFolder.Name = "checkbox_subFolder";
			this.checkbox_subFolder.Size = new System.Drawing.Size(176, 17);
			this.checkbox_subFolder.TabIndex = 15;
			this.checkbox_subFolder.Text = "Include subfolders (recursive)";
			this.checkbox_subFolder.UseVisualStyleBackColor = false;
			this.checkbox_subFolder.CheckedChanged += new System.EventHandler(this.checkbox_subFolder_CheckedChanged);
			// 
			// BrowseFileDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(639, 333);
			this.Controls.Add(this.checkbox_subFolder);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.radioMultipleMode);
			this.Controls.Add(this.radioSingleMode);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.submit_button);
			this.Controls.Add(this.cancel_button);
			this.Controls.Add(this.temp_browse_button);
			this.Controls.Add(this.temp_textbox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.folder_browse_button);
			this.Controls.Add(this.eml_browse_button);
			this.Controls.Add(this.location_textbox);
			this.Controls.Add(this.label3);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BrowseFileDialog";
			this.Text = "Thunderbird to PST Converter";
			this.Load += new System.EventHandler(this.BrowseFileDialog_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		public string fsFolderLocation
		{
			get
			{
				return _fsFolderLocation;
			}
			set
			{
				_fsFolderLocation = value;
			}
		}
		
		public string tempLocation
		{
			get
			{
				return _tempLocation;
			}
			set
			{
				_tempLocation = value;
			}
		}
		
		public System.Collections.Generic.List<string> EMLFileList
		{
			get
			{
				return _EMLFileList;
			}
			set
			{
				_EMLFileList = value;
			}
		}
		
		public string selection_mode
		{
			get
			{
				return _selection_mode;
			}
			set
			{
				_selection_mode = value;
			}
		}
		
		public bool subFolder
		{
			get
			{
				return _subFolder;
			}
			set
			{
				_subFolder = value;
			}
		}
		
		public BrowseFileDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		void BrowseFileDialog_Load(object sender, EventArgs e)
		{
			
			// The designer already checks the multiple radio, so setting it again below raises no
			// CheckedChanged event; these two lines give the buttons their multiple-mode state
			// directly.
			eml_browse_button.Enabled = false;
			folder_browse_button.Enabled = true;
			location_textbox.Text = fsFolderLocation;
			if(string.IsNullOrEmpty(selection_mode))
			{
				selection_mode = "multiple";
			}
			if(selection_mode == "multiple")
			{
				radioMultipleMode.Checked = true;
			}
			else
			{
				// Checking the single radio raises both radio handlers, which enable Browse EML,
				// disable Select EML and disable the subfolder checkbox.
				radioSingleMode.Checked = true;
			}
			// This matches the checkbox, which the designer creates checked, and overwrites any
			// value set before showing.
			subFolder = true;
			if(string.IsNullOrEmpty(tempLocation))
			{
				// With no preset temp folder, the system temp path is used, so the temp box is
				// never left blank.
				tempLocation = System.IO.Path.GetTempPath();
			}
			temp_textbox.Text = tempLocation;
			if(EMLFileList == null)
			{
				EMLFileList = new System.Collections.Generic.List<string>();
			}
			else
			{
				// The count is shown only for a list handed in by the caller; a list created here
				// starts empty.
				label4.Text = "Count of Folders: " + EMLFileList.Count.ToString();
			}
		}
		
		void cancel_button_Click(object sender, EventArgs e)
		{
			// No DialogResult is set here, so a modal caller sees Cancel rather than OK.
			this.Close();
		}
		
		/// <summary>
		/// Switching radios fires this handler and radioSingleMode_CheckedChanged once each, and
		/// both leave the same state, so either order gives the same result.
		/// </summary>
		void radioMultipleMode_CheckedChanged(object sender, EventArgs e)
		{
			if(radioMultipleMode.Checked)
			{
				eml_browse_button.Enabled = false;
				folder_browse_button.Enabled = true;
				checkbox_subFolder.Enabled = true;
				selection_mode = "multiple";
			}
			else
			{
				eml_browse_button.Enabled = true;
				folder_browse_button.Enabled = false;
				selection_mode = "single";
				checkbox_subFolder.Enabled = false;
			}
		}
		
		void radioSingleMode_CheckedChanged(object sender, EventArgs e)
		{
			if(radioSingleMode.Checked)
			{
				eml_browse_button.Enabled = true;
				folder_browse_button.Enabled = false;
				selection_mode = "single";
				checkbox_subFolder.Enabled = false;
			}
			else
			{
				eml_browse_button.Enabled = false;
				folder_browse_button.Enabled = true;
				selection_mode = "multiple";
				checkbox_subFolder.Enabled = true;
			}
		}
		
		/// <summary>
		/// Wired to folder_browse_button ("Select EML"); it picks the folder used in multiple mode.
		/// </summary>
		void folderBrowseButtonClicked(object sender, EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog ffd = new System.Windows.Forms.FolderBrowserDialog();
			System.Windows.Forms.DialogResult result = ffd.ShowDialog();
		  	if(result==System.Windows.Forms.DialogResult.OK)
		  	{
		  		// Picking a folder replaces the shown path, unlike Browse EML, which appends
		  		// names.
		  		fsFolderLocation = ffd.SelectedPath;
		  		this.location_textbox.Text = fsFolderLocation;
		  		
		  	}
		}
		
		void temp_browse_button_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog ffd = new System.Windows.Forms.FolderBrowserDialog();
			System.Windows.Forms.DialogResult result = ffd.ShowDialog();
		  	if(result==System.Windows.Forms.DialogResult.OK)
		  	{
		  		tempLocation = ffd.SelectedPath;
		  		this.temp_textbox.Text = tempLocation;
		  		
		  	}
		}
		
		/// <summary>
		/// Wired to eml_browse_button ("Browse EML"); it adds message files in single mode.
		/// </summary>
		void emlBrowseButtonClicked(object sender, EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
			dlg.Filter = "All Files (*.*)|*.*|EML (*.eml)|*.eml";
			// FilterIndex is 1-based, so the "All Files" entry is selected first.
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			dlg.Multiselect = true;
			dlg.Title = "Please Select a EML File";
			
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				foreach (string strFile in dlg.FileNames)
				{
					// Paths already in the list are skipped, so the list holds each path once.
					if(!isFilePresent(strFile))
					{
						EMLFileList.Add(strFile);
					}
					// The name is appended even when it was skipped as a duplicate; choosing a.eml
					// twice shows "a.eml; a.eml; " while the count stays 1.
					location_textbox.Text = location_textbox.Text + System.IO.Path.GetFileName(strFile) + "; ";
				}
				
			}
			// This runs after a cancelled dialog too, showing the unchanged count.
			label4.Text = "Count of Files: " + EMLFileList.Count.ToString();
		}
		
		private bool isFilePresent(string file_name)
		{
			bool isPresent = false;
			foreach(string file in EMLFileList)
			{
	        	// The comparison is ordinal and case-sensitive, so "A.eml" and "a.eml" count as
	        	// different files; each call walks the whole list in the worst case.
	        	if(file == file_name)
	        	{
	        		isPresent = true;
	        		break;
	        	}
	      	}
			return isPresent;
		}
		
		/// <summary>
		/// Wired to submit_button ("Submit"); it closes the form with DialogResult.OK, and only
		/// then does the caller read the chosen values from the properties.
		/// </summary>
		void submit_button_Click(object sender, EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}
		
		void checkbox_subFolder_CheckedChanged(object sender, EventArgs e)
		{
			// This keeps subFolder in step with the box after Load has forced it to true.
			if(checkbox_subFolder.Checked)
			{
				subFolder = true;
			}
			else
			{
				subFolder = false;
			}
		}
		 
	}
}
