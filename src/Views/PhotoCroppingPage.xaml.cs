/*
 * Shows a photo cropper until Done is clicked, then takes the cropped bitmap and swaps the page
 * content for a canvas that draws it. It also encodes that bitmap as PNG into a memory stream and
 * hands the stream to the view model.
 */
using System;
using CountDown.ViewModels;
using CountDown.Views.Custom;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using TinyMvvm;
using TinyMvvm.Forms;
using Xamarin.Forms;

namespace CountDown.Views
{
    public partial class PhotoCroppingPage : ShellViewBase<PhotoCroppingViewModel>
    {
        /// <summary>
        /// Set by the Done handler and read by the paint handler, so it must be assigned before the
        /// new canvas first paints.
        /// </summary>
        SKBitmap croppedBitmap;

        public PhotoCroppingPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        void OnDoneButtonClicked(object sender, EventArgs args)
        {
            this.croppedBitmap = this.photoCropper.CroppedBitmap;
            var canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            Content = canvasView;
            using var image = SKImage.FromBitmap(this.croppedBitmap);
            using var data = image.Encode(SKEncodedImageFormat.Png, 80);
            using var mem = new System.IO.MemoryStream();
            // The stream is disposed when this method returns, so the view model gets it while it
            // is still open.
            data.SaveTo(mem);
            (this.BindingContext as PhotoCroppingViewModel).SetImageResutls(mem);
        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;
            canvas.Clear();

            // Find rectangle to fill with bitmap
            SKRect rect = new SKRect(0, 0, info.Width, info.Height);
            // The rectangle spans the whole canvas, taken from the surface info on each paint.
            canvas.DrawBitmap(croppedBitmap, rect, BitmapStretch.Uniform);
        }
    }
}
