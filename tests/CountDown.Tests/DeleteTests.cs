/*
 * Checks the list page. A swipe delete removes an item from Store and from the rendered rows, then
 * scrolls to where the item was. An unknown id leaves the store and scroll position alone. The
 * grid layout switches from one column to two when the page is laid out wider than it is tall.
 */
using System.Linq;
using CountDown.ViewModels;
using PhoneHost;
using Xamarin.Forms;
using Xunit;

namespace CountDown.Tests
{
    public class DeleteTests : TestPhone
    {
        [Fact]
        public void SwipingDeleteRemovesTheRowAndScrollsToWhereItWas()
        {
            StartOnList();
            Add("One");
            Add("Two");

            // Row 1 is "One", since the sample item holds row 0; its first right swipe item is
            // taken as the delete action.
            var delete = (SwipeItem)Find<SwipeView>(Row(Find<CollectionView>(), 1)).RightItems[0];
            // The command runs with the swipe item's own CommandParameter, just as a real swipe
            // would.
            Phone.Run(() => delete.Command.Execute(delete.CommandParameter));

            Assert.Equal(new[] { "Your first CountDown", "Two" }, Store.GetItemsAsync().Result.Select(i => i.Title));
            Assert.DoesNotContain("One", Shown());
            // ScrollTo is 1, the index the deleted row held, which "Two" now occupies.
            Assert.Equal(1, ((ItemsViewModel)Phone.Shown.BindingContext).ScrollTo);
        }

        [Fact]
        public void AnUnknownIdRemovesNothingAndDoesNotScroll()
        {
            StartOnList();
            var scrolled = false;
            // The handler is attached before the delete so that any scroll request at all is
            // caught.
            Find<CollectionView>().ScrollToRequested += (sender, e) => scrolled = true;

            var viewModel = (ItemsViewModel)Phone.Shown.BindingContext;
            Phone.Run(() => viewModel.SwipeDeleteCommand.Execute("unknown"));

            Assert.Single(Store.GetItemsAsync().Result);
            // -1 is the ScrollTo value when there is no target.
            Assert.Equal(-1, viewModel.ScrollTo);
            Assert.False(scrolled);
        }

        [Fact]
        public void TheListHasTwoColumnsWhenWiderThanTall()
        {
            StartOnList();
            var list = Find<CollectionView>();
            Assert.Equal(1, ((GridItemsLayout)list.ItemsLayout).Span);

            // Laying the page out at 823 by 411 makes it wider than tall, which turns the span
            // from 1 into 2.
            Phone.Run(() => Phone.Shown.Layout(new Rectangle(0, 0, 823, 411)));

            Assert.Equal(2, ((GridItemsLayout)list.ItemsLayout).Span);
        }
    }
}
