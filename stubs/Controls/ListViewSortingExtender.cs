// Stand-in for the maker's list view sorting extension (PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions): attached properties that sort a ListView's GridView by a clicked column with the column's comparer and mark the sorted column, saved column widths (of a list or a tree list), and the sort header templates.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PELMEDEX.Statistics.UI.DataModel;

namespace PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions
{
    /// <summary>
    /// Makes a ListView sortable by its column headers. A header click sets SortDirectionAndIndex
    /// (same column: direction flips; other column: ascending), raises PreSortEvent, then sorts the
    /// items with the column's ColumnSortComparer.Comparer in that direction. The sorted column alone
    /// gets that direction as its ColumnSortDirection (the others null), for its header to show; new
    /// items and new columns are sorted again.
    /// </summary>
    public static class ListViewSortingExtender
    {
        public static readonly DependencyProperty IsListViewSortableProperty =
            DependencyProperty.RegisterAttached("IsListViewSortable", typeof(bool), typeof(ListViewSortingExtender),
                new PropertyMetadata(false, OnIsListViewSortableChanged));

        public static readonly DependencyProperty PreSortEventProperty =
            DependencyProperty.RegisterAttached("PreSortEvent", typeof(EventHandler<PreSortEventArgs>), typeof(ListViewSortingExtender));

        public static readonly DependencyProperty SortColumnIndexProperty =
            DependencyProperty.RegisterAttached("SortColumnIndex", typeof(int), typeof(ListViewSortingExtender),
                new PropertyMetadata(-1));

        public static readonly DependencyProperty ColumnSortDirectionProperty =
            DependencyProperty.RegisterAttached("ColumnSortDirection", typeof(ListSortDirection?), typeof(ListViewSortingExtender),
                new PropertyMetadata(null));

        public static readonly DependencyProperty SortDirectionAndIndexProperty =
            DependencyProperty.RegisterAttached("SortDirectionAndIndex", typeof(ColumnSortDirectionAndIndex), typeof(ListViewSortingExtender),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSortDirectionAndIndexChanged));

        public static bool GetIsListViewSortable(DependencyObject element)
        {
            return (bool)element.GetValue(IsListViewSortableProperty);
        }

        public static void SetIsListViewSortable(DependencyObject element, bool value)
        {
            element.SetValue(IsListViewSortableProperty, value);
        }

        public static EventHandler<PreSortEventArgs> GetPreSortEvent(DependencyObject element)
        {
            return (EventHandler<PreSortEventArgs>)element.GetValue(PreSortEventProperty);
        }

        public static ListSortDirection? GetColumnSortDirection(DependencyObject element)
        {
            return (ListSortDirection?)element.GetValue(ColumnSortDirectionProperty);
        }

        public static ColumnSortDirectionAndIndex GetSortDirectionAndIndex(DependencyObject element)
        {
            return (ColumnSortDirectionAndIndex)element.GetValue(SortDirectionAndIndexProperty);
        }

        public static void SetSortDirectionAndIndex(DependencyObject element, ColumnSortDirectionAndIndex value)
        {
            element.SetValue(SortDirectionAndIndexProperty, value);
        }

