// Stand-in for Xamarin.Essentials' MediaPicker, FileResult and Email. The camera waits for the picture
// file the person names in the host (StandIn.TakePhoto); e-mail copies its attachments to the output folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileBase
    {
        public FileBase(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string FileName { get; set; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath) : base(fullPath)
        {
        }
    }

    public class MediaPickerOptions
    {
        public string Title { get; set; }
    }

    public static class MediaPicker
    {
        /// <summary>
        /// Always true in this stub, whereas Xamarin.Essentials reports whether the device can take
        /// photos.
        /// </summary>
        public static bool IsCaptureSupported => true;

        public static async Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null)
        {
            var path = await StandIn.OpenCamera();
            return string.IsNullOrEmpty(path) ? null : new FileResult(Path.GetFullPath(path));
        }
    }

    public class EmailAttachment : FileBase
    {
        public EmailAttachment(string fullPath) : base(fullPath)
        {
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; } = new List<string>();

        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public static class Email
    {
        /// <summary>
        /// Xamarin.Essentials opens the platform mail composer; this stub sends nothing, and an
        /// attachment overwrites any file of the same name already in the output folder.
        /// </summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            var folder = StandIn.Folder(StandIn.OutputDirectory);
            foreach (var attachment in message.Attachments)
                File.Copy(attachment.FullPath, Path.Combine(folder, attachment.FileName), true);
            StandIn.Report($"e-mail to {string.Join(", ", message.To ?? new List<string>())}: \"{message.Subject}\" {message.Body} "
                + $"[{string.Join(", ", message.Attachments.Select(a => a.FileName))}]");
            return Task.CompletedTask;
        }
    }
}
