using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Behaviors
{
    public class EntryValidator : Behavior<Entry>
    {
        public static readonly BindableProperty RegExProperty =
                                                            BindableProperty.Create(
                                                                    propertyName: "RegEx",
                                                                    returnType: typeof(string),
                                                                    declaringType: typeof(EntryValidator),
                                                                    defaultValue: null,
                                                                    defaultBindingMode: BindingMode.TwoWay);

        public string RegEx
        {
            get { return (string)GetValue(RegExProperty); }
            private set
            {
                SetValue(RegExProperty, value);
                // Builds the regex as soon as the pattern is set, so an invalid pattern throws
                // here.
                _RegEx = new Regex(value);
            }
        }

        public static readonly BindableProperty IsValidProperty =
                                                            BindableProperty.Create(
                                                                    propertyName: "IsValid",
                                                                    returnType: typeof(bool),
                                                                    declaringType: typeof(EntryValidator),
                                                                    defaultValue: false,
                                                                    defaultBindingMode: BindingMode.TwoWay);

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            private set
            {
                SetValue(IsValidProperty, value);

            }
        }

        public static readonly BindableProperty MaxLengthProperty =
                                                            BindableProperty.Create(
                                                                    propertyName: "MaxLength",
                                                                    returnType: typeof(int),
                                                                    declaringType: typeof(EntryValidator),
                                                                    defaultValue: 0,
                                                                    defaultBindingMode: BindingMode.TwoWay);

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set { SetValue(MaxLengthProperty, value); }
        }


        // Since we're validating an Entry control, override
        //  the OnAttachedTo method and register for TextChanged 
        //  event
        protected override void OnAttachedTo(Entry bindable)
        {
            bindable.TextChanged += HandleTextChanged;

            base.OnAttachedTo(bindable);
        }

        // Entry control: I'm using our validation RegExp to determine
        //  if the new value is valid
        // I'm only setting TextColor to red if it
        //  is not valid. It's up to the implementing
        //  app to determine what to do with IsValid == false
        Regex _RegEx;
        void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            //if there is a maxlength defined - then truncate the string; no text counts as empty
            var text = e.NewTextValue ?? "";
            if (MaxLength > 0 && text.Length >= MaxLength)
            {
                text = text.Substring(0, MaxLength);
                ((Entry)sender).Text = text;
            }

            //compile the regex if not yet done, or again if the pattern has changed
            if (_RegEx?.ToString() != RegEx)
            {
                _RegEx = string.IsNullOrEmpty(RegEx) ? null : new Regex(RegEx);
            }

            // The check runs on the truncated text.
            IsValid = (_RegEx == null || _RegEx.IsMatch(text));

            ((Entry)sender).TextColor = IsValid ? Color.Default : Color.Red;
        }

        // Likewise, If we attach to events, we should always detach from them.
        //  Remember - memory leaks for the hat trick!
        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= HandleTextChanged;

            base.OnDetachingFrom(bindable);
        }
    }
}
