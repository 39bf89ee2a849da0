// Shows the photo at PhotoPath fitted in the view, with a crop rectangle whose corners are dragged
// by touch; CroppedBitmap is the part of the photo inside the rectangle.
using System;
using System.IO;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace CountDown.Views.Custom
{
    public class PhotoCropperCanvasView : SKCanvasView
    {
        // How near (in view units) a press must land to a corner to grab it.
        const float TouchRadius = 40;
        // The smallest side (in photo pixels) the crop rectangle keeps.
        const float MinimumSize = 10;

        public static readonly BindableProperty PhotoPathProperty =
            BindableProperty.Create(nameof(PhotoPath), typeof(string), typeof(PhotoCropperCanvasView), null,
                propertyChanged: (bindable, oldValue, newValue) => ((PhotoCropperCanvasView)bindable).LoadPhoto());

        SKBitmap bitmap;
        SKRect cropRect;
        // Where the photo was last painted, in view units.
        SKRect photoRect;
        // 0 top-left, 1 top-right, 2 bottom-right, 3 bottom-left; -1 while no corner is dragged.
        int draggedCorner = -1;
        SKPoint dragOffset;

        public PhotoCropperCanvasView()
        {
            EnableTouchEvents = true;
            PaintSurface += OnPaintSurface;
            Touch += OnTouch;
        }

        // A bare file name in the app data folder or a full path.
        public string PhotoPath
        {
            get => (string)GetValue(PhotoPathProperty);
            set => SetValue(PhotoPathProperty, value);
        }

        public SKBitmap CroppedBitmap
        {
            get
            {
                if (bitmap == null)
                {
                    return null;
                }

                var source = SKRectI.Round(cropRect);
                var cropped = new SKBitmap(source.Width, source.Height);
                using (var canvas = new SKCanvas(cropped))
                {
                    canvas.DrawBitmap(bitmap, source, new SKRect(0, 0, source.Width, source.Height));
                }
                return cropped;
            }
        }

        void LoadPhoto()
        {
            bitmap?.Dispose();
            bitmap = string.IsNullOrEmpty(PhotoPath)
                ? null
                : SKBitmap.Decode(Path.Combine(FileSystem.AppDataDirectory, PhotoPath));
            // The crop rectangle starts as the middle of the photo: half its width and half its height.
            cropRect = bitmap == null
                ? SKRect.Empty
                : new SKRect(bitmap.Width / 4f, bitmap.Height / 4f, bitmap.Width * 3 / 4f, bitmap.Height * 3 / 4f);
            InvalidateSurface();
        }

        void OnPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            var canvas = args.Surface.Canvas;
            canvas.Clear();
            if (bitmap == null)
            {
                return;
            }

            photoRect = BitmapExtensions.GetStretchedRect(bitmap, args.Info.Rect, BitmapStretch.Uniform);
            canvas.DrawBitmap(bitmap, photoRect);

            var scale = photoRect.Width / bitmap.Width;
            var outline = new SKRect(
                photoRect.Left + cropRect.Left * scale, photoRect.Top + cropRect.Top * scale,
                photoRect.Left + cropRect.Right * scale, photoRect.Top + cropRect.Bottom * scale);
            using (var paint = new SKPaint { Style = SKPaintStyle.Stroke, Color = SKColors.White, StrokeWidth = 3 })
            {
                canvas.DrawRect(outline, paint);
            }
        }

        void OnTouch(object sender, SKTouchEventArgs args)
        {
            if (bitmap == null || photoRect.IsEmpty)
            {
                return;
            }

            // The touch in photo pixels, through the fit used for painting.
            var scale = photoRect.Width / bitmap.Width;
            var point = new SKPoint((args.Location.X - photoRect.Left) / scale, (args.Location.Y - photoRect.Top) / scale);
            switch (args.ActionType)
            {
                case SKTouchAction.Pressed:
                    var corners = new[]
                    {
                        new SKPoint(cropRect.Left, cropRect.Top), new SKPoint(cropRect.Right, cropRect.Top),
                        new SKPoint(cropRect.Right, cropRect.Bottom), new SKPoint(cropRect.Left, cropRect.Bottom),
                    };
                    draggedCorner = Array.FindIndex(corners, corner => SKPoint.Distance(corner, point) * scale <= TouchRadius);
                    dragOffset = draggedCorner < 0 ? SKPoint.Empty : corners[draggedCorner] - point;
                    break;
                case SKTouchAction.Moved when draggedCorner >= 0:
                    MoveCorner(point + dragOffset);
                    InvalidateSurface();
                    break;
                case SKTouchAction.Released:
                case SKTouchAction.Cancelled:
                    draggedCorner = -1;
                    break;
            }
            args.Handled = true;
        }

        // The dragged corner follows the touch, inside the photo and without passing the other sides.
        void MoveCorner(SKPoint point)
        {
            var x = Math.Max(0, Math.Min(bitmap.Width, point.X));
            var y = Math.Max(0, Math.Min(bitmap.Height, point.Y));
            if (draggedCorner == 0 || draggedCorner == 3)
            {
                cropRect.Left = Math.Min(x, cropRect.Right - MinimumSize);
            }
            else
            {
                cropRect.Right = Math.Max(x, cropRect.Left + MinimumSize);
            }

            if (draggedCorner < 2)
            {
                cropRect.Top = Math.Min(y, cropRect.Bottom - MinimumSize);
            }
            else
            {
                cropRect.Bottom = Math.Max(y, cropRect.Top + MinimumSize);
            }
        }
    }
}
