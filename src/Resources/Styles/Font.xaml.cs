/*
 * Code-behind for another XAML-defined resource dictionary, built the same way.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CountDown.Resources.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Font : ResourceDictionary
    {
        public Font()
        {
            // Fills this dictionary from its paired XAML markup when it is constructed.
            InitializeComponent();
        }
    }
}
