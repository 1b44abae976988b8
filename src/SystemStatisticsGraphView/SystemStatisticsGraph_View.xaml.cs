/*
 * Code-behind for the system statistics chart view. It creates its view model, loads the XAML, and
 * binds the chart control's context menu commands and chart options one-way to the view model
 * properties of those names; Dispose removes these bindings before disposing.
 */
using System.Windows;
using System.Windows.Data;
using PELMEDEX.Statistics.UI.Charts;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Supervisor.Common.Module.StatisticView;

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView
{
    /// <summary>
    /// Interaction logic for SystemStatisticsGraph_View.xaml
    /// </summary>
    public partial class SystemStatisticsGraph_View : StatisticView
    {
        public SystemStatisticsGraph_View()
            : base(MyViewState.SystemStatisticsChart)
        {
            SupervisorViewModel = new SystemStatisticsGraph_ViewModel();
            InitializeComponent();
            DataContext = SupervisorViewModel;
            _ChartControl.SetBinding(ChartControl.ContextMenuCommandsProperty, new Binding { Path = new PropertyPath("ContextMenuCommands"), Source = SupervisorViewModel, Mode = BindingMode.OneWay });
            _ChartControl.SetBinding(ChartControl.ChartOptionsProperty, new Binding { Path = new PropertyPath("ChartOptions"), Source = SupervisorViewModel, Mode = BindingMode.OneWay });
        }

        public override void Dispose()
        {
            // Bindings are cleared first, so the chart stops referencing the view model before the
            // base view and then the chart control are disposed.
            BindingOperations.ClearAllBindings(_ChartControl);
            base.Dispose();
            _ChartControl.Dispose();
        }
    }
}
