/*
 * Runs the SaveData export form on sample mail and checks the output it writes. InSaveData wraps
 * the steps: it opens SaveData from the main window, waits for checkable tree nodes, runs the
 * given steps, and closes the form. Browse picks the destination. Convert ticks a format radio
 * button, starts the run, and answers the demo question and the closing message. ReadPst reads a
 * .pst as a zip of MIME messages grouped by folder. Single finds the one matching file inside the
 * single stamped subfolder in the destination.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace LanlaNia.Tests
{
    public class SaveDataTests
    {
        const string DemoQuestion = "This software may run in demo mode based on limitations imposed by product developer. If you purchase this software, you can avail all benefits of this software.\r\nDo you want to proceed in demo mode?";

        /// <summary>Opens SaveData from the main window, waits for its tree, runs the steps and closes it.</summary>
        static Func<bool>[] InSaveData(params IEnumerable<Func<bool>>[] steps)
        {
            return new[]
            {
                Ui.On<Form1>(form => Ui.Click(form, "save_button_Click")),
                Ui.Until(() => Ui.Open<SaveData>() != null && Ui.Get<List<TreeNode>>(Ui.Open<SaveData>(), "checkableNodes").Count > 0),
            }.Concat(steps.SelectMany(s => s)).Concat(new[] { Ui.On<SaveData>(saveData => saveData.Close()) }).ToArray();
        }

        static IEnumerable<Func<bool>> Browse(string folder)
        {
            yield return Ui.On<SaveData>(saveData => Ui.Click(saveData, "browseSaveFolder"));
            yield return Ui.Pick(folder);
        }

        static IEnumerable<Func<bool>> Convert(string radio)
        {
            yield return Ui.On<SaveData>(saveData =>
            {
                Ui.Get<RadioButton>(saveData, radio).Checked = true;
                Ui.Click(saveData, "btnConvert_Click");
            });
            // Yes to the demo question lets the run go on, and OK answers the message shown when
            // it ends.
            yield return Ui.Answer(DialogResult.Yes, DemoQuestion);
            yield return Ui.Answer(DialogResult.OK, "Thank you for using this software");
        }

        /// <summary>The subjects of the messages in each folder of a .pst the program wrote.</summary>
        static Dictionary<string, string[]> ReadPst(string path)
        {
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                // An entry's folder is its name up to the last '/'; for example, prof\Inbox/1.eml
                // would go under prof\Inbox. Entries with an empty Name are folder entries and are
                // dropped, so a folder with no messages maps to an empty array.
                return zip.Entries.GroupBy(e => e.FullName.Substring(0, e.FullName.LastIndexOf('/')))
                    .ToDictionary(g => g.Key, g => g.Where(e => e.Name != "").Select(e => MimeMessage.Load(e.Open()).Subject ?? "").OrderBy(s => s).ToArray());
            }
        }

        static string Single(string folder, string pattern)
        {
            // Single throws unless the destination holds exactly one subfolder, and that subfolder
            // holds exactly one match, so the call also checks that one file was written.
            return Directory.GetFiles(Directory.GetDirectories(folder).Single(), pattern).Single();
        }

        // Form1 types the entries of a chosen folder with Product.profile_type, and SaveData imports
        // entries of that type as folders: the folders below are only there while both agree.
        [Fact]
        public void SaveAsPstWritesAFolderPerTickedSourceAndASecondRunAnotherFile()
        {
            string prof = Mail.Profile();
            string output = Ui.TempFolder();
            // The two Convert steps run the export twice in one SaveData session, and both runs
            // write into the same stamped subfolder.
            Ui.Program(Ui.Choose(prof, true), InSaveData(Browse(output), Convert("rbPst"), Convert("rbPst")));

            string stamped = Directory.GetDirectories(output).Single();
            Assert.Equal(2, Directory.GetFiles(stamped, "*.pst").Length);
            Dictionary<string, string[]> pst = ReadPst(Path.Combine(stamped, "Thunderbird Profile.pst"));
            // Here the .msg source is read as a message, so its subject appears among the others.
            Assert.Equal(new[] { "First note", "Outlook note", "Second: report?" }, pst["prof"]);
            Assert.Equal(new[] { "", "Mbox one", "Mbox three" }, pst["prof\\Inbox"]);
            Assert.Equal(new[] { "Sub note" }, pst["prof\\Inbox.sbd"]);
            Assert.Equal(new[] { "Work item" }, pst["prof\\Inbox.sbd\\Work"]);
            // The mbox files are closed again: nothing else holds them open.
            File.Open(Path.Combine(prof, "Inbox"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            File.Open(Path.Combine(prof, "Inbox.sbd", "Work"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Theory]
        [InlineData("rbMsg", ".msg")]
        [InlineData("rbMsgUnicode", ".msg")]
        [InlineData("rbMsgu", ".msg")]
        [InlineData("rbEml", ".eml")]
        [InlineData("rbHtml", ".html")]
        public void EachFileFormatWritesAFilePerMessageNamedAfterItsSubject(string radio, string extension)
        {
            string prof = Mail.Profile();
            string output = Ui.TempFolder();
            Ui.Program(Ui.Choose(prof, true), InSaveData(Browse(output), Convert(radio)));

            string stamped = Directory.GetDirectories(output).Single();
            // The folder prof\Inbox becomes a single folder named profInbox. The message without a
            // subject is written as a bare extension, such as .eml, whose name without the
            // extension is empty.
            Assert.Equal(new[] { "", "Mbox one", "Mbox three" }, Directory.GetFiles(Path.Combine(stamped, "profInbox")).Select(Path.GetFileNameWithoutExtension).OrderBy(s => s));
            // The subject "Second: report?" becomes the file name "Second  report" with two
            // spaces, because the colon and the question mark do not survive in the name.
            Assert.Equal(new[] { "First note", "Outlook note", "Second  report" }.Select(s => s + extension), Directory.GetFiles(Path.Combine(stamped, "prof")).Select(Path.GetFileName).OrderBy(s => s));
            string file = Path.Combine(stamped, "prof", "Outlook note" + extension);
            // The note from the .msg source is checked with each format's own reader: MsgReader
            // for .msg, MimeKit for .eml, and plain text for .html.
            if (extension == ".msg")
            {
                using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(file))
                {
                    Assert.Equal("Outlook note", msg.Subject);
                    Assert.Contains("Body of the outlook note.", msg.BodyText);
                }
            }
            else if (extension == ".eml")
            {
                Assert.Equal("Body of the outlook note.", MimeMessage.Load(file).TextBody.Trim());
            }
            else
            {
                string page = File.ReadAllText(file);
                Assert.Contains("<title>Outlook note</title>", page);
                Assert.Contains("Body of the outlook note.", page);
            }
        }

        // A destination removed after it was chosen makes the run fail: the failure is shown and
        // the form can be used again.
        [Fact]
        public void ConvertWithNoDestinationAsksForOneAndAFailedRunIsShown()
        {
            string output = Ui.TempFolder();
            // With no destination picked, Convert only prompts for one and leaves the button
            // enabled.
            Ui.Program(Ui.Choose(Mail.Profile(), true), InSaveData(new[]
            {
                Ui.On<SaveData>(saveData => Ui.Click(saveData, "btnConvert_Click")),
                Ui.Answer(DialogResult.OK, "Please select destination folder."),
                Ui.On<SaveData>(saveData => Assert.True(Ui.Get<Button>(saveData, "btnConvert").Enabled)),
            }, Browse(output), new[]
            {
                Ui.On<SaveData>(saveData =>
                {
                    // Picking the destination already made the one subfolder in it; deleting that
                    // subfolder is what makes this run fail.
                    Directory.Delete(Directory.GetDirectories(output).Single());
                    Ui.Click(saveData, "btnConvert_Click");
                }),
                Ui.Answer(DialogResult.Yes, DemoQuestion),
                Ui.Answer(DialogResult.OK, text => Assert.Contains("Thunderbird Profile.pst", text)),
                Ui.On<SaveData>(saveData =>
                {
                    Assert.True(Ui.Get<Button>(saveData, "btnConvert").Enabled);
                    Assert.False(Ui.Get<Panel>(saveData, "MainPanel").Visible);
                }),
            }));
        }

        [Fact]
        public void AnUntickedFolderAndItsChildrenAreLeftOut()
        {
            string prof = Mail.Profile();
            string output = Ui.TempFolder();
            Ui.Program(Ui.Choose(prof, true), InSaveData(new[]
            {
                Ui.On<SaveData>(saveData => Ui.Get<List<TreeNode>>(saveData, "checkableNodes").Single(n => n.Text == "Inbox.sbd").Checked = false),
            }, Browse(output), Convert("rbPst")));

            Dictionary<string, string[]> pst = ReadPst(Single(output, "*.pst"));
            Assert.Contains("prof\\Inbox", pst.Keys);
            Assert.DoesNotContain("prof\\Inbox.sbd", pst.Keys);
            Assert.DoesNotContain("prof\\Inbox.sbd\\Work", pst.Keys);
        }

        // Yes stops the run, which writes nothing more once the form is closed.
        [Fact]
        public void CancelWhileConvertingAsksAndOnYesStopsTheRunAndCloses()
        {
            const string Question = "The process is in progress! Do you want to stop the process?";
            string output = Ui.TempFolder();
            DateTime closed = DateTime.MaxValue;
            int written = 0;
            // Counts the .eml files under the destination at any depth, that is, the messages
            // written so far.
            Func<int> count = () => Directory.GetFiles(output, "*.eml", SearchOption.AllDirectories).Length;
            // Mail.Many gives 200 folders of 20 notes each, so the cancel click arrives while the
            // run is still going.
            Ui.Program(Ui.Choose(Mail.Many(), true),
                Ui.On<Form1>(form => Ui.Click(form, "save_button_Click")),
                Ui.Until(() => Ui.Open<SaveData>() != null && Ui.Get<List<TreeNode>>(Ui.Open<SaveData>(), "checkableNodes").Count > 0),
                Ui.On<SaveData>(saveData => Ui.Click(saveData, "browseSaveFolder")),
                Ui.Pick(output),
                Ui.On<SaveData>(saveData =>
                {
                    Ui.Get<RadioButton>(saveData, "rbEml").Checked = true;
                    Ui.Click(saveData, "btnConvert_Click");
                }),
                Ui.Answer(DialogResult.Yes, DemoQuestion),
                Ui.On<SaveData>(saveData => Ui.Click(saveData, "btnCancel_Click")),
                Ui.Answer(DialogResult.No, Question),
                Ui.On<SaveData>(saveData => Ui.Click(saveData, "btnCancel_Click")),
                Ui.Answer(DialogResult.Yes, Question),
                Ui.Until(() => Ui.Open<SaveData>() == null && (closed = DateTime.Now) != DateTime.MaxValue),
                Ui.Until(() => DateTime.Now > closed.AddSeconds(1) && (written = count()) >= 0),
                Ui.Until(() => DateTime.Now > closed.AddSeconds(3)));

            // An equal count three seconds after closing proves nothing was written after the
            // first second.
            Assert.Equal(written, count());
            // At least one file and at most 200 × 20 − 1 = 3999 files means the run started and
            // was stopped before it finished.
            Assert.InRange(written, 1, 200 * 20 - 1);
        }

        [Fact]
        public void DemoModeTakesTheMailAmongAFoldersFirstThirtyFilesAndThirtyOneMessagesAnMbox()
        {
            string prof = Mail.Large();
            string output = Ui.TempFolder();
            Ui.Program(Ui.Choose(prof, false), InSaveData(Browse(output), Convert("rbPst")));

            Dictionary<string, string[]> pst = ReadPst(Single(output, "*.pst"));
            // Mail.Large mixes 40 .eml files with 40 text files; demo mode takes the first 30
            // files in listing order, and the expected count of mail among them comes from that
            // same order.
            Assert.Equal(Directory.GetFiles(prof).Take(30).Count(f => f.EndsWith(".eml")), pst["prof"].Length);
            Assert.Equal(Enumerable.Range(0, 31).Select(i => "Mbox " + i).OrderBy(s => s), pst["prof\\Inbox"]);
        }

        [Fact]
        public void PickedFilesAreEachReadAsOneMessage()
        {
            string output = Ui.TempFolder();
            Ui.Program(Ui.Choose(null, false, Mail.Files()), InSaveData(Browse(output), Convert("rbPst")));

            // Both picked files sit in one .pst folder under the key named here, each read as a
            // single message.
            Assert.Equal(new[] { "First", "Second" }, ReadPst(Single(output, "*.pst"))["Thunderbird"]);
        }
    }
}
