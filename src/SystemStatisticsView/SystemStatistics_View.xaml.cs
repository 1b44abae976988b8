/*
 * Builds the system statistics screen, passing its view state to the StatisticView base and
 * binding a new SystemStatistics_ViewModel as data context.
 */
#region

using PELMEDEX.Supervisor.Common.Module.StatisticView;
using StatField = PELMEDEX.Statistics.UI.DataModel.StatField;
using StatObject = PELMEDEX.Statistics.UI.DataModel.StatObject;

#endregion

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView
{
    public partial class SystemStatistics_View : StatisticView
    {
        #region Constructors

        public SystemStatistics_View() : base(MyViewState.SystemStatistics)
        {
            SupervisorViewModel = new SystemStatistics_ViewModel();
            InitializeComponent();
            // XAML bindings resolve against the same instance stored in SupervisorViewModel.
            DataContext = SupervisorViewModel;
        }

        #endregion

    }
}
