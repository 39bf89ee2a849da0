/*
 * Checks what happens on start with empty phone storage. The shell holds the list page and one
 * seeded sample, and the three-step introduction ends on that list. After a sleep and restart
 * there is no introduction and still only one sample.
 */
using System;
using System.IO;
using System.Linq;
using CountDown.ViewModels;
using CountDown.Views;
using Xamarin.Forms;
using Xunit;

namespace CountDown.Tests
{
    public class StartTests : TestPhone
    {
        [Fact]
        public void FirstStartShowsTheListAndSeedsTheSample()
        {
            var app = PhoneHost.Phone.Start();

            var shell = Assert.IsType<AppShell>(app.MainPage);
            // The list page sits three levels below the shell: the item, then the section, then
            // the content.
            var list = Assert.IsType<ItemsPage>(shell.CurrentItem.CurrentItem.CurrentItem.Content);
            Assert.IsType<ItemsViewModel>(list.BindingContext);
            var item = Assert.Single(Store.GetItemsAsync().Result);
            Assert.Equal("Your first CountDown", item.Title);
            // The sample expires a week from today, and only the date part is compared.
            Assert.Equal(DateTime.Today.AddDays(7), item.ExpirationDate.Date);
            Assert.True(File.Exists(Path.Combine(AppData, "books.jpg")));
        }

        [Fact]
        public void TheIntroductionLeadsBackToTheList()
        {
            PhoneHost.Phone.Start();
            Assert.IsType<OnboardingPage>(PhoneHost.Phone.Shown);
            Assert.StartsWith("[Next]\nWelcome to \n CountDown\n", Shown());

            // The same button is tapped three times, and its text changes as the pages advance;
            // the third tap leaves the introduction.
            var button = Find<Button>();
            Tap(button);
            Assert.Equal("NEXT", button.Text);
            Assert.Contains("Important Events", Shown());
            Tap(button);
            Assert.Equal("GOT IT", button.Text);
            Assert.Contains("Widgets", Shown());
            Tap(button);

            Assert.IsType<ItemsPage>(PhoneHost.Phone.Shown);
            Assert.Contains("Your first CountDown", Shown());
        }

        [Fact]
        public void ASecondStartOpensNeitherTheIntroductionNorASecondSample()
        {
            var app = StartOnList();

            Assert.IsType<ItemsPage>(PhoneHost.Phone.Shown);
            Assert.Single(Store.GetItemsAsync().Result);
            Assert.Contains("Your first CountDown", Shown());
        }
    }
}
