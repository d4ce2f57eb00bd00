// Stand-in for Aspose.Email, which needs a paid key and can't be had here: only the members
// that SaveData and Office365 call. Messages are read and written with MimeKit, Outlook .msg
// files are read with MsgReader and written with MsgKit. No served package writes PST, so the
// PersonalStorage here is a plain stand-in: a ZIP archive of folders holding .eml messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using MimeKit;

namespace Aspose.Email
{
    public enum MailMessageSaveType { EmlFormat, OutlookMessageFormatUnicode, HtmlFormat }

    public class SaveOptions
    {
        public MailMessageSaveType SaveType { get; private set; }

        public static SaveOptions CreateSaveOptions(MailMessageSaveType saveType)
        {
            return new SaveOptions { SaveType = saveType };
        }
    }

    public class MailMessage
    {
        internal MailMessage(MimeMessage mime)
        {
            Mime = mime;
        }

        internal MimeMessage Mime { get; private set; }

        public string Subject
        {
            get { return Mime.Subject ?? ""; }
        }

        public static MailMessage Load(string path)
        {
            if (Path.GetExtension(path).ToLower() != ".msg")
            {
                return new MailMessage(MimeMessage.Load(path));
            }
            using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(path))
            {
                MimeMessage mime = new MimeMessage();
                mime.Subject = msg.Subject ?? "";
                if (msg.Sender != null && !string.IsNullOrEmpty(msg.Sender.Email))
                {
                    mime.From.Add(new MailboxAddress(msg.Sender.DisplayName, msg.Sender.Email));
                }
                foreach (MsgReader.Outlook.Storage.Recipient recipient in msg.Recipients.Where(r => !string.IsNullOrEmpty(r.Email)))
                {
                    InternetAddressList list = recipient.Type == MsgReader.Outlook.RecipientType.Cc ? mime.Cc : recipient.Type == MsgReader.Outlook.RecipientType.Bcc ? mime.Bcc : mime.To;
                    list.Add(new MailboxAddress(recipient.DisplayName, recipient.Email));
                }
                if (msg.SentOn.HasValue)
                {
                    mime.Date = msg.SentOn.Value;
                }
                BodyBuilder body = new BodyBuilder { TextBody = msg.BodyText, HtmlBody = msg.BodyHtml };
                foreach (MsgReader.Outlook.Storage.Attachment attachment in msg.Attachments.OfType<MsgReader.Outlook.Storage.Attachment>())
                {
                    body.Attachments.Add(attachment.FileName, attachment.Data);
                }
                mime.Body = body.ToMessageBody();
                return new MailMessage(mime);
            }
        }

        public void Save(string path)
        {
            Mime.WriteTo(path);
        }
    }
}

namespace Aspose.Email.Mapi
{
    public enum MapiConversionOptions { UnicodeFormat }

    public class MapiMessage
    {
        private readonly MimeMessage mime;

        private MapiMessage(MimeMessage mime)
        {
            this.mime = mime;
        }

        public string Subject
        {
            get { return mime.Subject ?? ""; }
        }

        internal byte[] ToMime()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                mime.WriteTo(stream);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// options is ignored. The result wraps the same MimeMessage, while Aspose.Email builds a
        /// MAPI message in the requested format.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options)
        {
            return new MapiMessage(message.Mime);
        }

        /// <summary>Writes an Outlook MSG file.</summary>
        public void Save(string path)
        {
            using (MemoryStream eml = new MemoryStream(ToMime()))
            using (FileStream msg = File.Create(path))
            {
                MsgKit.Converter.ConvertEmlToMsg(eml, msg);
            }
        }

        public void Save(string path, SaveOptions options)
        {
            if (options.SaveType == MailMessageSaveType.EmlFormat)
            {
                File.WriteAllBytes(path, ToMime());
            }
            else if (options.SaveType == MailMessageSaveType.OutlookMessageFormatUnicode)
            {
                Save(path);
            }
            else
            {
                string body = mime.HtmlBody ?? "<pre>" + WebUtility.HtmlEncode(mime.TextBody ?? "") + "</pre>";
                string page = "<html>\n<head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(Subject) + "</title></head>\n<body>\n<p><b>From:</b> " + WebUtility.HtmlEncode(mime.From.ToString())
                    + "<br>\n<b>Sent:</b> " + mime.Date.ToString("R") + "<br>\n<b>To:</b> " + WebUtility.HtmlEncode(mime.To.ToString())
                    + "<br>\n<b>Subject:</b> " + WebUtility.HtmlEncode(Subject) + "</p>\n<hr>\n" + body + "\n</body>\n</html>\n";
                File.WriteAllText(path, page);
            }
        }
    }
}

namespace Aspose.Email.Storage.Mbox
{
    /// <summary>
    /// Reads the messages of an mbox one at a time. A stream that does not start with a "From "
    /// line is read as one message.
    /// </summary>
    public class MboxrdStorageReader
    {
        private readonly MimeParser parser;
        private readonly bool single;
        private bool done;

