/*
 * Behavior that, once attached to an Entry, moves focus to TargetElement whenever the user
 * completes input; attaching it to any other bindable does nothing. The handler is added on attach
 * and removed on detach, so the two overrides must stay symmetric.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;

namespace ElvoRo.Behaviours
{
    public class SetFocusOnEntryCompletedBehavior : Behavior
    {
        public static readonly BindableProperty TargetElementProperty = BindableProperty.Create(nameof(TargetElement), typeof(VisualElement), typeof(SetFocusOnEntryCompletedBehavior));

        public VisualElement TargetElement
        {
            get => (VisualElement)GetValue(TargetElementProperty);
            set => SetValue(TargetElementProperty, value);
        }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            if (bindable is Entry entry)
            {
                entry.Completed += Entry_Completed;
            }
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            // Removing the handler stops the Entry's event from referencing this behavior after
            // detach.
            if (bindable is Entry entry)
            {
                entry.Completed -= Entry_Completed;
            }
            base.OnDetachingFrom(bindable);
        }

        private void Entry_Completed(object? sender, EventArgs e)
        {
            // With TargetElement unset (null), completion is ignored.
            TargetElement?.Focus();   
        }
    }
}
