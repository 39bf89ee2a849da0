/*
 * Item detail page tied to ItemDetailViewModel; each time it appears it starts two animations,
 * sliding the header up and fading in the progress circle.
 */
using TinyMvvm.Forms;
using Xamarin.Forms;

using CountDown.ViewModels;
using CountDown.Services;
using Plugin.ImageEdit;
using SkiaSharp;
using AsyncAwaitBestPractices;
using Xamarin.Essentials;
using Plugin.StoreReview;

namespace CountDown.Views
{
    public partial class ItemDetailPage : ShellViewBase<ItemDetailViewModel>
    {
        public ItemDetailPage() : base()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Not awaited, so this 30-unit upward slide over 750 ms runs at the same time as the
            // one-second fade below.
            HeaderFrame.TranslateTo(0, -30, 750u, Easing.SpringIn);
            ProgressCircle.FadeTo(1, 1000, Easing.SpringIn);
        }
    }
}
