/*
 * Page that pads its main grid with the iOS safe-area insets, minus the bottom one, each time its
 * size is allocated.
 */
using CountDown.ViewModels;

using TinyMvvm.Forms;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace CountDown.Views
{
    public partial class ItemsPage : ShellViewBase<ItemsViewModel>
    {
        public ItemsPage()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The insets are read again on every size change, so the padding follows rotation.
            Thickness padding = On<iOS>().SafeAreaInsets();
            // With no bottom inset, the grid's content reaches the page's lower edge.
            padding.Bottom = 0;
            MainGrid.Padding = padding;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
