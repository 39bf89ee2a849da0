/*
 * Code-behind for a resource dictionary whose entries are declared in XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CountDown.Resources.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkModeStyle : ResourceDictionary
    {
        /// <summary>
        /// Loads the entries declared in the paired XAML, which is compiled at build time.
        /// </summary>
        public DarkModeStyle() => InitializeComponent();
    }
}
