/*
 * Code-behind for a Xamarin.Forms view whose layout is compiled from XAML at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CountDown.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountDownCell : ContentView
    {
        public CountDownCell()
        {
            // Builds the XAML-defined children, which are absent until this call runs.
            InitializeComponent();
        }
    }
}
