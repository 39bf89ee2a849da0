/*
 * Checks adding countdowns, from the list page through the new-item form. Each test starts on the
 * list with StartOnList, taps buttons by their text and changes controls inside Phone.Run. It then
 * reads back the page now shown, the items in Store and the console Output. Along the way it
 * checks the form's defaults and title validation, the rendered row text, the scroll target and
 * the analytics line. It also covers the widget's JSON and picture files, how often a store review
 * is requested, and how the days-left converter rounds.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CountDown.Converters;
using CountDown.ViewModels;
using CountDown.Views;
using PhoneHost;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace CountDown.Tests
{
    public class AddTests : TestPhone
    {
        [Fact]
        public void PlusOpensTheFormAndSaveAddsTheCountdownToTheList()
        {
            StartOnList();

            Tap("+");
            // Tapping + leaves the form as the shown page; its view model, taken from
            // BindingContext, starts on today's date and a fixed hex colour.
            var form = Assert.IsType<NewItemPage>(Phone.Shown);
            var viewModel = (NewItemViewModel)form.BindingContext;
            Assert.Equal(DateTime.Today, viewModel.Date);
            Assert.Equal(Color.FromHex("#AF52DE"), viewModel.Color);

            Phone.Run(() =>
            {
                Find<Entry>().Text = "Birthday";
                // The match picks the Editor by its placeholder, so the text lands in the
                // description and not in another Editor on the form.
                Find<Editor>(match: e => e.Placeholder == "Description").Text = "cake";
                Find<DatePicker>().Date = new DateTime(2027, 1, 5);
            });
            Tap("Save");

            Assert.IsType<ItemsPage>(Phone.Shown);
            var items = Store.GetItemsAsync().Result;
            // The sample item stays first and the new countdown is appended after it, so it sits
            // at index 1.
            Assert.Equal(new[] { "Your first CountDown", "Birthday" }, items.Select(i => i.Title));
            Assert.Equal("cake", items[1].Description);
            Assert.NotEqual(default, items[1].CreatedAt);
            // TimeSpan.Days drops the fraction of a day. If today were 1 January 2027, days would
            // be 4 and the row would end "--\n4\nBirthday\ndays left\n--\n".
            var days = (new DateTime(2027, 1, 5) - DateTime.Today).Days;
            // Only the rendered text before the "CountDown\n[+]" marker is searched, and the new
            // row must be the last one in it.
            Assert.EndsWith($"--\n{days}\nBirthday\ndays left\n--\n", Shown().Split("CountDown\n[+]")[0]);
            // The list is asked to scroll to the new row's index, 1.
            Assert.Equal(1, ((ItemsViewModel)Phone.Shown.BindingContext).ScrollTo);
            Assert.Contains("Mixpanel: NewItem_ItemSaved {\"Title\":\"Birthday\"}", Output.ToString());
            // The widget gets the list as JSON, and the sample's picture as bytes.
            Assert.Equal(2, JArray.Parse(File.ReadAllText(Path.Combine(Storage, "widget.json"))).Count);
            // Id "0" is the sample item, whose picture is books.jpg in the app data folder.
            Assert.Equal(File.ReadAllBytes(Path.Combine(AppData, "books.jpg")), WidgetPicture("0"));
        }

        [Fact]
        public void SaveWithoutATitleShowsTheErrorAndCancelStoresNothing()
        {
            StartOnList();
            Tap("+");
            var title = Find<Entry>();
            // The error label is the one with no style class and red text.
            var error = Find<Label>(match: l => l.Style?.Class == null && l.TextColor == Color.Red);

            // A title of only spaces counts as missing, so Save keeps the form open and stores
            // nothing.
            Phone.Run(() => title.Text = "  ");
            Tap("Save");

            Assert.IsType<NewItemPage>(Phone.Shown);
            Assert.Single(Store.GetItemsAsync().Result);
            Assert.True(error.IsVisible);
            Assert.Equal("Title is required.", error.Text);
            Assert.Equal(Color.Red, title.PlaceholderColor);

            // Typing a title hides the error and resets the placeholder colour at once, without
            // another Save.
            Phone.Run(() => title.Text = "Birthday");

            Assert.False(error.IsVisible);
            Assert.Equal(Color.Default, title.PlaceholderColor);

            Tap("Cancel");
            Assert.IsType<ItemsPage>(Phone.Shown);
            Assert.Single(Store.GetItemsAsync().Result);
        }

        [Fact]
        public void ReviewIsRequestedOnlyWhenTheSecondCountdownIsFirstSaved()
        {
            StartOnList();
            // The count goes from 1 to 2 here, which is the first time a second countdown is
            // saved. Two makes 3, deleting the sample ("0") brings it back to 2, and Three makes 3
            // again without passing 2. So exactly one review line is expected.
            Add("One");
            Add("Two");
            Phone.Run(() => Store.DeleteItemAsync("0"));
            Add("Three");

            Assert.Equal(3, Store.GetItemsCount().Result);
            Assert.Single(Regex.Matches(Output.ToString(), "Store review requested"));
        }

        [Fact]
        public void DaysLeftAreWholeDaysFromToday()
        {
            var converter = new ExpirationToDayConverter();

            // Three days and 23 hours ahead still gives 3, so partial days are dropped. The result
            // is an int even though the target type is string.
            Assert.Equal(3, converter.Convert(DateTime.Today.AddDays(3).AddHours(23), typeof(string), null, null));
            // Now minus exactly two days gives -2, so past dates come out negative.
            Assert.Equal(-2, converter.Convert(DateTime.Now.AddDays(-2), typeof(string), null, null));
        }
    }
}