        public MboxrdStorageReader(Stream stream, bool leaveOpen)
        {
            byte[] start = new byte[5];
            int read = stream.Read(start, 0, start.Length);
            stream.Seek(-read, SeekOrigin.Current);
            single = Encoding.ASCII.GetString(start, 0, read) != "From ";
            parser = new MimeParser(stream, single ? MimeFormat.Entity : MimeFormat.Mbox);
        }

        public MailMessage ReadNextMessage()
        {
            if (done || parser.IsEndOfStream)
            {
                return null;
            }
            done = single;
            return new MailMessage(parser.ParseMessage());
        }
    }
}

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode }

    public enum StandardIpmFolder { DeletedItems, SentItems, Junk, Appointments, Contacts, Journal, Tasks }

    public class MessageStore
    {
        public string DisplayName { get; private set; }

        /// <summary>
        /// Only changes the name in memory. Save writes no store name, so it is lost once the file
        /// is written or reopened, whereas Aspose.Email renames the message store in the PST.
        /// </summary>
        public void ChangeDisplayName(string name)
        {
            DisplayName = name;
        }
    }

    public class FolderInfo
    {
        private readonly FolderInfo parent;
        private readonly List<FolderInfo> folders = new List<FolderInfo>();
        internal readonly List<byte[]> Messages = new List<byte[]>();

        internal FolderInfo(FolderInfo parent, string displayName)
        {
            this.parent = parent;
            DisplayName = displayName;
        }

        public string DisplayName { get; private set; }

        public IEnumerable<FolderInfo> EnumerateFolders()
        {
            return folders.ToList();
        }

        /// <summary>
        /// folderClass is ignored here, so no folder gets a container class, whereas Aspose.Email
        /// records it as the folder's class.
        /// </summary>
        public FolderInfo AddSubFolder(string name, string folderClass)
        {
            return AddSubFolder(name);
        }

        public FolderInfo AddSubFolder(string name)
        {
            if (string.IsNullOrEmpty(name) || folders.Any(f => f.DisplayName == name))
            {
                throw new ArgumentException("A folder needs a name that no other folder beside it has: '" + name + "'.");
            }
            FolderInfo folder = new FolderInfo(this, name);
            folders.Add(folder);
            return folder;
        }

        public void AddMessage(Mapi.MapiMessage message)
        {
            Messages.Add(message.ToMime());
        }

        public string RetrieveFullPath()
        {
            return parent == null ? "" : parent.RetrieveFullPath() + "\\" + DisplayName;
        }

        internal void Write(ZipArchive zip, string path)
        {
            zip.CreateEntry(path);
            for (int i = 0; i < Messages.Count; i++)
            {
                using (Stream entry = zip.CreateEntry(path + (i + 1).ToString("D6") + ".eml").Open())
                {
                    entry.Write(Messages[i], 0, Messages[i].Length);
                }
            }
            foreach (FolderInfo folder in folders)
            {
                folder.Write(zip, path + folder.DisplayName + "/");
            }
        }
    }

    /// <summary>
    /// The store is kept in memory and written to its file, a ZIP archive with an entry for each
    /// folder and each message, when it is disposed.
    /// </summary>
    public class PersonalStorage : IDisposable
    {
        private readonly string path;

        private PersonalStorage(string path)
        {
            this.path = path;
            Store = new MessageStore();
            RootFolder = new FolderInfo(null, "");
        }

        public MessageStore Store { get; private set; }

        public FolderInfo RootFolder { get; private set; }

        /// <summary>
        /// version is ignored. An empty ZIP archive is written at once instead of a Unicode PST.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            PersonalStorage storage = new PersonalStorage(path);
            storage.Save();
            return storage;
        }

        /// <summary>
        /// writable is ignored. The archive is read fully into memory and rewritten on Dispose
        /// either way, whereas Aspose.Email opens the file read-only when writable is false.
        /// </summary>
        public static PersonalStorage FromFile(string path, bool writable)
        {
            PersonalStorage storage = new PersonalStorage(path);
            using (ZipArchive zip = ZipFile.OpenRead(path))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string[] names = entry.FullName.Split('/');
                    FolderInfo folder = storage.RootFolder;
                    foreach (string name in names.Take(names.Length - 1).Where(n => n != ""))
                    {
                        folder = folder.EnumerateFolders().FirstOrDefault(f => f.DisplayName == name) ?? folder.AddSubFolder(name);
                    }
                    if (names.Last() != "")
                    {
                        using (Stream stream = entry.Open())
                        using (MemoryStream message = new MemoryStream())
                        {
                            stream.CopyTo(message);
                            folder.Messages.Add(message.ToArray());
                        }
                    }
                }
            }
            return storage;
        }

        /// <summary>
        /// The StandardIpmFolder kind is ignored and a plain subfolder of the root is made, whereas
        /// Aspose.Email creates the predefined folder of that kind.
        /// </summary>
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            return RootFolder.AddSubFolder(name);
        }

        private void Save()
        {
            using (ZipArchive zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create))
            {
                foreach (FolderInfo folder in RootFolder.EnumerateFolders())
                {
                    folder.Write(zip, folder.DisplayName + "/");
                }
            }
        }

        public void Dispose()
        {
            Save();
        }
    }
}
