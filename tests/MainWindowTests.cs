/*
 * Drives the main window through scripted steps and checks what a source choice turns into: the
 * selection label, the FolderList nodes, and the values handed to the SaveData and Office365
 * forms. Each test builds mail on disk with Mail and hands Ui a sequence of steps, each acting on
 * a form of the named type. The steps must therefore match the order in which the program opens
 * its windows. Assertions placed after Ui.Program check the list that a step captured.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LanlaNia.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartOpensTheMainWindowWhichHandsTheChoiceToEachForm()
        {
            string prof = Mail.Profile();
            string temp = Ui.TempFolder();
            Form1 main = null;
            Ui.Run(Ui.Start,
                Ui.On<Form1>(form =>
                {
                    main = form;
                    Assert.Equal("Thunderbird to PST Converter", form.Text);
                    // Button captions are sorted before the comparison, so the layout order of the
                    // controls does not matter, but exactly these three buttons must exist.
                    Assert.Equal(new[] { "Office 365 / Exchange", "Save Data", "Select Mail Source" }, form.Controls.OfType<Button>().Select(b => b.Text).OrderBy(t => t));
                    Ui.Click(form, "browse_button_Click");
                }),
                Ui.On<BrowseFileDialog>(dialog => Ui.Click(dialog, "folderBrowseButtonClicked")),
                Ui.Pick(prof),
                Ui.On<BrowseFileDialog>(dialog => Ui.Click(dialog, "temp_browse_button_Click")),
                Ui.Pick(temp),
                Ui.On<BrowseFileDialog>(dialog => Ui.Click(dialog, "submit_button_Click")),
                // The last choice is handed to the dialog again.
                Ui.On<Form1>(form => Ui.Click(form, "browse_button_Click")),
                Ui.On<BrowseFileDialog>(dialog =>
                {
                    // Reopening the dialog shows the folder and the temp path chosen in the first
                    // round, which proves Form1 kept both between dialogs.
                    Assert.Equal(prof, Ui.Get<TextBox>(dialog, "location_textbox").Text);
                    Assert.Equal(temp, dialog.tempLocation);
                    Ui.Click(dialog, "submit_button_Click");
                }),
                Ui.On<Form1>(form =>
                {
                    Assert.Equal("Folder: " + prof, Ui.Get<Label>(form, "selection_label").Text);
                    Ui.Click(form, "save_button_Click");
                }),
                Ui.On<SaveData>(saveData =>
                {
                    // Assert.Same checks that the very same list object is shared, not a copy with
                    // equal nodes.
                    Assert.Same(main.FolderList, saveData.FolderList);
                    // subFolder is true even though no step in this test ticks it, and
                    // SourceOSTPath carries the picked profile folder.
                    Assert.Equal(new object[] { "Thunderbird to PST Converter", temp, true, prof }, new object[] { saveData.pd.pd_title, saveData.tempPath, saveData.subFolder, saveData.SourceOSTPath });
                    saveData.Close();
                }),
                Ui.On<Form1>(form => Ui.Click(form, "office365_button_Click")),
                Ui.On<Office365>(office365 =>
                {
                    Assert.Same(main.FolderList, office365.FolderList);
                    Assert.Equal(new object[] { "Thunderbird to PST Converter", temp, true, prof }, new object[] { office365.pd.pd_title, office365.tempPath, office365.subFolder, office365.SourceOSTPath });
                    office365.Close();
                }),
                Ui.On<Form1>(form => form.Close()));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PickingAFolderListsItAndItsMboxFilesAndWithSubfoldersTheirs(bool subFolders)
        {
            string prof = Mail.Profile();
            List<folder_tree_node> list = null;
            // The choice is preset through Ui.Choose, and the only step captures the main window's
            // FolderList.
            Ui.Program(Ui.Choose(prof, subFolders), Ui.On<Form1>(form => list = form.FolderList));

            // Without subfolders, only the profile folder and its one top-level mbox file get
            // nodes; the .eml, .msg and text files get no node of their own. With subfolders,
            // Inbox.sbd and the mbox Work inside it are added, giving four nodes.
            List<string> expected = new List<string> { prof, prof + "\\Inbox" };
            if (subFolders)
            {
                expected.AddRange(new[] { prof + "\\Inbox.sbd", prof + "\\Inbox.sbd\\Work" });
            }
            // Both sides are sorted, so the order in which Form1 walks the folders is not tested.
            Assert.Equal(expected.OrderBy(p => p), list.Select(n => n.TreePath).OrderBy(p => p));
            // Every node, at any depth, keeps the picked folder as rootPath and the profile type.
            Assert.All(list, n => Assert.Equal(new[] { prof, Product.profile_type }, new[] { n.rootPath, n.type }));
        }

        // Back leaves the choice as it was, though a file was picked before it, and the next Submit
        // hands on that choice.
        [Fact]
        public void PickingFilesKeepsAFilePickedTwiceOnceAndListsEachUnderTheRootAndBackKeepsThem()
        {
            string[] files = Mail.Files();
            string first = files[0];
            string second = files[1];
            string third = Path.Combine(Path.GetDirectoryName(first), "third.eml");
            File.WriteAllText(third, Mail.Eml("Third", "Three."));
            List<folder_tree_node> list = null;
            // The test starts with first and second already chosen as files, with no folder and no
            // subfolders.
            Ui.Program(Ui.Choose(null, false, first, second),
                Ui.On<Form1>(form => Ui.Click(form, "browse_button_Click")),
                Ui.On<BrowseFileDialog>(dialog => Ui.Click(dialog, "emlBrowseButtonClicked")),
                Ui.Pick(first),
                Ui.On<BrowseFileDialog>(dialog =>
                {
                    // Picking first again leaves the count at 2, because a duplicate is stored
                    // once.
                    Assert.Equal("Count of Files: 2", Ui.Get<Label>(dialog, "label4").Text);
                    Ui.Click(dialog, "submit_button_Click");
                }),
                Ui.On<Form1>(form => Ui.Click(form, "browse_button_Click")),
                Ui.On<BrowseFileDialog>(dialog => Ui.Click(dialog, "emlBrowseButtonClicked")),
                Ui.Pick(third),
                Ui.On<BrowseFileDialog>(dialog => Ui.Click(dialog, "cancel_button_Click")),
                Ui.On<Form1>(form =>
                {
                    Assert.Equal("Files: 2", Ui.Get<Label>(form, "selection_label").Text);
                    Ui.Click(form, "browse_button_Click");
                }),
                Ui.On<BrowseFileDialog>(dialog => Ui.Click(dialog, "submit_button_Click")),
                Ui.On<Form1>(form =>
                {
                    list = form.FolderList;
                    Assert.Equal("Files: 2", Ui.Get<Label>(form, "selection_label").Text);
                }));

            // In C# these literals are a single backslash for the root node and two backslashes
            // before each file name; for example, first.eml becomes \\first.eml under the root.
            Assert.Equal(new[] { "\\", "\\\\first.eml", "\\\\second.eml" }, list.Select(n => n.TreePath));
            // The root node has an empty rootPath, while each file node keeps its full path as
            // rootPath.
            Assert.Equal(new[] { "", first, second }, list.Select(n => n.rootPath));
        }
    }
}
