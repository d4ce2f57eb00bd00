/*
 * Runs the Office365 upload form against a mailbox store kept in a local folder and checks which
 * messages arrive where. Mailbox clears the program's temp folder, points EWS_MAILBOX_ROOT at a
 * fresh root, and creates root\host\account with a password file. SignIn fills in the form and
 * presses logon. Upload adds the answer to the progress dialog and the check of the success label.
 * Subjects reads the stored .eml files back so the tests can compare sorted subject lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MimeKit;
using Xunit;

namespace LanlaNia.Tests
{
    public class Office365Tests
    {
        const string Account = "user@example.test";

        /// <summary>A mailbox store on this machine with one account, as the README says to make one.</summary>
        static string Mailbox(string host)
        {
            string root = Ui.TempFolder();
            // A fresh machine has no temp folder for the mbox messages yet.
            if (Directory.Exists(Path.Combine(Path.GetTempPath(), "KTC")))
            {
                Directory.Delete(Path.Combine(Path.GetTempPath(), "KTC"), true);
            }
            // The variable is process-wide, so a later call of Mailbox replaces the root that an
            // earlier call set.
            Environment.SetEnvironmentVariable("EWS_MAILBOX_ROOT", root);
            string mailbox = Path.Combine(root, host, Account);
            Directory.CreateDirectory(mailbox);
            File.WriteAllText(Path.Combine(mailbox, "password"), "secret\n");
            return mailbox;
        }

        static Func<bool> OpenOffice365()
        {
            return Ui.On<Form1>(form => Ui.Click(form, "office365_button_Click"));
        }

        /// <summary>Fills in the sign-in and presses the button; with no server, as Office 365.</summary>
        static Func<bool> SignIn(string account, string password, string server = null)
        {
            return Ui.On<Office365>(office365 =>
            {
                // A null server ticks rbn_office365 and leaves the server box empty; any other
                // value, even an empty string, ticks rbn_exchange.
                Ui.Get<RadioButton>(office365, server == null ? "rbn_office365" : "rbn_exchange").Checked = true;
                Ui.Get<TextBox>(office365, "txt_exchangeserver").Text = server ?? "";
                Ui.Get<TextBox>(office365, "txt_accountname").Text = account;
                Ui.Get<TextBox>(office365, "txt_password").Text = password;
                Ui.Click(office365, "btn_exchange_logon_Click");
            });
        }

        /// <summary>
        /// Upload is three steps in order: sign in, confirm the progress dialog with OK, then check
        /// that the connection label shows success_5.
        /// </summary>
        static IEnumerable<Func<bool>> Upload(string account, string password, string server = null)
        {
            yield return SignIn(account, password, server);
            yield return Ui.Answer(DialogResult.OK, Dict.progress_c1);
            yield return Ui.On<Office365>(office365 => Assert.Equal(Dict.success_5, Ui.Get<Label>(office365, "lb_connection").Text));
        }

        /// <summary>The subjects of the messages in a mailbox folder; an Outlook .msg file is uploaded as it is.</summary>
        static string[] Subjects(string folder)
        {
            // A file whose first byte is 0xD0 is reported as "(msg)" and is not parsed. Any other
            // file is loaded with MimeKit, and a missing subject becomes the empty string, so that
            // string sorts first.
            return Directory.GetFiles(folder, "*.eml").Select(f => File.ReadAllBytes(f)[0] == 0xD0 ? "(msg)" : MimeMessage.Load(f).Subject ?? "").OrderBy(s => s).ToArray();
        }

        [Fact]
        public void Office365UploadsEachTickedFolderIntoAMailboxFolderOfTheSamePathAndReusesItNextTime()
        {
            string prof = Mail.Profile();
            string mailbox = Mailbox("outlook.office365.com");
            // Upload runs twice in one session, so each message should be stored twice.
            Ui.Program(Ui.Choose(prof, true), new[] { OpenOffice365() }.Concat(Upload(Account, "secret")).Concat(Upload(Account, "secret"))
                .Concat(new[] { Ui.On<Office365>(office365 => office365.Close()) }).ToArray());

            // Every message appears twice: the .msg stays unparsed, and readme.txt is not uploaded
            // at all.
            Assert.Equal(new[] { "(msg)", "(msg)", "First note", "First note", "Second: report?", "Second: report?" }, Subjects(Path.Combine(mailbox, "prof")));
            // The mbox message without a subject yields the empty string, listed first.
            Assert.Equal(new[] { "", "", "Mbox one", "Mbox one", "Mbox three", "Mbox three" }, Subjects(Path.Combine(mailbox, "prof", "Inbox")));
            Assert.Equal(new[] { "Sub note", "Sub note" }, Subjects(Path.Combine(mailbox, "prof", "Inbox.sbd")));
            Assert.Equal(new[] { "Work item", "Work item" }, Subjects(Path.Combine(mailbox, "prof", "Inbox.sbd", "Work")));
            // Only two subfolders exist after two runs, so the second upload put its mail into the
            // folders the first run made instead of creating new ones.
            Assert.Equal(new[] { "Inbox", "Inbox.sbd" }, Directory.GetDirectories(Path.Combine(mailbox, "prof")).Select(Path.GetFileName).OrderBy(s => s));
        }

        // Picked files sit under the tree's root, so they land in the mailbox's own folder.
        [Fact]
        public void ExchangeUploadsPickedFilesToThatServersMailbox()
        {
            string mailbox = Mailbox("mail.example.test");
            Ui.Program(Ui.Choose(null, false, Mail.Files()), new[] { OpenOffice365() }.Concat(Upload(Account, "secret", "mail.example.test"))
                .Concat(new[] { Ui.On<Office365>(office365 => office365.Close()) }).ToArray());

            Assert.Equal(new[] { "First", "Second" }, Subjects(mailbox));
        }

        // The temp folder can't be made while a file stands in its place, and a message can't be
        // saved while a folder has its name: each failure is shown and the form is given back.
        [Fact]
        public void UploadFailuresAreShownAndTheFormIsGivenBack()
        {
            string mailbox = Mailbox("outlook.office365.com");
            string temp = Path.Combine(Path.GetTempPath(), "KTC");
            File.WriteAllText(temp, "");
            // The finally block removes the blocking file even when a step fails.
            try
            {
                Ui.Program(Ui.Choose(null, false, Mail.Files()),
                    OpenOffice365(),
                    SignIn(Account, "secret"),
                    Ui.Answer(DialogResult.OK, text => Assert.Contains("KTC", text)),
                    Ui.On<Office365>(office365 =>
                    {
                        // After the first failure, the logon box and the quit button are enabled
                        // again and panel1 is hidden.
                        Assert.True(Ui.Get<GroupBox>(office365, "gb_logon").Enabled && Ui.Get<Button>(office365, "btn_quit").Enabled);
                        Assert.False(Ui.Get<Panel>(office365, "panel1").Visible);
                        File.Delete(temp);
                        // Removing the file lets the temp folder be made, while a directory now
                        // takes the name 000001.eml in the account folder.
                        Directory.CreateDirectory(Path.Combine(mailbox, "000001.eml"));
                    }),
                    SignIn(Account, "secret"),
                    Ui.Answer(DialogResult.OK, text => Assert.Contains("000001.eml", text)),
                    Ui.Answer(DialogResult.OK, text => Assert.Contains("000001.eml", text)),
                    Ui.Answer(DialogResult.OK, Dict.progress_c1),
                    Ui.On<Office365>(office365 => office365.Close()));
            }
            finally
            {
                if (File.Exists(temp))
                {
                    File.Delete(temp);
                }
            }

            // GetFiles lists only files, so the 000001.eml directory is not counted and the result
            // shows that no message was saved.
            Assert.Empty(Directory.GetFiles(mailbox, "*.eml"));
        }

        [Fact]
        public void SignInMistakesAreNamedAndNothingIsUploaded()
        {
            string mailbox = Mailbox("outlook.office365.com");
            Mailbox("mail.example.test");
            string failed = Dict.worry_6 + "{0}" + Dict.worry_7;
            // Each mistake brings two dialogs, the second one being error_8. The account "user"
            // has no '@' and gets error_8 twice. An empty non-null server ticks rbn_exchange and
            // gets error_5.
            Ui.Program(Ui.Choose(Mail.Profile(), true),
                OpenOffice365(),
                SignIn("", "secret"),
                Ui.Answer(DialogResult.OK, Dict.oauth_failed),
                Ui.Answer(DialogResult.OK, Dict.error_8),
                SignIn(Account, ""),
                Ui.Answer(DialogResult.OK, Dict.error_4),
                Ui.Answer(DialogResult.OK, Dict.error_8),
                SignIn("user", "secret"),
                Ui.Answer(DialogResult.OK, Dict.error_8),
                Ui.Answer(DialogResult.OK, Dict.error_8),
                SignIn(Account, "wrong"),
                Ui.Answer(DialogResult.OK, string.Format(failed, Account)),
                Ui.Answer(DialogResult.OK, Dict.error_8),
                Ui.On<Office365>(office365 => Assert.Equal(Dict.worry_5, Ui.Get<Label>(office365, "lb_connection").Text)),
                SignIn("nobody@example.test", "secret"),
                Ui.Answer(DialogResult.OK, string.Format(failed, "nobody@example.test")),
                Ui.Answer(DialogResult.OK, Dict.error_8),
                SignIn(Account, "secret", ""),
                Ui.Answer(DialogResult.OK, Dict.error_5),
                Ui.Answer(DialogResult.OK, Dict.error_8),
                SignIn(Account, "wrong", "mail.example.test"),
                Ui.Answer(DialogResult.OK, string.Format(failed, Account)),
                Ui.Answer(DialogResult.OK, Dict.error_8),
                Ui.On<Office365>(office365 => office365.Close()));

            Assert.Equal(new[] { "password" }, Directory.GetFileSystemEntries(mailbox).Select(Path.GetFileName));
        }

        [Fact]
        public void DemoModeUploadsAFoldersFirstThirtyFilesAndThirtyOneMessagesAnMbox()
        {
            string prof = Mail.Large();
            string mailbox = Mailbox("outlook.office365.com");
            Ui.Program(Ui.Choose(prof, false), new[] { OpenOffice365() }.Concat(Upload(Account, "secret"))
                .Concat(new[] { Ui.On<Office365>(office365 => office365.Close()) }).ToArray());

            // Directory listing order decides which 30 of the 80 files are taken, so the expected
            // count is worked out from that same order instead of being fixed.
            Assert.Equal(Directory.GetFiles(prof).Take(30).Count(f => f.EndsWith(".eml")), Subjects(Path.Combine(mailbox, "prof")).Length);
            // The 40-message mbox yields exactly Mbox 0 through Mbox 30, which is 31 messages,
            // compared after sorting as strings.
            Assert.Equal(Enumerable.Range(0, 31).Select(i => "Mbox " + i).OrderBy(s => s), Subjects(Path.Combine(mailbox, "prof", "Inbox")));
        }
    }
}
