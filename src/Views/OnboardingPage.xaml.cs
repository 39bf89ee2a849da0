/*
 * Code-behind for the onboarding page, whose base class takes OnboardingViewModel as its type
 * argument.
 */
using CountDown.ViewModels;
using TinyMvvm.Forms;
using Xamarin.Forms;

namespace CountDown.Views
{
    public partial class OnboardingPage : ShellViewBase<OnboardingViewModel>
    {
        public OnboardingPage()
        {
            // Builds the page from its paired XAML; without this call the page shows no content.
            InitializeComponent();
        }
    }
}
