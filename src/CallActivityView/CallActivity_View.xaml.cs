/*
 * Builds the call-activity view by passing the CallActivity state to the base StatisticView,
 * creating its view model, loading the XAML and binding that view model as the data context.
 */
using PELMEDEX.Statistics.UI.Controls;

namespace PELMEDEX.Supervisor.SystemStats.Module.CallActivityView
{
  /// <summary>
  /// Interaction logic for CallActivity_View.xaml
  /// </summary>
  public partial class CallActivity_View : PELMEDEX.Supervisor.Common.Module.StatisticView.StatisticView
  {
    public CallActivity_View()
      : base(MyViewState.CallActivity)
    {
      SupervisorViewModel = new CallActivity_ViewModel();

      InitializeComponent();

      DataContext = SupervisorViewModel;
    }
  }
}
