/*
 * Code-behind for a XAML resource dictionary compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CountDown.Resources.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Color : ResourceDictionary
    {
        public Color()
        {
            // Fills the dictionary from its XAML markup; without this call it stays empty.
            InitializeComponent();
        }
    }
}
