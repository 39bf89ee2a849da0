using System.Windows.Input;
using Spillman.Xamarin.Forms.ColorPicker;
using TinyMvvm;

namespace CountDown.ViewModels
{
    /// <summary>
    /// Holds the picker's colour and hands it back to the form.
    /// </summary>
    public class CountDownColorPickerViewModel : ViewModelBase
    {
        ICommand selectColorCommand;

        public ColorPickerViewModel ColorPicker { get; } = new ColorPickerViewModel();

        public ICommand SelectColorCommand => selectColorCommand ?? (selectColorCommand = new TinyCommand(async () =>
        {
            await Navigation.NavigateToAsync("..?itemId=color", ColorPicker.Color);
        }));
    }
}
