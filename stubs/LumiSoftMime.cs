// Stand-in for LumiSoft.Net.Mime, which is not served here: only the members that
// SaveData.BuildMimeFile calls. Mime.ToFile writes the entity tree as a MIME file with MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LumiSoft.Net.Mime
{
    public enum MediaType_enum { Text_plain, Text_html, Application_octet_stream, Multipart_mixed }

    public enum ContentDisposition_enum { Attachment, Inline }

    public enum ContentTransferEncoding_enum { QuotedPrintable, Base64 }

    public class MailboxAddress
    {
        public MailboxAddress(string address) : this("", address)
        {
        }

        public MailboxAddress(string name, string address)
        {
            DisplayName = name;
            EmailAddress = address;
        }

        public string DisplayName { get; private set; }

        public string EmailAddress { get; private set; }
    }

    public class AddressList : List<MailboxAddress>
    {
    }

    public class MimeEntityCollection : List<MimeEntity>
    {
        public MimeEntity Add()
        {
            MimeEntity entity = new MimeEntity();
            base.Add(entity);
            return entity;
        }
    }

    public class MimeEntity
    {
        private byte[] data = new byte[0];

        public MimeEntity()
        {
            ChildEntities = new MimeEntityCollection();
        }

        public AddressList To { get; set; }

        public AddressList From { get; set; }

        public AddressList Cc { get; set; }

        public AddressList Bcc { get; set; }

        public DateTime Date { get; set; }

        public string Subject { get; set; }

        public MediaType_enum ContentType { get; set; }

        public ContentDisposition_enum ContentDisposition { get; set; }

        public ContentTransferEncoding_enum ContentTransferEncoding { get; set; }

        public string ContentDisposition_FileName { get; set; }

        public MimeEntityCollection ChildEntities { get; private set; }

        public string DataText
        {
            // This stub always decodes as UTF-8. LumiSoft decodes the text with the charset of the
            // entity's content type.
            get { return Encoding.UTF8.GetString(data); }
            set { data = Encoding.UTF8.GetBytes(value ?? ""); }
        }

        public void DataFromFile(string fileName)
        {
            data = File.ReadAllBytes(fileName);
        }

        internal MimeKit.MimeEntity ToMimeKit()
        {
            if (ContentType == MediaType_enum.Multipart_mixed)
            {
                MimeKit.Multipart multipart = new MimeKit.Multipart("mixed");
                foreach (MimeEntity child in ChildEntities)
                {
                    multipart.Add(child.ToMimeKit());
                }
                return multipart;
            }
            string[] type = ContentType == MediaType_enum.Text_plain ? new[] { "text", "plain" } : ContentType == MediaType_enum.Text_html ? new[] { "text", "html" } : new[] { "application", "octet-stream" };
            MimeKit.MimePart part = new MimeKit.MimePart(type[0], type[1]);
            if (type[0] == "text")
            {
                part.ContentType.Charset = "utf-8";
            }
            part.Content = new MimeKit.MimeContent(new MemoryStream(data));
            part.ContentTransferEncoding = ContentTransferEncoding == ContentTransferEncoding_enum.Base64 ? MimeKit.ContentEncoding.Base64 : MimeKit.ContentEncoding.QuotedPrintable;
            part.ContentDisposition = new MimeKit.ContentDisposition(ContentDisposition == ContentDisposition_enum.Attachment ? "attachment" : "inline");
            part.ContentDisposition.FileName = ContentDisposition_FileName;
            return part;
        }
    }

    public class Mime
    {
        public Mime()
        {
            MainEntity = new MimeEntity();
        }

        public MimeEntity MainEntity { get; private set; }

        public void ToFile(string fileName)
        {
            MimeKit.MimeMessage message = new MimeKit.MimeMessage();
            CopyAddresses(MainEntity.From, message.From);
            CopyAddresses(MainEntity.To, message.To);
            CopyAddresses(MainEntity.Cc, message.Cc);
            CopyAddresses(MainEntity.Bcc, message.Bcc);
            if (MainEntity.Date != default(DateTime))
            {
                message.Date = MainEntity.Date;
            }
            message.Subject = MainEntity.Subject ?? "";
            message.Body = MainEntity.ToMimeKit();
            message.WriteTo(fileName);
        }

        private static void CopyAddresses(AddressList addresses, MimeKit.InternetAddressList list)
        {
            foreach (MailboxAddress address in addresses ?? new AddressList())
            {
                list.Add(new MimeKit.MailboxAddress(address.DisplayName, address.EmailAddress));
            }
        }
    }
}
