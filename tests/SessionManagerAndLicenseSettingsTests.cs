/*
 * Saves and restores the persistence models of the Session Managers and License Statistics views
 * through the started test host. Each field must come back as set: column widths, nested expanded
 * rows, the license type parameter, the group's shown statistics, and the sort column and
 * direction.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Statistics.UI.Controls.ListViewSortingExtensions;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView;
using Xunit;

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    /// <summary>
    /// The saved settings of the Session Managers and License Statistics views.
    /// </summary>
    public class SessionManagerAndLicenseSettingsTests
    {
        [Fact]
        public void SessionManagerWidthsAndExpandedRowsSurviveASaveAndARestore()
        {
            TestHost.Start();
            // The expanded rows are nested, with a server row holding its session manager row in
            // Children. Both a true and a false Expanded flag must survive, not only the expanded
            // rows.
            var model = new SessionManager_PersistenceModel
            {
                ColumnWidths = new List<ColumnWidth> { new ColumnWidth { Id = "Server", Width = 120.5 } },
                StatisticTreeListExpandedRows = new List<TreeListRow>
                {
                    new TreeListRow { Id = "ServerA", Expanded = true, Children = new List<TreeListRow> { new TreeListRow { Id = "ServerA/SM1", Expanded = false } } }
                }
            };

            var restored = TestHost.SaveAndRestore(model);

            // The width 120.5 checks that fractional widths are kept rather than rounded.
            Assert.Equal(120.5, restored.ColumnWidths.Single(w => w.Id == "Server").Width);
            var row = restored.StatisticTreeListExpandedRows.Single();
            Assert.Equal("ServerA", row.Id);
            Assert.True(row.Expanded);
            Assert.Equal("ServerA/SM1", row.Children.Single().Id);
            Assert.False(row.Children.Single().Expanded);
        }

        [Fact]
        public void LicenseTypeSelectionWidthsAndSortSurviveASaveAndARestore()
        {
            TestHost.Start();
            // SerializableParameterValues is left empty, so only the separately kept license type
            // parameter carries a parameter value through the save.
            var model = new LicenseStatistics_PersistenceModel
            {
                // The group's shown statistics, as the view model saves them.
                StatisticGroupSerializer = new StatisticGroupSerializer { Id = "PELMEDEX.Licenses", Expanded = true, Statistics = new List<string> { "PELMEDEX.Licenses:InUse", "PELMEDEX.Licenses:Total" } },
                SerializableParameterValues = new List<ParameterValueSerializer>(),
                LicenseTypeParameterSerializer = new ParameterValueSerializer(StatisticParameterValueFactory.CreateStatisticParameter("PELMEDEX.Licenses:LicenseType", "Client Access")),
                ColumnWidths = new List<ColumnWidth> { new ColumnWidth { Id = "License", Width = 80 } },
                SortDirectionAndIndex = new ColumnSortDirectionAndIndex(1, ListSortDirection.Descending)
            };

            var restored = TestHost.SaveAndRestore(model);

            // The license type comes back as a serializer and is turned back into a parameter
            // value, whose type id and value must match those given to the factory.
            var licenseType = restored.LicenseTypeParameterSerializer.ToParameterValue();
            Assert.Equal("PELMEDEX.Licenses:LicenseType", licenseType.ParameterType.Id);
            Assert.Equal("Client Access", licenseType.Value);
            Assert.Equal(80, restored.ColumnWidths.Single().Width);
            // Column 1 sorted descending must come back as both its index and its direction.
            Assert.Equal(1, restored.SortDirectionAndIndex.ColumnIndex);
            Assert.Equal(ListSortDirection.Descending, restored.SortDirectionAndIndex.Direction);
            var group = restored.StatisticGroupSerializer;
            Assert.Equal("PELMEDEX.Licenses", group.Id);
            Assert.True(group.Expanded);
            // The statistic ids are expected back in their saved order, InUse before Total.
            Assert.Equal(new[] { "PELMEDEX.Licenses:InUse", "PELMEDEX.Licenses:Total" }, group.Statistics);
        }
    }
}
