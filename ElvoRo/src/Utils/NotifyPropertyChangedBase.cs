/*
 * Base for bindable classes, where SetProperty assigns a backing field and raises PropertyChanged
 * only when the value really changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ElvoRo.Utils
{
    /// <summary>
    /// Inherit from this class to send events to the binding clients.
    /// </summary>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Returns false and raises nothing when the default equality comparer finds the values
        /// equal. Otherwise it stores the value, runs onChanged before the event and raises
        /// PropertyChanged with the caller's member name.
        /// </summary>
        public bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;
            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the handler to a local means the null check and the invoke use the same
            // delegate, even if a subscriber detaches in between.
            var changed = PropertyChanged;
            if (changed != null)
            {
                changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
