// How a bitmap is stretched into a rectangle, and SKCanvas.DrawBitmap with such a stretch, used by
// PhotoCroppingPage and PhotoCropperCanvasView.
using System;
using SkiaSharp;

namespace CountDown.Views.Custom
{
    public enum BitmapStretch
    {
        Uniform,
    }

    public static class BitmapExtensions
    {
        public static void DrawBitmap(this SKCanvas canvas, SKBitmap bitmap, SKRect dest, BitmapStretch stretch)
        {
            canvas.DrawBitmap(bitmap, GetStretchedRect(bitmap, dest, stretch));
        }

        // Uniform: as large as fits in dest, aspect ratio kept, centred.
        internal static SKRect GetStretchedRect(SKBitmap bitmap, SKRect dest, BitmapStretch stretch)
        {
            var scale = Math.Min(dest.Width / bitmap.Width, dest.Height / bitmap.Height);
            var width = bitmap.Width * scale;
            var height = bitmap.Height * scale;
            var left = dest.Left + (dest.Width - width) / 2;
            var top = dest.Top + (dest.Height - height) / 2;
            return new SKRect(left, top, left + width, top + height);
        }
    }
}
