// Stand-in for the Spillman.Xamarin.Forms.ColorPicker package (not served): a plain view showing
// the colour of the view model it is bound to; the picked colour lives in that view model.
using System.ComponentModel;
using Xamarin.Forms;

namespace Spillman.Xamarin.Forms.ColorPicker
{
    public class ColorPickerViewModel : INotifyPropertyChanged
    {
        Color color;

        public event PropertyChangedEventHandler PropertyChanged;

        public Color Color
        {
            get => color;
            set
            {
                if (color == value)
                    return;
                color = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Color)));
            }
        }
    }

    public class ColorPickerView : ContentView
    {
        public ColorPickerView()
        {
            var swatch = new BoxView { HeightRequest = 200 };
            swatch.SetBinding(BoxView.ColorProperty, nameof(ColorPickerViewModel.Color));
            Content = swatch;
        }
    }
}
