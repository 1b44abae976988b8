// Stand-in for the maker's view helpers (PELMEDEX.Statistics.UI.Controls.Helpers): the cursor owner contract, a scoped wait cursor, and a holder for an element's actual width.
using System;
using System.Windows;
using System.Windows.Input;

namespace PELMEDEX.Statistics.UI.Controls.Helpers
{
    /// <summary>
    /// Something whose mouse cursor can be set, such as a view or a view model bound to one.
    /// </summary>
    public interface ICursorOwner
    {
        Cursor Cursor { get; set; }
    }

    /// <summary>
    /// Shows the wait cursor on the owner until disposed, then puts the previous cursor back.
    /// </summary>
    public class WaitCursorContainer : IDisposable
    {
        private readonly ICursorOwner _Owner;
        private readonly Cursor _PreviousCursor;

        public WaitCursorContainer(ICursorOwner owner)
        {
            Guard.ArgumentNotNull(owner, "owner");

            _Owner = owner;
            _PreviousCursor = owner.Cursor;
            _Owner.Cursor = Cursors.Wait;
        }

        public void Dispose()
        {
            _Owner.Cursor = _PreviousCursor;
        }
    }

    /// <summary>
    /// Holds the actual width of the element it is attached to (through the Binder attached property),
    /// so a view model can read the width the user gave that element.
    /// </summary>
    public class ActualWidthBinder
    {
        public static readonly DependencyProperty BinderProperty =
            DependencyProperty.RegisterAttached("Binder", typeof(ActualWidthBinder), typeof(ActualWidthBinder),
                new PropertyMetadata(null, OnBinderChanged));

        private double _ActualWidth;

        public static ActualWidthBinder GetBinder(DependencyObject element)
        {
            return (ActualWidthBinder)element.GetValue(BinderProperty);
        }

        public static void SetBinder(DependencyObject element, ActualWidthBinder value)
        {
            element.SetValue(BinderProperty, value);
        }

        public double GetActualWidth()
        {
            return _ActualWidth;
        }

        private static void OnBinderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element == null)
            {
                return;
            }
            element.SizeChanged -= ElementSizeChanged;
            var binder = e.NewValue as ActualWidthBinder;
            if (binder != null)
            {
                binder._ActualWidth = element.ActualWidth;
                element.SizeChanged += ElementSizeChanged;
            }
        }

        private static void ElementSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var binder = GetBinder((DependencyObject)sender);
            if (binder != null)
            {
                binder._ActualWidth = e.NewSize.Width;
            }
        }
    }
}
