/*
 * Gives a behavior a typed handle on the element it is attached to, and keeps the behavior's
 * binding context equal to that element's, so bindings declared on the behavior resolve against
 * the element's view model. Attaching records the element and subscribes to its context changes,
 * and detaching undoes both.
 */
using System;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.Behaviors
{
    public class BehaviorBase<T> : Behavior<T> where T : BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;

            // Copies a context that was set before attaching; without this the behavior stays
            // unbound until the element's context next changes.
            if (bindable.BindingContext != null)
                BindingContext = bindable.BindingContext;

            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
        }

        void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
