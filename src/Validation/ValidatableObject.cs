using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CountDown.Validation
{
    /// <summary>
    /// A value with its validation rules; Validate collects the messages of the rules it fails.
    /// </summary>
    public class ValidatableObject<T> : INotifyPropertyChanged
    {
        T _value;
        List<string> _errors = new List<string>();
        bool _isValid = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public T Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        public List<string> Errors
        {
            get => _errors;
            set => Set(ref _errors, value);
        }

        public bool IsValid
        {
            get => _isValid;
            set => Set(ref _isValid, value);
        }

        public bool Validate()
        {
            Errors = Validations.Where(v => !v.Check(Value)).Select(v => v.ValidationMessage).ToList();
            IsValid = Errors.Count == 0;

            return IsValid;
        }

        // The form saves the title as this object's text, so it is the value's text.
        public override string ToString() => $"{Value}";

        void Set<TField>(ref TField field, TField value, [CallerMemberName] string propertyName = null)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
