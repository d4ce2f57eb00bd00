using System.IO;
using System.Linq;
using System.Text;

namespace LanlaNia.Tests
{
    /// <summary>Mail sources made for the tests.</summary>
    static class Mail
    {
        public static string Eml(string subject, string body)
        {
            return "From: Alice <alice@example.test>\r\nTo: Bob <bob@example.test>\r\nDate: Mon, 07 Dec 2026 10:00:00 +0000\r\n"
                + (subject == null ? "" : "Subject: " + subject + "\r\n")
                + "MIME-Version: 1.0\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" + body + "\r\n";
        }

        public static string Mbox(params string[] subjects)
        {
            return string.Concat(subjects.Select((subject, i) => "From alice@example.test Mon Dec  7 10:00:00 2026\n" + Eml(subject, "Mbox body " + i + ".").Replace("\r\n", "\n") + "\n"));
        }

        /// <summary>
        /// A mail profile: prof/ holds two .eml files, an Outlook .msg, a text file and the mbox
        /// Inbox (its second message has no subject); prof/Inbox.sbd holds an .eml file and the
        /// mbox Work.
        /// </summary>
        public static string Profile()
        {
            string prof = Path.Combine(Ui.TempFolder(), "prof");
            Directory.CreateDirectory(Path.Combine(prof, "Inbox.sbd"));
            File.WriteAllText(Path.Combine(prof, "First note.eml"), Eml("First note", "Hello from the first note."));
            File.WriteAllText(Path.Combine(prof, "Second note.eml"), Eml("Second: report?", "Body of the second note."));
            File.WriteAllText(Path.Combine(prof, "readme.txt"), "not mail");
            File.WriteAllText(Path.Combine(prof, "Inbox"), Mbox("Mbox one", null, "Mbox three"));
            File.WriteAllText(Path.Combine(prof, "Inbox.sbd", "Sub note.eml"), Eml("Sub note", "In the subfolder."));
            File.WriteAllText(Path.Combine(prof, "Inbox.sbd", "Work"), Mbox("Work item"));
            using (MemoryStream eml = new MemoryStream(Encoding.UTF8.GetBytes(Eml("Outlook note", "Body of the outlook note."))))
            using (FileStream msg = File.Create(Path.Combine(prof, "Outlook note.msg")))
            {
                MsgKit.Converter.ConvertEmlToMsg(eml, msg);
            }
            return prof;
        }

        /// <summary>Two .eml files to pick one by one.</summary>
        public static string[] Files()
        {
            string folder = Ui.TempFolder();
            string[] files = { Path.Combine(folder, "first.eml"), Path.Combine(folder, "second.eml") };
            File.WriteAllText(files[0], Eml("First", "One."));
            File.WriteAllText(files[1], Eml("Second", "Two."));
            return files;
        }

        /// <summary>A folder of 200 subfolders with 20 .eml files each: a run that takes seconds.</summary>
        public static string Many()
        {
            string prof = Path.Combine(Ui.TempFolder(), "prof");
            for (int f = 0; f < 200; f++)
            {
                Directory.CreateDirectory(Path.Combine(prof, "folder" + f));
                for (int i = 0; i < 20; i++)
                {
                    File.WriteAllText(Path.Combine(prof, "folder" + f, "note" + i + ".eml"), Eml("Note " + i, "Body."));
                }
            }
            return prof;
        }

        /// <summary>A folder past the demo limits: 40 .eml files among 40 text files, and an mbox of 40 messages.</summary>
        public static string Large()
        {
            string prof = Path.Combine(Ui.TempFolder(), "prof");
            Directory.CreateDirectory(prof);
            for (int i = 0; i < 40; i++)
            {
                File.WriteAllText(Path.Combine(prof, "note" + i + ".eml"), Eml("Note " + i, "Body."));
                File.WriteAllText(Path.Combine(prof, "other" + i + ".txt"), "not mail");
            }
            File.WriteAllText(Path.Combine(prof, "Inbox"), Mbox(Enumerable.Range(0, 40).Select(i => "Mbox " + i).ToArray()));
            return prof;
        }
    }
}
