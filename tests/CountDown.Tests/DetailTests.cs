/*
 * Checks the details page and the store's insert. Tapping a row opens ItemDetailPage. Its Edit
 * toolbar item opens the same form used for new items, and saving from there updates the item in
 * place: same id and CreatedAt, and back on the same details page. Store.InsertItemAsync returns
 * the index it replaced, or -1 after appending a new item.
 */
using System;
using System.Linq;
using CountDown.Models;
using CountDown.ViewModels;
using CountDown.Views;
using PhoneHost;
using Xamarin.Forms;
using Xunit;

namespace CountDown.Tests
{
    public class DetailTests : TestPhone
    {
        [Fact]
        public void ARowOpensItsDetailsWhoseEditSavesInPlace()
        {
            StartOnList();
            var sample = Store.GetItemsAsync().Result[0];
            var createdAt = sample.CreatedAt;

            // Row 0's Grid that has gesture recognizers is found, and its first recognizer's
            // command is run with its parameter, as a tap would.
            var tap = (TapGestureRecognizer)Find<Grid>(Row(Find<CollectionView>(), 0), g => g.GestureRecognizers.Any()).GestureRecognizers[0];
            Phone.Run(() => tap.Command.Execute(tap.CommandParameter));

            var details = Assert.IsType<ItemDetailPage>(Phone.Shown);
            // The sample countdown shows 7 days left on its details page.
            Assert.Contains("Your first CountDown\n7 days left\n", Shown());
            // When the details page opens, the header frame sits 30 units up and the progress bar
            // is fully opaque.
            Assert.Equal((-30, 1), (details.FindByName<Frame>("HeaderFrame").TranslationY, details.FindByName<ProgressBar>("ProgressCircle").Opacity));

            // Edit opens the form already filled with the item's title.
            Phone.Run(() => details.ToolbarItems.Single(t => t.Text == "Edit").Command.Execute(null));
            Assert.IsType<NewItemPage>(Phone.Shown);
            var title = Find<Entry>();
            Assert.Equal("Your first CountDown", title.Text);
            Phone.Run(() => title.Text = "Holiday");
            Tap("Save");

            // Saving an edit returns to the very same details page instance, now showing the new
            // title.
            Assert.Same(details, Phone.Shown);
            Assert.Contains("Holiday\n7 days left\n", Shown());
            var item = Assert.Single(Store.GetItemsAsync().Result);
            // The edit replaces the sample rather than adding an item: the id "0" and the creation
            // time are kept.
            Assert.Equal(("0", "Holiday", createdAt), (item.Id, item.Title, item.CreatedAt));
            // Going back shows the list, which also shows the new title.
            Phone.Run(() => Shell.Current.GoToAsync(".."));
            Assert.Contains("Holiday\ndays left", Shown());
        }

        [Fact]
        public void InsertReplacesAKnownItemInPlaceAndAppendsANewOne()
        {
            StartOnList();
            Add("Second");
            var second = Store.GetItemsAsync().Result[1];
            var createdAt = second.CreatedAt;

            var known = new Item { Id = "0", Title = "Replaced", CreatedAt = createdAt };
            var fresh = new Item { Id = "new", Title = "Fresh" };

            // The known id "0" is replaced at index 0.
            Assert.Equal(0, Store.InsertItemAsync(known).Result);
            // The unknown id gives -1 and is appended as the third item.
            Assert.Equal(-1, Store.InsertItemAsync(fresh).Result);
            var items = Store.GetItemsAsync().Result;
            Assert.Equal(new[] { "Replaced", "Second", "Fresh" }, items.Select(i => i.Title));
            Assert.Equal(createdAt, items[0].CreatedAt);
            // A replaced item keeps its CreatedAt and gets an UpdatedAt later than it.
            Assert.True(items[0].UpdatedAt > createdAt);
            // A new item without a creation time gets one on insert.
            Assert.NotEqual(default, items[2].CreatedAt);
        }
    }
}
