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
            var list = Assert.IsType<ItemsPage>(shell.CurrentItem.CurrentItem.CurrentItem.Content);
            Assert.IsType<ItemsViewModel>(list.BindingContext);
            var item = Assert.Single(Store.GetItemsAsync().Result);
            Assert.Equal("Your first CountDown", item.Title);
            Assert.Equal(DateTime.Today.AddDays(7), item.ExpirationDate.Date);
            Assert.True(File.Exists(Path.Combine(AppData, "books.jpg")));
        }
    }
}
