/*
 * An ObservableCollection that adds many items, or clears them, with a single Reset notification
 * instead of one event per item.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ElvoRo.Utils;

public class RangeObservableCollection<T> : ObservableCollection<T>
{
    private bool _suppressNotification = false;

    /// <summary>
    /// While _suppressNotification is set, collection-changed events are dropped, but the base
    /// class still raises its own property notifications such as Count.
    /// </summary>
    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        if (!_suppressNotification)
            base.OnCollectionChanged(e);
    }

    public void AddRange(IEnumerable<T> list)
    {
        ArgumentNullException.ThrowIfNull(list, nameof(list));

        _suppressNotification = true;

        foreach (T item in list)
        {
            Add(item);
        }
        // The flag must be cleared before the Reset is raised, or the Reset would be dropped as
        // well.
        _suppressNotification = false;
        // Reset tells bound views to reload the whole list at once.
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    public void ClearRange()
    {
        _suppressNotification = true;

        ClearItems();
        _suppressNotification = false;
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
