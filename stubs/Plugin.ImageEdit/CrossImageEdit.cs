// Stand-in for the Plugin.ImageEdit package (not served): decodes a picture and rotates,
// resizes and encodes it as PNG with SkiaSharp.
using System;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace Plugin.ImageEdit
{
    public static class CrossImageEdit
    {
        public static IImageEdit Current { get; } = new SkiaImageEdit();
    }

    public interface IImageEdit
    {
        Task<IEditableImage> CreateImageAsync(Stream stream);
    }

    public interface IEditableImage
    {
        IEditableImage Rotate(float degrees);
        IEditableImage Resize(int maxLength);
        byte[] ToPng();
    }

    class SkiaImageEdit : IImageEdit
    {
        public Task<IEditableImage> CreateImageAsync(Stream stream)
        {
            var bitmap = SKBitmap.Decode(stream) ?? throw new ArgumentException("The stream holds no picture.");
            return Task.FromResult<IEditableImage>(new EditableImage(bitmap));
        }
    }

    class EditableImage : IEditableImage
    {
        SKBitmap bitmap;

        public EditableImage(SKBitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        // Clockwise; the picture grows to hold the rotated corners (90 swaps width and height).
        public IEditableImage Rotate(float degrees)
        {
            var radians = degrees * Math.PI / 180;
            var cos = Math.Abs(Math.Cos(radians));
            var sin = Math.Abs(Math.Sin(radians));
            var rotated = new SKBitmap(
                (int)Math.Round(bitmap.Width * cos + bitmap.Height * sin),
                (int)Math.Round(bitmap.Width * sin + bitmap.Height * cos));
            using (var canvas = new SKCanvas(rotated))
            {
                canvas.Translate(rotated.Width / 2f, rotated.Height / 2f);
                canvas.RotateDegrees(degrees);
                canvas.DrawBitmap(bitmap, -bitmap.Width / 2f, -bitmap.Height / 2f);
            }
            Replace(rotated);
            return this;
        }

        // The longer side becomes maxLength, keeping the aspect ratio.
        public IEditableImage Resize(int maxLength)
        {
            var scale = (double)maxLength / Math.Max(bitmap.Width, bitmap.Height);
            var info = new SKImageInfo(
                Math.Max(1, (int)Math.Round(bitmap.Width * scale)),
                Math.Max(1, (int)Math.Round(bitmap.Height * scale)));
            Replace(bitmap.Resize(info, SKFilterQuality.High));
            return this;
        }

        public byte[] ToPng()
        {
            using (var image = SKImage.FromBitmap(bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
            {
                return data.ToArray();
            }
        }

        void Replace(SKBitmap next)
        {
            bitmap.Dispose();
            bitmap = next;
        }
    }
}
