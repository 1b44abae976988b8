namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Extension to WPF's ItemsControl that allows custom sorting.
    /// </summary>
    internal class ItemsControlSortExtension
    {
        /// <summary>
        /// Both keys and values are weak, so this map does not keep controls or comparers alive;
        /// keys are compared by their current targets.
        /// </summary>
        private static Dictionary<WeakReference, WeakReference> _Comparers = new Dictionary<WeakReference, WeakReference>(new WeakReferenceComparer());

        #region Attached properties

        /// <summary>
        /// Custom sorter dependency property.
        /// </summary>
        public static DependencyProperty CustomSorterProperty =
            DependencyProperty.RegisterAttached(
                "CustomSorter",
                typeof(IComparer),
                typeof(ItemsControlSortExtension),
                new FrameworkPropertyMetadata(null, OnCustomSorterChanged));

        /// <summary>
        /// Sort trigger dependency property.
        /// </summary>
        public static DependencyProperty SortTriggerProperty =
            DependencyProperty.RegisterAttached(
                "SortTrigger",
                typeof(int),
                typeof(ItemsControlSortExtension),
                new FrameworkPropertyMetadata(0, OnSortTriggerChanged));

        /// <summary>
        /// Gets the custom sorter.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The custom sorter.</returns>
        public static IComparer GetCustomSorter(DependencyObject obj)
        {
            return (IComparer)obj.GetValue(CustomSorterProperty);
        }

        /// <summary>
        /// Sets the custom sorter.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The custom sorter.</param>
        public static void SetCustomSorter(DependencyObject obj, IComparer value)
        {
            obj.SetValue(CustomSorterProperty, value);
        }

        /// <summary>
        /// Gets the sort trigger.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The sort trigger.</returns>
        public static int GetSortTrigger(DependencyObject obj)
        {
            return (int)obj.GetValue(SortTriggerProperty);
        }

        /// <summary>
        /// Sets the sort trigger.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The sort trigger.</param>
        public static void SetSortTrigger(DependencyObject obj, int value)
        {
            obj.SetValue(SortTriggerProperty, value);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called when the custom sorter has changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">Dependency property changed event arguments.</param>
        private static void OnCustomSorterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomSorterChanged(d as ItemsControl, e.NewValue as IComparer);
        }

        /// <summary>
        /// Called when the custom sorter has changed.
        /// </summary>
        /// <param name="itemsControl">The items control.</param>
        /// <param name="comparer">The custom sorter.</param>
        private static void CustomSorterChanged(ItemsControl itemsControl, IComparer comparer)
        {
            Guard.ArgumentNotNull(itemsControl, "itemsControl");

            using (TraceTopics.SystemModule.scope("Setting a new custom sorter for an items control"))
            {
                // A new weak key with the same target replaces the earlier entry, because the
                // comparer matches on target identity rather than on the WeakReference instance.
                _Comparers[new WeakReference(itemsControl)] = new WeakReference(comparer);

                // The sort only applies when the default view of the items source is a
                // ListCollectionView; any other view leaves the items unsorted, although the
                // comparer is still stored.
                var listCollectionView = CollectionViewSource.GetDefaultView(itemsControl.ItemsSource) as ListCollectionView;
                if (listCollectionView != null)
                {
                    listCollectionView.CustomSort = comparer;

                    // Refresh present items.
                    itemsControl.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// Called when the sort trigger has changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">Dependency property changed event arguments.</param>
        private static void OnSortTriggerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Changing the trigger value is only a signal to re-sort, so the number itself is
            // ignored; for example, going from 3 to 4 re-sorts once, and setting the same value
            // again raises no change.
            SortTriggerChanged(d as ItemsControl, (int)e.NewValue);
        }

        /// <summary>
        /// Called when the sort trigger has changed.
        /// </summary>
        /// <param name="itemsControl">The items control.</param>
        /// <param name="trigger">The sort trigger.</param>
        private static void SortTriggerChanged(ItemsControl itemsControl, int trigger)
        {
            if (itemsControl == null)
            {
                return;
            }

            var listCollectionView = CollectionViewSource.GetDefaultView(itemsControl.ItemsSource) as ListCollectionView;

            // This lookup builds a temporary weak reference to the control, and the key comparer
            // matches it by target identity.
            if (listCollectionView != null && _Comparers.TryGetValue(new WeakReference(itemsControl), out WeakReference comparer))
            {
                try
                {
                    // Sort the list.
                    listCollectionView.CustomSort = comparer.Target as IComparer;
                    using (TraceTopics.SystemModule.scope("Sorting ItemsControl using the comparer {}", listCollectionView.CustomSort))
                    {
                        itemsControl.Items.Refresh();
                    }
                }
                catch (InvalidOperationException e)
                {
                    // The exception is logged and then rethrown, so the caller still sees the
                    // failure.
                    TraceTopics.SystemModule.exception(e);
                    throw;
                }
            }
        }

        private class WeakReferenceComparer : IEqualityComparer<WeakReference>
        {
            public bool Equals(WeakReference x, WeakReference y)
            {
                // Two collected references both have a null Target, so they compare as equal.
                return object.ReferenceEquals(x.Target, y.Target);
            }

            public int GetHashCode(WeakReference obj)
            {
                // This throws NullReferenceException when the target has been collected, so
                // dictionary operations that hash a dead key fail.
                return obj.Target.GetHashCode();
            }
        }

        #endregion
    }
}
