// Stand-in for the maker's alert editor (PELMEDEX.Statistics.UI.Controls.Alerts): the host's service that opens it.
using PELMEDEX.Statistics.UI.DataModel;

namespace PELMEDEX.Statistics.UI.Controls.Alerts
{
    // Opens the alert editor for the statistics of the groups, with one statistic preselected (or none).
    public interface IEditAlerts2
    {
        void EditAlerts(ItemStateList<StatisticGroup, StatisticVisibility> statisticGroups, Statistic selectedStatistic);

        void EditAlerts(StatisticGroup statisticGroup, Statistic selectedStatistic);
    }
}
