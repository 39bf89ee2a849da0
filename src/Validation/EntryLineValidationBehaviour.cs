/*
 * Ties a bindable IsValid flag to an Entry so that the entry's placeholder turns red while the
 * flag is false. It returns to the default colour when the flag is true. The flag defaults to
 * true, and each change runs OnIsValidChanged.
 */
using Xamarin.Forms;

namespace CountDown.Validation
{
    public class EntryLineValidationBehaviour : BehaviorBase<Entry>
    {
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create("IsValid", typeof(bool), typeof(EntryLineValidationBehaviour), true, propertyChanged: (bindable, oldValue, newValue) =>
            {
                OnIsValidChanged(bindable, newValue);
            });

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        /// <summary>
        /// Acts only when the bindable is this behaviour and the new value is a bool; any other
        /// combination is ignored.
        /// </summary>
        static void OnIsValidChanged(BindableObject bindable, object newValue)
        {
            if (bindable is EntryLineValidationBehaviour entryLineValidationBehaviour)
            {
                if (newValue is bool isValid)
                {
                    // The colour is applied to the Entry this behaviour is attached to, taken from
                    // the base class's AssociatedObject.
                    entryLineValidationBehaviour.AssociatedObject.PlaceholderColor = isValid ? Color.Default : Color.Red;
                }
            }
        }
    }
}
