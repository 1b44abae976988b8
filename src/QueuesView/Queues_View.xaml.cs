/*
 * Code-behind for the queues statistic view. It creates the view model, loads the XAML and binds
 * the model as data context. It also scrolls the queue name list so that a newly selected entry is
 * visible.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module.QueuesView
{
    using System;
    using System.Windows.Controls;
    using PELMEDEX.Supervisor.Common.Module.StatisticView;
    using PELMEDEX.Statistics.UI.Controls;

    /// <summary>
    /// Interaction logic for Queues_View.xaml
    /// </summary>
    public partial class Queues_View : StatisticView
    {
        #region Constructors

        /// <summary>
        /// Construct a Queues_View
        /// </summary>
        public Queues_View()
            : base(MyViewState.Queues)
        {
            this.SupervisorViewModel = new Queues_ViewModel();

            this.InitializeComponent();
            // Bindings in the XAML resolve against this view model.
            this.DataContext = this.SupervisorViewModel;

        }
        private void QueueNameSelectionChangedHandler(object sender, SelectionChangedEventArgs e)
        {
            
            try
            {
                // The selection can change before the queues are loaded.
                ListBox queuesNameListBox = sender as ListBox;
                // Returns without scrolling when the sender is not a ListBox, the selection was
                // cleared, or the view is not loaded yet.
                if (queuesNameListBox == null || queuesNameListBox.SelectedItem == null || !this.IsLoaded)
                {
                    return;
                }

                queuesNameListBox.ScrollIntoView(queuesNameListBox.SelectedItem);
            }
            catch (Exception err)
            {
                // Scroll failures are logged and swallowed, so a selection change never propagates
                // an exception to the UI.
                TraceTopics.SystemModule.exception(err, "Queue name listbox could not scroll into view, check for 2 threads running in StopLoadingQueueNames");
            }
        }
        #endregion                
    }
}
