// Stand-in for the host's statistics dialog service and alert editor (PELMEDEX.Statistics.UI.Controls, .Alerts): shows a dialog modally over the host's window, and lists the statistics whose alerts are edited (the alert server is not stood in for).
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PELMEDEX.Statistics.UI.DataModel;

namespace PELMEDEX.Statistics.UI.Controls
{
    public class StatisticsDialogService : IStatisticsDialogService
    {
        public void ShowModalDialog(Window dialog)
        {
            Guard.ArgumentNotNull(dialog, "dialog");

            var application = Application.Current;
            if (application != null && application.MainWindow != null && application.MainWindow != dialog)
            {
                dialog.Owner = application.MainWindow;
            }
            dialog.ShowDialog();
        }
    }
}

namespace PELMEDEX.Statistics.UI.Controls.Alerts
{
    // Shows the statistics the view shows, with the preselected one selected, in a dialog.
    public class AlertsEditor : IEditAlerts2
    {
        private readonly IStatisticsDialogService _DialogService;

        public AlertsEditor(IStatisticsDialogService dialogService)
        {
            Guard.ArgumentNotNull(dialogService, "dialogService");
            _DialogService = dialogService;
        }

        public void EditAlerts(ItemStateList<StatisticGroup, StatisticVisibility> statisticGroups, Statistic selectedStatistic)
        {
            Guard.ArgumentNotNull(statisticGroups, "statisticGroups");

            Show(statisticGroups[StatisticVisibility.Visible].SelectMany(group => group[StatisticVisibility.Visible]), selectedStatistic);
        }

        public void EditAlerts(StatisticGroup statisticGroup, Statistic selectedStatistic)
        {
            Guard.ArgumentNotNull(statisticGroup, "statisticGroup");

            Show(statisticGroup[StatisticVisibility.Visible], selectedStatistic);
        }

        // The selected statistic may be a copy (a row's own statistic): the list's statistic of the
        // same definition is selected.
        private void Show(IEnumerable<Statistic> statistics, Statistic selectedStatistic)
        {
            List<Statistic> shown = statistics.ToList();
            Statistic selected = selectedStatistic == null || shown.Contains(selectedStatistic) || selectedStatistic.StatisticDefinition == null
                ? selectedStatistic
                : shown.FirstOrDefault(s => s.StatisticDefinition != null && s.StatisticDefinition.Id == selectedStatistic.StatisticDefinition.Id);
            var list = new ListBox { ItemsSource = shown, DisplayMemberPath = "DisplayString", SelectedItem = selected, Margin = new Thickness(8) };
            _DialogService.ShowModalDialog(new Window { Title = "Alerts", Content = list, Width = 320, Height = 400, WindowStartupLocation = WindowStartupLocation.CenterOwner });
        }
    }
}
