/*
 * Lists countdown items and scrolls the collection when the items view model sends a "ScrollTo"
 * message. It also uses two grid columns when the view is wider than tall and one otherwise.
 */
using System;
using CountDown.Models;
using CountDown.ViewModels;
using TinyMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CountDown.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountDownList : ContentView
    {
        /// <summary>
        /// The last allocated size, kept so the layout is rebuilt only when the size actually
        /// changes.
        /// </summary>
        double width;
        double height;

        public CountDownList()
        {
            InitializeComponent();
            MessagingCenter.Subscribe<ItemsViewModel>(this,"ScrollTo", async (sender) =>
            {
                // -1 means there is no target, so no scroll happens.
                if (sender.ScrollTo == -1)
                {
                    return;
                }
                // Scrolls one past the sent index: a value of 3 brings the item at index 4 into
                // view.
                ItemsCollectionView.ScrollTo(sender.ScrollTo + 1, -1, ScrollToPosition.MakeVisible);
            });
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            if (width != this.width || height != this.height)
            {
                this.width = width;
                this.height = height;
                // For example, 800x400 gives two columns and 400x800 gives one; a square size also
                // gives one.
                if (width > height)
                {
                    ItemsCollectionView.ItemsLayout = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical);
                }
                else
                {
                    ItemsCollectionView.ItemsLayout = new GridItemsLayout(1, ItemsLayoutOrientation.Vertical);
                }
            }
        }
    }
}
