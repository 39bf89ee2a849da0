/*
 * Drives the settings tab of the list page. One test switches tabs through the tab host and taps a
 * row built from the template. The other runs the settings command for every item and checks the
 * console output.
 */
using System.Linq;
using CountDown.ViewModels;
using PhoneHost;
using Sharpnado.Presentation.Forms.CustomViews.Tabs;
using Xamarin.Forms;
using Xunit;

namespace CountDown.Tests
{
    public class SettingsTests : TestPhone
    {
        [Fact]
        public void TheSecondTabListsTheSettingsAndATapRunsOne()
        {
            StartOnList();
            var viewModel = (ItemsViewModel)Phone.Shown.BindingContext;

            // Index 1 is the second tab, and the view model's selected index must follow the tap.
            SelectTab(1);

            Assert.Equal(1, viewModel.SelectedViewModelIndex);
            var shown = Shown();
            // The printed screen puts "--\n" between rows, so removing it lets the four titles
            // match as consecutive lines.
            Assert.Contains("Feedback\nRate\nShare\nTerms and Privacy Policy\n", string.Join("", shown.Split("--\n")));
            Assert.DoesNotContain("Your first CountDown", shown);
            // Index 3 builds the fourth row, Terms and Privacy Policy, from the list's template,
            // the way the list would realize it.
            var row = Row(Settings(), 3);
            var tap = row.GestureRecognizers.OfType<TapGestureRecognizer>().Single();
            Phone.Run(() => tap.Command.Execute(tap.CommandParameter));
            Assert.Contains("Browser: https://countdown.example/pages/privacy#countdown_privacy_policy", Output.ToString());

            SelectTab(0);

            Assert.Contains("Your first CountDown", Shown());
        }

        [Fact]
        public void EachSettingOpensWhatItNames()
        {
            StartOnList();
            var viewModel = (ItemsViewModel)Phone.Shown.BindingContext;

            foreach (var item in viewModel.SettingsItems)
                Phone.Run(() => viewModel.SettingsCommand.Execute(item));

            var output = Output.ToString();
            Assert.Contains("Mixpanel: Settings_ItemTapped {\"command\":\"Rate\"}", output);
            Assert.Contains("Email: to feedback@countdown.example subject \"CountDown Feedback\"", output);
            Assert.Contains("Store review requested", output);
            Assert.Contains("Share: \"CountDown\" https://play.google.com/store/apps/details?id=com.example.countdown", output);
            Assert.Contains("Browser: https://countdown.example/pages/privacy#countdown_privacy_policy", output);
        }

        static void SelectTab(int index)
        {
            var tab = Find<TabHostView>().Tabs[index];
            // Only the tab's last tap recognizer is fired.
            Phone.Run(() => tab.GestureRecognizers.OfType<TapGestureRecognizer>().Last().SendTapped(tab));
        }

        /// <summary>
        /// Matches by reference to the view model's SettingsItems instance, so other collection
        /// views on the page are skipped.
        /// </summary>
        static CollectionView Settings() => Find<CollectionView>(match: c => c.ItemsSource == ((ItemsViewModel)Phone.Shown.BindingContext).SettingsItems);
    }
}
