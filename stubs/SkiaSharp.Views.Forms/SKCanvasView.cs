// Stand-in for the SkiaSharp.Views.Forms package (not served): a canvas view whose renderer paints
// into an off-screen SkiaSharp surface of the view's size (one pixel per unit) and hands touches on.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    // What a renderer (the phone host, a test) calls to paint the view and to pass a touch.
    public interface ISKCanvasViewController
    {
        void OnPaintSurface(SKPaintSurfaceEventArgs e);
        void OnTouch(SKTouchEventArgs e);
    }

    public class SKCanvasView : View, ISKCanvasViewController
    {
        public static readonly BindableProperty EnableTouchEventsProperty =
            BindableProperty.Create(nameof(EnableTouchEvents), typeof(bool), typeof(SKCanvasView), false);

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;
        public event EventHandler<SKTouchEventArgs> Touch;

        public bool EnableTouchEvents
        {
            get => (bool)GetValue(EnableTouchEventsProperty);
            set => SetValue(EnableTouchEventsProperty, value);
        }

        public void InvalidateSurface()
        {
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            var info = new SKImageInfo((int)Math.Ceiling(Width), (int)Math.Ceiling(Height));
            using (var surface = SKSurface.Create(info))
            {
                ((ISKCanvasViewController)this).OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
            }
        }

        // A renderer paints the view once it has a size, and again when the size changes.
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }

        void ISKCanvasViewController.OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        void ISKCanvasViewController.OnTouch(SKTouchEventArgs e)
        {
            if (EnableTouchEvents)
            {
                Touch?.Invoke(this, e);
            }
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public enum SKTouchAction
    {
        Entered,
        Pressed,
        Moved,
        Released,
        Cancelled,
        Exited,
    }

    public class SKTouchEventArgs : EventArgs
    {
        public SKTouchEventArgs(long id, SKTouchAction type, SKPoint location, bool inContact)
        {
            Id = id;
            ActionType = type;
            Location = location;
            InContact = inContact;
        }

        public long Id { get; }
        public SKTouchAction ActionType { get; }
        public SKPoint Location { get; }
        public bool InContact { get; }
        public bool Handled { get; set; }
    }
}
