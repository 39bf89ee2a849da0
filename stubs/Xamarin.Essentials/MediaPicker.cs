// Stand-in for Xamarin.Essentials' MediaPicker (throws off a phone): the camera and the gallery
// hand back the picture at $PHONE_PHOTO; unset means the user cancelled (null).
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class MediaPicker
    {
        public static Task<FileResult> CapturePhotoAsync() => Task.FromResult(Photo());

        public static Task<FileResult> PickPhotoAsync() => Task.FromResult(Photo());

        static FileResult Photo()
        {
            var path = Environment.GetEnvironmentVariable("PHONE_PHOTO");
            return string.IsNullOrEmpty(path) ? null : new FileResult(path);
        }
    }

    public class FileResult
    {
        public FileResult(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }
}
