// Stand-in for Plugin.Media (not served here): picking a photo takes the newest picture in the device's gallery
// folder (CrossMedia.GalleryFolder, set by the host); an empty or missing gallery means the user cancelled (null).
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        /// <summary>Host hook: the folder that plays the phone's photo gallery.</summary>
        public static string GalleryFolder { get; set; }

        public static IMedia Current { get; } = new MediaImplementation();
    }

    class MediaImplementation : IMedia
    {
        static readonly string[] Pictures = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".webp" };

        public Task<bool> Initialize() => Task.FromResult(true);

        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            var folder = CrossMedia.GalleryFolder;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return Task.FromResult<MediaFile>(null);
            var newest = new DirectoryInfo(folder).GetFiles()
                .Where(f => Pictures.Contains(f.Extension.ToLowerInvariant()))
                .OrderByDescending(f => f.LastWriteTimeUtc)
                .FirstOrDefault();
            return Task.FromResult(newest == null ? null : new MediaFile(newest.FullName));
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public int CompressionQuality { get; set; } = 100;
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);
    }
}