        private static void OnIsListViewSortableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var listView = d as ListView;
            if (listView == null)
            {
                return;
            }
            var itemsSource = DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(ListView));
            listView.RemoveHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(ColumnHeaderClick));
            itemsSource.RemoveValueChanged(listView, ItemsSourceChanged);
            if ((bool)e.NewValue)
            {
                listView.AddHandler(GridViewColumnHeader.ClickEvent, new RoutedEventHandler(ColumnHeaderClick));
                itemsSource.AddValueChanged(listView, ItemsSourceChanged);
            }
        }

        private static void ItemsSourceChanged(object sender, EventArgs e)
        {
            Refresh((ListView)sender);
        }

        /// <summary>
        /// Marks the sorted column and sorts the items again, as after new items or new columns.
        /// </summary>
        internal static void Refresh(ListView listView)
        {
            var value = GetSortDirectionAndIndex(listView);
            MarkSortedColumn(listView, value);
            if (value != null && GetIsListViewSortable(listView))
            {
                Sort(listView, value);
            }
        }

        private static void MarkSortedColumn(ListView listView, ColumnSortDirectionAndIndex sorting)
        {
            var gridView = listView.View as GridView;
            if (gridView == null)
            {
                return;
            }
            for (int i = 0; i < gridView.Columns.Count; i++)
            {
                ListSortDirection? direction = sorting != null && sorting.ColumnIndex == i ? sorting.Direction : (ListSortDirection?)null;
                gridView.Columns[i].SetValue(ColumnSortDirectionProperty, direction);
            }
        }

        private static void ColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            var listView = (ListView)sender;
            var header = e.OriginalSource as GridViewColumnHeader;
            var gridView = listView.View as GridView;
            if (header == null || header.Column == null || gridView == null)
            {
                return;
            }

            int index = gridView.Columns.IndexOf(header.Column);
            var current = GetSortDirectionAndIndex(listView);
            var direction = current != null && current.ColumnIndex == index && current.Direction == ListSortDirection.Ascending
                                ? ListSortDirection.Descending
                                : ListSortDirection.Ascending;
            SetSortDirectionAndIndex(listView, new ColumnSortDirectionAndIndex(index, direction));
        }

        private static void OnSortDirectionAndIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = e.NewValue as ColumnSortDirectionAndIndex;
            d.SetValue(SortColumnIndexProperty, value == null ? -1 : value.ColumnIndex);

            var listView = d as ListView;
            if (listView != null)
            {
                MarkSortedColumn(listView, value);
            }
            if (value == null || listView == null || !GetIsListViewSortable(listView))
            {
                return;
            }

            var preSort = GetPreSortEvent(listView);
            if (preSort != null)
            {
                preSort(listView, new PreSortEventArgs());
            }
            Sort(listView, value);
        }

        private static void Sort(ListView listView, ColumnSortDirectionAndIndex sorting)
        {
            var gridView = listView.View as GridView;
            var view = CollectionViewSource.GetDefaultView(listView.ItemsSource) as ListCollectionView;
            if (gridView == null || view == null || sorting.ColumnIndex < 0 || sorting.ColumnIndex >= gridView.Columns.Count)
            {
                return;
            }

            var comparer = ColumnSortComparer.GetComparer(gridView.Columns[sorting.ColumnIndex]);
            if (comparer == null)
            {
                return;
            }
            comparer.SortDirection = sorting.Direction;
            // Setting CustomSort sorts the view again even when the comparer is the same object.
            view.CustomSort = comparer;
        }
    }

    /// <summary>
    /// The Comparer attached property: the comparer a sortable list view sorts a column with.
    /// </summary>
    public static class ColumnSortComparer
    {
        public static readonly DependencyProperty ComparerProperty =
            DependencyProperty.RegisterAttached("Comparer", typeof(ISortComparer), typeof(ColumnSortComparer));

        public static ISortComparer GetComparer(DependencyObject element)
        {
            return (ISortComparer)element.GetValue(ComparerProperty);
        }

        public static void SetComparer(DependencyObject element, ISortComparer value)
        {
            element.SetValue(ComparerProperty, value);
        }
    }

    /// <summary>
    /// The column widths of the ListView or GridViewHeaderRowPresenter (a tree list's header row) it is
    /// attached to (the ColumnWidths attached property), keyed by column header (a statistic header by its
    /// definition's id): Obtain reads them from the columns, Apply writes them back.
    /// </summary>
    public class StatisticColumnWidths
    {
        public static readonly DependencyProperty ColumnWidthsProperty =
            DependencyProperty.RegisterAttached("ColumnWidths", typeof(StatisticColumnWidths), typeof(StatisticColumnWidths),
                new PropertyMetadata(null, OnColumnWidthsChanged));

        private DependencyObject _Element;

        public StatisticColumnWidths()
        {
            ColumnWidthList = new List<ColumnWidth>();
        }

        public List<ColumnWidth> ColumnWidthList { get; set; }

        public static StatisticColumnWidths GetColumnWidths(DependencyObject element)
        {
            return (StatisticColumnWidths)element.GetValue(ColumnWidthsProperty);
        }

        public static void SetColumnWidths(DependencyObject element, StatisticColumnWidths value)
        {
            element.SetValue(ColumnWidthsProperty, value);
        }

        public void ObtainColumnWidths()
        {
            var columns = Columns;
            if (columns == null)
            {
                return;
            }
            // A column's set width (resized or applied), else its laid-out width; a column not laid out
            // yet has none to keep.
            ColumnWidthList = columns.Select(column => new ColumnWidth { Id = ColumnId(column), Width = double.IsNaN(column.Width) ? column.ActualWidth : column.Width })
                                     .Where(width => width.Width > 0)
                                     .ToList();
        }

        public void ApplyColumnWidths()
        {
            var columns = Columns;
            if (columns == null || ColumnWidthList == null)
            {
                return;
            }
            foreach (GridViewColumn column in columns)
            {
                ApplyColumnWidth(column);
            }
        }

        internal void ApplyColumnWidth(GridViewColumn column)
        {
            ColumnWidth width = ColumnWidthList == null ? null : ColumnWidthList.FirstOrDefault(cw => cw != null && cw.Id == ColumnId(column));
            if (width != null)
            {
                column.Width = width.Width;
            }
        }

        /// <summary>
        /// Applies the widths and puts the columns in the order of the width list; columns not in the list keep their place after those.
        /// </summary>
        public void ApplyColumnWidthsAndOrder()
        {
            ApplyColumnWidths();
            var columns = Columns;
            if (columns == null || ColumnWidthList == null)
            {
                return;
            }
            int target = 0;
            foreach (ColumnWidth width in ColumnWidthList.Where(cw => cw != null))
            {
                GridViewColumn column = columns.FirstOrDefault(c => ColumnId(c) == width.Id);
                if (column == null)
                {
                    continue;
                }
                int index = columns.IndexOf(column);
                if (index != target)
                {
                    columns.Move(index, target);
                }
                target++;
            }
        }

        private GridViewColumnCollection Columns
        {
            get { return ColumnsOf(_Element); }
        }

        /// <summary>
        /// The columns of a ListView's GridView or of a GridViewHeaderRowPresenter, or null.
        /// </summary>
        internal static GridViewColumnCollection ColumnsOf(DependencyObject element)
        {
            var headerRow = element as GridViewHeaderRowPresenter;
            if (headerRow != null)
            {
                return headerRow.Columns;
            }
            var listView = element as ListView;
            var gridView = listView == null ? null : listView.View as GridView;
            return gridView == null ? null : gridView.Columns;
        }

        private static string ColumnId(GridViewColumn column)
        {
            var statistic = column.Header as Statistic;
            if (statistic != null && statistic.StatisticDefinition != null)
            {
                return statistic.StatisticDefinition.Id;
            }
            return column.Header == null ? string.Empty : column.Header.ToString();
        }

        private static void OnColumnWidthsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var oldWidths = e.OldValue as StatisticColumnWidths;
            if (oldWidths != null)
            {
                oldWidths._Element = null;
            }
            var newWidths = e.NewValue as StatisticColumnWidths;
            if (newWidths != null)
            {
                newWidths._Element = d;
                newWidths.ApplyColumnWidths();
            }
        }
    }

    /// <summary>
    /// Column header templates of a sortable list: the header with no mark, or with an ascending or descending mark.
    /// </summary>
    public static class ListViewSortingExtenderResources
    {
        public static DataTemplate HeaderTemplateSortNon
        {
            get { return HeaderTemplates.Create(null); }
        }

        public static DataTemplate HeaderTemplateSortAsc
        {
            get { return HeaderTemplates.Create("\u25B2"); }
        }

        public static DataTemplate HeaderTemplateSortDesc
        {
            get { return HeaderTemplates.Create("\u25BC"); }
        }
    }

    internal static class HeaderTemplates
    {
        /// <summary>
        /// A template showing the header (or its <paramref name="path"/> property) followed by <paramref name="mark"/>, if any.
        /// </summary>
        internal static DataTemplate Create(string mark, string path = null)
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, path == null ? new Binding() : new Binding(path));
            panel.AppendChild(content);

            if (mark != null)
            {
                var text = new FrameworkElementFactory(typeof(TextBlock));
                text.SetValue(TextBlock.TextProperty, mark);
                text.SetValue(FrameworkElement.MarginProperty, new Thickness(4, 0, 0, 0));
                panel.AppendChild(text);
            }

            var template = new DataTemplate { VisualTree = panel };
            template.Seal();
            return template;
        }
    }
}
