/*
 * Checks that a colour chosen on the form flows through the app. It is picked on the colour picker
 * page or in the ColorWell control, then lands in the NewItemViewModel and on the form's colour
 * button. After saving, it is stored as hex on the item and used for the shadow of the item's list
 * row.
 */
using System.Linq;
using CountDown.ViewModels;
using CountDown.Views;
using CountDown.Views.Custom;
using PhoneHost;
using Sharpnado.Shades;
using Spillman.Xamarin.Forms.ColorPicker;
using Xamarin.Forms;
using Xunit;

namespace CountDown.Tests
{
    public class ColorTests : TestPhone
    {
        static readonly Color Green = Color.FromHex("#34C759");

        [Fact]
        public void ThePickedColourReachesTheFormTheStoreAndTheRowShadow()
        {
            StartOnList();
            Tap("+");
            // Of the ImageButtons, the test takes the visible one whose Command is the view
            // model's OpenColorPicker.
            var colorButton = Find<ImageButton>(match: b => b.IsVisible && b.Command == ((NewItemViewModel)Phone.Shown.BindingContext).OpenColorPicker);

            Phone.Run(() => colorButton.Command.Execute(null));
            Assert.IsType<ColorPickerPage>(Phone.Shown);
            // The picker's colour is set on its view model, since ColorPickerView only shows the
            // colour it is bound to.
            Phone.Run(() => ((ColorPickerViewModel)Find<ColorPickerView>().BindingContext).Color = Green);
            Tap("Select Color");

            var form = Assert.IsType<NewItemPage>(Phone.Shown);
            Assert.Equal(Green, ((NewItemViewModel)form.BindingContext).Color);
            // The colour button's background follows the form's colour once it is back on the
            // form.
            Assert.Equal(Green, colorButton.BackgroundColor);
            Phone.Run(() => Find<Entry>().Text = "Green");
            Tap("Save");

            Assert.Equal(Green.ToHex(), Store.GetItemsAsync().Result[1].BgnColorHex);
            // Row 1 is the new item, after the sample; its Shadows view carries one shade, in the
            // picked colour.
            Assert.Equal(Green, Find<Shadows>(Row(Find<CollectionView>(), 1)).Shades.Single().Color);
        }

        [Fact]
        public void AColourChosenInTheColorWellBecomesTheFormsColour()
        {
            StartOnList();
            Tap("+");

            // Setting SelectedColor on the ColorWell alone updates the view model, with no page
            // change and no button tap.
            Phone.Run(() => Find<ColorWell>().SelectedColor = Green);

            Assert.Equal(Green, ((NewItemViewModel)Phone.Shown.BindingContext).Color);
        }
    }
}
