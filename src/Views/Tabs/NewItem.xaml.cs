/*
 * Drives a bottom sheet in a Xamarin.Forms view. Messages collapse or expand it, and expanding
 * also focuses the search field. The photo button expands it when no photo file name results, and
 * text changes re-run the view model's validation.
 */
using CountDown.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CountDown.Views.Tabs
{
    public partial class NewItem : ContentView
    {
        public NewItem()
        {
            InitializeComponent();

            MessagingCenter.Subscribe<NewItemPage>(this, "stream", (sender) => {
                CustomBottomSheet.CollapseButton_Clicked();
            });

            MessagingCenter.Subscribe<NewItemViewModel>(this, "open_stock_msg", async (sender) =>
            {
                CustomBottomSheet.ExpandeButton_Clicked();
                // Waits 100 ms after expanding the sheet before focusing the search field.
                await Task.Delay(100);
                SearchField.Focus();
            });
        }

        void OnColorChanged(object sender, EventArgs e)
        {

        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            var vm = BindingContext as NewItemViewModel;
            await vm.OnAddPhoto();

            // A null or empty file name after OnAddPhoto leads to the same expand-and-focus steps
            // as the open_stock_msg message.
            if (vm.PhotoFileName == null || vm.PhotoFileName.Length == 0)
            {
                CustomBottomSheet.ExpandeButton_Clicked();
                await Task.Delay(100);
                SearchField.Focus();
            }
        }

        /// <summary>
        /// Validation runs on every text change and expects BindingContext to be a
        /// NewItemViewModel.
        /// </summary>
        private void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            (BindingContext as NewItemViewModel).ValidateFiels();
        }

        private void ColorPicker_PickedColorChanged(object sender, Color e)
        {

        }
    }
}
