/*
 * Validates an Entry's text as the user types. On each text change it limits the text to
 * MaxLength, tests it against the RegEx pattern, publishes the result through IsValid and colors
 * the text red when the test fails. The compiled Regex is cached in _RegEx and rebuilt only when
 * the pattern string differs from the cached one. The handler is added in OnAttachedTo and removed
 * in OnDetachingFrom, so one validator follows one Entry from attach to detach.
 */
using Xamarin.Forms;
using System.Text.RegularExpressions;

namespace Soltetia.BELVERIX.DorreRo.Behaviors
{
    public class EntryValidator:Behavior<Entry>
    {
        public static readonly BindableProperty RegExProperty = BindableProperty.Create(
            propertyName: "RegEx",
            returnType: typeof(string),
            declaringType: typeof(EntryValidator),
            defaultValue: default(string));

        private Regex _RegEx;
        public string RegEx
        {
            get => (string)GetValue(RegExProperty);
            private set
            {
                SetValue(RegExProperty, value);
                this._RegEx = new Regex(value);
            }
        }
        
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(
            propertyName: "IsValid",
            returnType: typeof(bool),
            declaringType: typeof(EntryValidator),
            defaultValue: default(bool));

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            private set => SetValue(IsValidProperty, value);
        }

        public static readonly BindableProperty MaxLengthProperty = BindableProperty.Create(
            propertyName: "MaxLength",
            returnType: typeof(int),
            declaringType: typeof(EntryValidator),
            defaultValue: default(int));

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += HandleTextChanged;
            base.OnAttachedTo(bindable);
        }

        private void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text at or beyond MaxLength is cut to its first MaxLength characters, and the cut
            // text is the one checked. No text counts as empty.
            var text = e.NewTextValue ?? "";
            if (text.Length >= MaxLength)
            {
                text = text.Substring(0, MaxLength);
                ((Entry)sender).Text = text;
            }
            // Built on first use, and again when RegEx has changed since.
            if (_RegEx?.ToString() != RegEx)
            {
                _RegEx = string.IsNullOrEmpty(RegEx) ? null : new Regex(RegEx);
            }
            // An empty or unset pattern leaves _RegEx null, which counts as valid, so the
            // validator then only limits length.
            IsValid = _RegEx == null || _RegEx.IsMatch(text);
            ((Entry)sender).TextColor = IsValid ? Color.Default : Color.Red;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;
            base.OnDetachingFrom(bindable);
        }
    }
}
