/*
 * Page bound to CountDownColorPickerViewModel through ShellViewBase, which pads itself by the iOS
 * safe-area insets every time its size is allocated.
 */
using CountDown.ViewModels;
using TinyMvvm.Forms;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace CountDown.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorPickerPage : ShellViewBase<CountDownColorPickerViewModel>
    {
        public ColorPickerPage()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            var safeInset = this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();
            // Zeroing the bottom inset lets content reach the lower screen edge while the top and
            // sides stay inset.
            safeInset.Bottom = 0;
            Padding = safeInset;
        }
    }
}
