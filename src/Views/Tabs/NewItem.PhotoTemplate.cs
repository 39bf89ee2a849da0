/*
 * Builds a padded layout holding a transparent image button that shows a photo's tiny image and,
 * when tapped, passes its large image to a command on the enclosing NewItemViewModel.
 */
using CountDown.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CountDown.Views.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewItem : ContentView
    {
        private View LoadPhotoTemplate()
        {
            var button = new ImageButton
            {
                BackgroundColor = Color.Transparent
            };
            // The command lives on the NewItemViewModel, not on the photo item, so it is found
            // through the nearest ancestor binding context of that type.
            button.SetBinding(ImageButton.CommandProperty, new Binding("DownloadToCropCommand",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(NewItemViewModel))));
            button.SetBinding(ImageButton.CommandParameterProperty, "source.large");
            button.SetBinding(ImageButton.SourceProperty, "source.tiny");

            var layout = new StackLayout
            {
                Margin = new Thickness(8)
            };
            layout.Children.Add(button);
            return layout;
        }
    }
}
