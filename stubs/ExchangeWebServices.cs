// Stand-in for the EWS Managed API (Microsoft.Exchange.WebServices.Data), which is not served
// here, and for the Office 365 or Exchange server it talks to, which can't be had: only the
// members that Office365 calls. Nothing goes over the network. The mailboxes are folders on this
// machine: <root>/<host of the service Url>/<account>/, where the root is $EWS_MAILBOX_ROOT (by
// default ews-mailboxes in the temp folder). An account exists only where its folder holds a file
// "password"; every call fails for a missing account or a wrong password. A mail folder is a
// directory and a message a .eml file in it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
    public enum ExchangeVersion { Exchange2007_SP1, Exchange2010, Exchange2010_SP1, Exchange2010_SP2, Exchange2013, Exchange2013_SP1 }

    public enum WellKnownFolderName { MsgFolderRoot, Inbox }

    public enum MapiPropertyType { Integer }

    public class WebCredentials
    {
        public WebCredentials(string user, string password)
        {
            User = user;
            Password = password;
        }

        public string User { get; private set; }

        public string Password { get; private set; }
    }

    public class FolderView
    {
        public FolderView(int pageSize)
        {
            PageSize = pageSize;
        }

        public int PageSize { get; private set; }
    }

    public class FolderId
    {
        internal FolderId(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }
    }

    public class ExchangeService
    {
        public ExchangeService() : this(ExchangeVersion.Exchange2013_SP1)
        {
        }

        public ExchangeService(ExchangeVersion version)
        {
            RequestedServerVersion = version;
        }

        public ExchangeVersion RequestedServerVersion { get; private set; }

        public WebCredentials Credentials { get; set; }

        public Uri Url { get; set; }

        public bool UseDefaultCredentials { get; set; }

        /// <summary>The account's mailbox folder, once its password is checked.</summary>
        internal string SignIn()
        {
            string root = Environment.GetEnvironmentVariable("EWS_MAILBOX_ROOT");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Path.GetTempPath(), "ews-mailboxes");
            }
            string mailbox = Path.Combine(root, Url.Host, Credentials.User);
            string passwordFile = Path.Combine(mailbox, "password");
            if (!File.Exists(passwordFile))
            {
                throw new InvalidOperationException("The account " + Credentials.User + " does not exist on " + Url.Host + ".");
            }
            if (File.ReadAllText(passwordFile).TrimEnd('\r', '\n') != Credentials.Password)
            {
                throw new UnauthorizedAccessException("The password of " + Credentials.User + " is wrong.");
            }
            return mailbox;
        }

        internal string FolderPath(WellKnownFolderName name)
        {
            string mailbox = SignIn();
            return name == WellKnownFolderName.Inbox ? Directory.CreateDirectory(Path.Combine(mailbox, "Inbox")).FullName : mailbox;
        }

        public FindFoldersResults FindFolders(WellKnownFolderName parentFolderName, FolderView view)
        {
            return FindFolders(new FolderId(FolderPath(parentFolderName)), view);
        }

        public FindFoldersResults FindFolders(FolderId parentFolderId, FolderView view)
        {
            SignIn();
            return new FindFoldersResults(Directory.GetDirectories(parentFolderId.Path).Take(view.PageSize)
                .Select(path => new Folder(this) { DisplayName = Path.GetFileName(path), Id = new FolderId(path) }).ToList());
        }
    }

    public class FindFoldersResults : IEnumerable<Folder>
    {
        private readonly List<Folder> folders;

        internal FindFoldersResults(List<Folder> folders)
        {
            this.folders = folders;
        }

        public IEnumerator<Folder> GetEnumerator()
        {
            return folders.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Folder
    {
        private readonly ExchangeService service;

        public Folder(ExchangeService service)
        {
            this.service = service;
        }

        public FolderId Id { get; internal set; }

        public string DisplayName { get; set; }

        public string FolderClass { get; set; }

        public static Folder Bind(ExchangeService service, WellKnownFolderName name)
        {
            string path = service.FolderPath(name);
            return new Folder(service) { DisplayName = Path.GetFileName(path), Id = new FolderId(path) };
        }

        /// <summary>
        /// Creates the folder in the parent; a folder of that name is reused. The name is joined to
        /// the parent's path as it is, so a name that is itself a path names a folder below.
        /// </summary>
        public void Save(FolderId parentFolderId)
        {
            service.SignIn();
            Id = new FolderId(Directory.CreateDirectory(parentFolderId.Path + Path.DirectorySeparatorChar + DisplayName).FullName);
        }
    }

    public class MimeContent
    {
        public MimeContent(string characterSet, byte[] content)
        {
            CharacterSet = characterSet;
            Content = content;
        }

        public string CharacterSet { get; private set; }

        public byte[] Content { get; private set; }
    }

    public class ExtendedPropertyDefinition
    {
        public ExtendedPropertyDefinition(int tag, MapiPropertyType type)
        {
            Tag = tag;
            MapiType = type;
        }

        public int Tag { get; private set; }

        public MapiPropertyType MapiType { get; private set; }
    }

    public class EmailMessage
    {
        private readonly ExchangeService service;
        private readonly Dictionary<ExtendedPropertyDefinition, object> extendedProperties = new Dictionary<ExtendedPropertyDefinition, object>();

        public EmailMessage(ExchangeService service)
        {
            this.service = service;
        }

        public MimeContent MimeContent { get; set; }

        public void SetExtendedProperty(ExtendedPropertyDefinition definition, object value)
        {
            extendedProperties[definition] = value;
        }

        /// <summary>Writes the MIME content as a new .eml file in the folder.</summary>
        public void Save(FolderId parentFolderId)
        {
            service.SignIn();
            int number = Directory.GetFiles(parentFolderId.Path, "*.eml").Length + 1;
            while (File.Exists(Path.Combine(parentFolderId.Path, number.ToString("D6") + ".eml")))
            {
                number++;
            }
            File.WriteAllBytes(Path.Combine(parentFolderId.Path, number.ToString("D6") + ".eml"), MimeContent.Content);
        }
    }
}
