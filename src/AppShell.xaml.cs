/*
 * Defines the app shell on SharedTransitionShell, whose constructor builds its XAML-declared
 * layout through InitializeComponent.
 */
using Plugin.SharedTransitions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace CountDown
{
    public partial class AppShell : SharedTransitionShell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
