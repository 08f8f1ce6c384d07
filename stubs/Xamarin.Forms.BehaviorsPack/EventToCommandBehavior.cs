// Stand-in for Xamarin.Forms.BehaviorsPack.EventToCommandBehavior: when the view's event EventName
// fires, executes Command with the event args, or with their member at EventArgsPropertyPath.
using System;
using System.Reflection;
using System.Windows.Input;

namespace Xamarin.Forms.BehaviorsPack
{
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsPropertyPathProperty =
            BindableProperty.Create(nameof(EventArgsPropertyPath), typeof(string), typeof(EventToCommandBehavior));

        View associatedObject;
        EventInfo eventInfo;
        Delegate handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// A dotted member path into the event args, e.g. "Item" of ItemTappedEventArgs.
        /// </summary>
        public string EventArgsPropertyPath
        {
            get => (string)GetValue(EventArgsPropertyPathProperty);
            set => SetValue(EventArgsPropertyPathProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            associatedObject = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnViewBindingContextChanged;

            eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException("EventToCommandBehavior: no event " + EventName + " on " + bindable.GetType().Name);
            handler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            eventInfo.RemoveEventHandler(bindable, handler);
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            associatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        void OnViewBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = associatedObject.BindingContext;
        }

        void OnEvent(object sender, EventArgs e)
        {
            var command = Command;
            if (command == null)
            {
                return;
            }
            object parameter = e;
            if (!string.IsNullOrEmpty(EventArgsPropertyPath))
            {
                foreach (var name in EventArgsPropertyPath.Split('.'))
                {
                    parameter = parameter?.GetType().GetRuntimeProperty(name)?.GetValue(parameter);
                }
            }
            if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }
    }
}
