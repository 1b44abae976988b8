/*
 * Code-behind that builds the session manager statistics view. It gives a new view model its own
 * host interface, loads the XAML, and sets that view model as the data context.
 */
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Supervisor.Common.Module.StatisticView;

namespace PELMEDEX.Supervisor.SystemStats.Module.SessionManagerView
{

    /// <summary>
    /// Interaction logic for SessionManager_View.xaml
    /// </summary>
    public partial class SessionManager_View : StatisticView
    {
        public SessionManager_View()
            : base(MyViewState.SessionManagersStatistics)
        {            
            SupervisorViewModel = new SessionManager_ViewModel(this);
            InitializeComponent();
            DataContext = SupervisorViewModel;
        }        
    }
}
