/*
 * Builds a popup list view from drill-down data and keeps it sorted. CreatePopupContent fetches
 * the data for a statistic through the session. ExtractUserData then turns each type's list of
 * values into rows, one UserData per value index. CreateUserDataListView adds one column per type
 * and attaches a single shared UserDataTwoPropertiesComparer to every column. Header sorting sets
 * the comparer's first property, and context menu commands set its second property and direction.
 * Other commands copy one row or all rows to the clipboard. Initialize must run before any popup
 * is built, and each new popup replaces _ListView, _SortComparer and _Commands, which the command
 * lambdas read when they run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PELMEDEX.Client.Common.UI.ClipboardHelper;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;

namespace PELMEDEX.Supervisor.SystemStats.Module.DrillDowns
{
    /// <summary>
    /// Builds the drill-down list view for user data collection statistics.
    /// </summary>
    internal class UserDataCollectionDrillDownFactory : IStatisticDrilldownFactory
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UserDataCollectionDrillDownFactory"/> class.
        /// </summary>
        public UserDataCollectionDrillDownFactory(Session session)
        {
            Guard.ArgumentNotNull(session, "session");
            _Session = session;
            // Initialize creates WPF objects such as a DataTemplate and a FrameworkElementFactory,
            // so it is handed to the main-thread dispatcher instead of being called directly.
            MainThreadDispatcher.Execute(Initialize);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes member objects.
        /// </summary>
        protected void Initialize()
        {
            // One converter instance is shared by every column binding, so each cell that holds a
            // UTC timestamp string is shown in the session's local time.
            _DateConverter = new DateConverter(_Session);

            // The header template shows each column header as padded text: 8 units of horizontal
            // margin and 1 unit of vertical margin.
            _HeaderTemplate = new DataTemplate();

            var textElementFactory = new FrameworkElementFactory(typeof (ContentControl));
            textElementFactory.SetValue(ContentControl.MarginProperty, new Thickness(8, 1, 8, 1));
            // A Binding with no path binds to the data context itself, which for a header is the
            // Header value, here the type name.
            textElementFactory.SetBinding(ContentControl.ContentProperty, new Binding());

            _HeaderTemplate.VisualTree = textElementFactory;
        }

        /// <summary>
        /// Creates content for a content popup.
        /// </summary>
        public StatisticDrilldownContent CreatePopupContent(Statistic statistic, DrillDown drillDown)
        {
            // Both arguments must be non-null before the try block, so a guard failure is not
            // swallowed by the catch below.
            Guard.ArgumentNotNull(statistic, "statistic");
            Guard.ArgumentNotNull(drillDown, "drillDown");
            try
            {
                // The statistic key's URI string tells the session which statistic's drill-down
                // data to fetch.
                var statisticKey = statistic.StatisticKey.UriString;

                var data = drillDown.GetDrillDownData(_Session, statisticKey);
                return CreateUserDataListView(data);
            }
            catch (Exception exception)
            {
                // Failures while fetching or building are only traced. The caller gets null, the
                // same result as for an empty drill-down.
                TraceTopics.SystemModule.exception(exception);
            }
            return null;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Creates content for a view from the specified data.
        /// </summary>
        private StatisticDrilldownContent CreateUserDataListView(DrillDownData drillDownData)
        {
            // With no types there would be no columns and no rows, so no view is built and null
            // goes back to CreatePopupContent.
            if (drillDownData.Types.Count == 0)
            {
                TraceTopics.SystemModule.warning("Received no data on the drill-down query; not showing list view");
                return null;
            }
            List<UserData> userDataList = ExtractUserData(drillDownData);
            var gridView = new GridView();

            // With SelectionMode.Single, SelectedItems holds at most one row, which is the row
            // CopyLine reads. MaxHeight caps the popup at 350 units, and rows beyond that scroll.
            _ListView = new ListView
                            {
                                ItemsSource = userDataList,
                                SelectionMode = SelectionMode.Single,
                                View = gridView,
                                MaxHeight = 350
                            };
            // This handler runs on every visibility change. When the view is hidden, it disposes
            // the context commands and then drops the list.
            _ListView.IsVisibleChanged += (sender, e) =>
                                              {
                                                  // Only interested in when the list view becomes non-visible.
                                                  if (_ListView.IsVisible)
                                                  {
                                                      return;
                                                  }

                                                  // Dispose the context commands.
                                                  _Commands.ForEach(command => command.Dispose());
                                                  _Commands.Clear();
                                                  _Commands = null;
                                              };

            // Extend sorting of the list view.
            _ListView.SetValue(ListViewSortingExtender.IsListViewSortableProperty, true);
            // The pre-sort handler updates the shared comparer's first property and direction from
            // the clicked column.
            _ListView.SetValue(ListViewSortingExtender.PreSortEventProperty,
                               new EventHandler<PreSortEventArgs>(ListViewColumnHeader_Click));

            // One comparer serves all columns. It starts sorted ascending by the first type, and
            // the second property stays null, so only one column orders the rows until the user
            // picks a secondary column.
            _SortComparer = new UserDataTwoPropertiesComparer();
            _SortComparer.FirstPropertySort.Direction = ListSortDirection.Ascending;
            _SortComparer.FirstPropertySort.Property = drillDownData.Types.Count > 0
                                                           ? drillDownData.Types[0].Name
                                                           : null;
            _SortComparer.SecondPropertySort.Direction = ListSortDirection.Ascending;

            // Add columns to the list view with sort comparers.
            foreach (var type in drillDownData.Types)
            {
                var typeCopy = type;
                // The header must stay exactly the type name. Sorting, line copying and CSV export
                // use it as the key into UserData. For example, for type "Agent" the binding path
                // "[Agent]" reads row["Agent"] through the indexer, and a missing key shows as
                // null.
                var gridViewColumn = new GridViewColumn
                                         {
                                             Header = typeCopy.Name,
                                             HeaderTemplate = _HeaderTemplate,
                                             DisplayMemberBinding = new Binding("[" + typeCopy.Name + "]")
                                                                        {
                                                                            Converter = _DateConverter
                                                                        }
                                         };
                // Every column gets the same comparer instance, so a header click only changes
                // which property that comparer reads first.
                gridViewColumn.SetValue(ColumnSortComparer.ComparerProperty, _SortComparer);
                gridView.Columns.Add(gridViewColumn);
            }
            // The initial sort state, column 0 ascending, matches the comparer's initial first
            // property.
            _ListView.SetValue(ListViewSortingExtender.SortDirectionAndIndexProperty,
                               new ColumnSortDirectionAndIndex(0, ListSortDirection.Ascending));

            // The copy-line command is enabled only while a row is selected, and the copy-all
            // command only when the list has any rows.
            _Commands = new List<ContextMenuCommand>();
            _Commands.Add(new ContextMenuCommand(new SupervisorCommand(param => CopyLine(),
                                                                       param => _ListView.SelectedItems.Count > 0,
                                                                       Resources.CopyLineToClipboard)));
            _Commands.Add(new ContextMenuCommand(new SupervisorCommand(param => CopyAll(),
                                                                       param => userDataList.Count > 0,
                                                                       Resources.CopyAllToClipboard)));
            // The types are copied into a new list because BuildSecondSortCommand sorts its
            // argument in place. Without the copy, drillDownData.Types would be reordered.
            var types = new List<DrillDownDataEntry>();
            foreach (DrillDownDataEntry typeValues in drillDownData.Types)
            {
                types.Add(typeValues);
            }
            _Commands.Add(BuildSecondSortCommand(types));

            _ListView.SetValue(ContextCommandExtension.ContextMenuCommandsProperty, _Commands);

            // Sort the content.
            ListViewColumnHeader_Click(_ListView, new PreSortEventArgs());

            // The returned content wraps the list view that was just built.
            return new StatisticDrilldownContent(_ListView);
        }

        /// <summary>
        /// Wires up commands used to sort the drill down list view by the second property.
        /// </summary>
        private ContextMenuCommand BuildSecondSortCommand(List<DrillDownDataEntry> types)
        {
            // The submenu lists, in this order: Ascending, Descending, an empty command, a "no
            // second column" entry, and one entry per type, sorted by name in the current culture.
            var secondColumnCommand = new ContextMenuCommand
                                          {
                                              MenuHeader = Resources.SecondSortColumn
                                          };
            var commands = new List<ContextMenuCommand>();
            // The direction entries are enabled only while a second property is set. Their checked
            // state is read from the comparer each time the predicate runs, so it follows later
            // changes.
            commands.Add(new ContextMenuCommand(new SupervisorAutoToggleCommand(
                param => SetSecondSortDirection(ListSortDirection.Ascending),
                param => _SortComparer.SecondPropertySort.Property != null,
                () => _SortComparer.SecondPropertySort.Direction == ListSortDirection.Ascending,
                Resources.Ascending)));
            commands.Add(new ContextMenuCommand(new SupervisorAutoToggleCommand(
                param => SetSecondSortDirection(ListSortDirection.Descending),
                param => _SortComparer.SecondPropertySort.Property != null,
                () => _SortComparer.SecondPropertySort.Direction == ListSortDirection.Descending,
                Resources.Descending)));
            commands.Add(new ContextMenuCommand());
            // The "no second column" entry is always enabled and is checked while the second
            // property is null.
            commands.Add(new ContextMenuCommand(new SupervisorAutoToggleCommand(
                param => SetSecondSortProperty(null),
                param => true,
                () => _SortComparer.SecondPropertySort.Property == null,
                Resources.NoSecondSortColumn)));
            types.Sort((t1, t2) => string.Compare(t1.Name, t2.Name, StringComparison.CurrentCulture));
            // Each type entry is disabled while that type is the first sort property and checked
            // while it is the second. Both lambdas compare names at evaluation time, not when the
            // menu is built.
            types.ForEach(type => commands.Add(new ContextMenuCommand(new SupervisorAutoToggleCommand(param => SetSecondSortProperty(type.Name),
                                                                                                      param => _SortComparer.FirstPropertySort.Property != type.Name,
                                                                                                      () => _SortComparer.SecondPropertySort.Property == type.Name,
                                                                                                      type.Name))));
            secondColumnCommand.SubCommands = commands;
            return secondColumnCommand;
        }

        /// <summary>
        /// Sets the specified column to be sorted in the drill down list view.
        /// </summary>
        private void ListViewColumnHeader_Click(object sender, PreSortEventArgs e)
        {
            // The sender is expected to be the ListView built above, with a GridView as its view;
            // the casts throw otherwise.
            var listView = (ListView) sender;
            var gridView = (GridView) listView.View;

            if (gridView.Columns.Count == 0)
            {
                TraceTopics.SystemModule.status("Tried to sort with no columns; ignoring");
                return;
            }

            var sortColumnIndex =
                (int) listView.GetValue(ListViewSortingExtender.SortColumnIndexProperty);
            var directionAndIndex =
                (ColumnSortDirectionAndIndex) listView.GetValue(ListViewSortingExtender.SortDirectionAndIndexProperty);
            // A negative column index means no column is selected for sorting, so the comparer is
            // left unchanged.
            if (sortColumnIndex < 0)
            {
                TraceTopics.SystemModule.warning("Tried to sort with an invalid sort index {}", sortColumnIndex);
                return;
            }

            // The header is cast to string because the headers were set to type names at 276.
            var newSortProperty = (string) gridView.Columns[sortColumnIndex].Header;
            _SortComparer.FirstPropertySort.Property = newSortProperty;
            _SortComparer.FirstPropertySort.Direction = directionAndIndex.Direction;

            // If it is the same as the second property "turn off" the secondary.
            if (string.Equals(_SortComparer.FirstPropertySort.Property, _SortComparer.SecondPropertySort.Property, StringComparison.Ordinal))
            {
                _SortComparer.SecondPropertySort.Property = null;
                _SortComparer.SecondPropertySort.Direction = ListSortDirection.Ascending;
                // The default view is refreshed here because the secondary key changed outside the
                // header sort.
                var collectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(_ListView.ItemsSource);
                collectionView.Refresh();
            }
        }

        /// <summary>
        /// Sets the given property name for secondary sort and refreshes the collection view.
        /// </summary>
        private void SetSecondSortProperty(string propertyName)
        {
            // Passing null turns the secondary sort off, because Compare only uses
            // SecondPropertySort when its Property is non-null.
            _SortComparer.SecondPropertySort.Property = propertyName;
            // Refreshing the default collection view rebuilds its order so that the changed
            // comparer state shows in the rows.
            var collectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(_ListView.ItemsSource);
            collectionView.Refresh();
        }

        /// <summary>
        /// Sets the specified direction to sort by for the second sort property and refreshes the collection view.
        /// </summary>
        private void SetSecondSortDirection(ListSortDirection direction)
        {
            // The direction only matters while a second property is set; otherwise Compare never
            // reads it.
            _SortComparer.SecondPropertySort.Direction = direction;
            var collectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(_ListView.ItemsSource);
            collectionView.Refresh();
        }

        /// <summary>
        /// Copies the selected line.
        /// </summary>
        private void CopyLine()
        {
            var gridView = _ListView.View as GridView;
            // This relies on the command's CanExecute, which allows the call only while at least
            // one row is selected.
            var line = _ListView.SelectedItems[0] as UserData;

            StringBuilder sb = UserDataToClipboardLine(gridView, line);

            ClipboardHelper.SetClipboardText(sb.ToString());
        }

        /// <summary>
        /// Converts all data from one line of the list view to a string.
        /// </summary>
        private StringBuilder UserDataToClipboardLine(GridView gridView, UserData line)
        {
            // Each column gives one "Header:value" line, followed by one blank line at the end.
            // For example, columns Name and Start give "Name:x", then "Start:" with the local
            // time, then an empty line.
            var sb = new StringBuilder();

            foreach (var column in gridView.Columns)
            {
                sb.Append(column.Header);
                sb.Append(":");

                string value = line[column.Header.ToString()];
                // Values that parse as UTC timestamps are converted to session local time and
                // appended using DateTime's default formatting. Other values, including null, are
                // appended unchanged.
                if (IsValidDateTime(value))
                {
                    DateTime localTime = _Session.UtcStringToLocalTime(value);
                    sb.Append(localTime);
                }
                else
                {
                    sb.Append(value);
                }

                sb.Append(Environment.NewLine);
            }

            sb.Append(Environment.NewLine);
            return sb;
        }

        /// <summary>
        /// Copies all lines.
        /// </summary>
        private void CopyAll()
        {
            var gridView = _ListView.View as GridView;
            if (gridView == null)
            {
                return;
            }

            // Rows come from the original List<UserData> that was given as ItemsSource, so the
            // export follows extraction order, not the order shown on screen.
            var userDataList = _ListView.ItemsSource as List<UserData>;
            if (userDataList == null)
            {
                return;
            }

            var sb = new StringBuilder();
            // The CSV text is one header row followed by one row per UserData, in column order.
            sb.Append(GetCsvHeader(gridView.Columns));

            foreach (var line in userDataList)
            {
                UserDataToCsvLine(sb, gridView, line);
            }

            ClipboardHelper.SetClipboardText(sb.ToString());
        }

        /// <summary>
        /// Creates a header for all list view columns as a comma separated string.
        /// </summary>
        private string GetCsvHeader(IList<GridViewColumn> columns)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < columns.Count; i++)
            {
                sb.Append("\"");
                // Each header is wrapped in double quotes, with inner quotes doubled; for example,
                // He said "hi" becomes "He said ""hi""". A comma goes between fields but not after
                // the last one.
                sb.Append(columns[i].Header.ToString().Replace("\"", "\"\""));
                sb.Append("\"");
                if (i != columns.Count - 1)
                {
                    sb.Append(",");
                }
            }
            sb.Append(Environment.NewLine);
            return sb.ToString();
        }

        /// <summary>
        /// Converts UserData as a comma separated string.
        /// </summary>
        private void UserDataToCsvLine(StringBuilder sb, GridView gridView, UserData line)
        {
            for (var i = 0; i < gridView.Columns.Count; i++)
            {
                sb.Append("\"");

                // Each value is looked up by its column's header. A null value gives an empty
                // quoted field ("").
                string value = line[gridView.Columns[i].Header.ToString()];
                if (IsValidDateTime(value))
                {
                    // Timestamp values are written as local time without quote escaping. Other
                    // values have their double quotes doubled.
                    DateTime localTime = _Session.UtcStringToLocalTime(value);
                    sb.Append(localTime);
                }
                else
                {
                    sb.Append(value != null ? value.Replace("\"", "\"\"") : null);
                }

                sb.Append("\"");

                if (i != gridView.Columns.Count - 1)
                {
                    sb.Append(",");
                }
            }
            // The row is appended to the caller's builder, so CopyAll collects all rows in one
            // buffer.
            sb.Append(Environment.NewLine);
        }

        /// <summary>
        /// Extracts data from drill-down query results.
        /// </summary>
        private List<UserData> ExtractUserData(DrillDownData drillDownData)
        {
            var userDataList = new List<UserData>();
            if (drillDownData != null)
            {
                // Each type holds one column's values, and value number i goes to row i. For
                // example, A=[a0,a1] and B=[b0] give the rows {A:a0, B:b0} and {A:a1}. Row 1 has
                // no B, so its B cell is null.
                foreach (var type in drillDownData.Types)
                {
                    // The index restarts at 0 for each type so that values line up by position
                    // across columns.
                    var index = 0;
                    foreach (var data in type.Values)
                    {
                        AddUserData(userDataList, index++, type.Name, data);
                    }
                }
            }
            return userDataList;
        }

        /// <summary>
        /// Adds data to a user data object at specified index.
        /// </summary>
        /// <param name="userDataList"> A list of user data objects. </param>
        /// <param name="index">        Zero-based index of the user data object. </param>
        /// <param name="property">     The property. </param>
        /// <param name="data">         The data. </param>
        private static void AddUserData(IList<UserData> userDataList, int index, string property, string data)
        {
            // The list grows with empty rows until the index exists, so the row count equals the
            // longest value list.
            while (userDataList.Count <= index)
            {
                userDataList.Add(new UserData());
            }
            // If two types share a name, the later value overwrites the earlier one in that row.
            userDataList[index][property] = data;
        }

        /// <summary>
        /// Gets a value indicating whether the value is a valid date time.
        /// </summary>
        /// <param name="value"> The value. </param>
        /// <returns>
        /// <c>true</c> if the value is a valid date time; otherwise <c>false</c>.
        /// </returns>
        private static bool IsValidDateTime(string value)
        {
            DateTime timestamp;

            // Only exact matches to the listed formats count, parsed with the invariant culture. A
            // null value does not parse, so it is reported as not a date.
            return DateTime.TryParseExact(value, _UtcDateTimeFormats,
                                          System.Globalization.CultureInfo.InvariantCulture,
                                          System.Globalization.DateTimeStyles.None, out timestamp);
        }

        #endregion

        #region Private Types

        /// <summary>
        /// Formats of the UTC date time.
        /// </summary>
        private static readonly string[] _UtcDateTimeFormats =
            {
                @"yyyyMMddHHmmssK", @"yyyyMMdd'T'HHmmssZ", @"yyyyMMdd'T'HHmmss'.'FFFFFFFK", @"yyyyMMddHHmmss'.'FFFFFFFK"
            };

        /// <summary>
        /// Date converter.
        /// </summary>
        private class DateConverter : IValueConverter
        {
            /// <summary>
            /// The session provides UtcStringToLocalTime for the cell conversion.
            /// </summary>
            private readonly Session _Session;

            /// <summary>
            /// Initializes a new instance of the <see cref="DateConverter"/> class.
            /// </summary>
            /// <param name="session"> The session. </param>
            public DateConverter(Session session)
            {
                Guard.ArgumentNotNull(session, "session");
                _Session = session;
            }

            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // Non-null values go through ToString. Timestamp strings become local time in the
                // default DateTime format, other strings pass through unchanged, and null stays
                // null.
                var result = value != null ? value.ToString() : null;
                if (IsValidDateTime(result))
                {
                    DateTime localTime = _Session.UtcStringToLocalTime(result);
                    result = localTime.ToString();
                }
                return result;
            }

            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The columns only display values, so converting back is rejected.
                throw new NotSupportedException();
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// _ListView, _SortComparer and _Commands are set anew by each CreateUserDataListView call,
        /// and the sort and copy lambdas read them when they run.
        /// </summary>
        private readonly Session _Session;
        private DateConverter _DateConverter;
        private DataTemplate _HeaderTemplate;
        private ListView _ListView;
        private UserDataTwoPropertiesComparer _SortComparer;
        private List<ContextMenuCommand> _Commands;

        #endregion
    }
}
