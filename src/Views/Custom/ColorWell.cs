/*
 * Displays a 44-unit circle whose colour is bound to the view's own SelectedColor. The
 * SelectedColor property's change callback passes each new colour to Command.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace CountDown.Views.Custom
{
    /// <summary>
    /// The iOS colour well: shows SelectedColor, and a newly selected colour runs Command with it.
    /// </summary>
    public class ColorWell : ContentView
    {
        /// <summary>
        /// Bindable properties skip the callback when the new value equals the old one, so
        /// re-selecting the same colour runs nothing. With Command null nothing runs, and
        /// CanExecute is never consulted.
        /// </summary>
        public static readonly BindableProperty SelectedColorProperty =
            BindableProperty.Create(nameof(SelectedColor), typeof(Color), typeof(ColorWell), Color.Default, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((ColorWell)bindable).Command?.Execute(newValue));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ColorWell));

        public ColorWell()
        {
            // A corner radius of half the 44-unit size turns the box into a circle.
            var well = new BoxView { WidthRequest = 44, HeightRequest = 44, CornerRadius = 22 };
            well.SetBinding(BoxView.ColorProperty, new Binding(nameof(SelectedColor), source: this));
            Content = well;
        }

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
    }
}
