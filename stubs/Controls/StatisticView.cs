// Stand-in for the maker's statistic view base (PELMEDEX.Supervisor.Common.Module.StatisticView): a UserControl that drives its ISupervisorViewModel (saved state or new-view wizard before creation, session when first loaded once the saved state is verified, then the wizard's parameter queries, hibernation while unloaded, saved state on request, disposal).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Statistics.UI.Controls;
using PELMEDEX.Supervisor.Common.Module.Interfaces;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Serialization;

namespace PELMEDEX.Supervisor.Common.Module.StatisticView
{
    public class StatisticView : UserControl, ISupervisorView, ICloseView, IStatisticViewHostInterface, IDisposable
    {
        private static readonly XmlSerializer _StateSerializer = new XmlSerializer(typeof(List<SerializedType>));

        private bool _Initialized;
        private bool _Disposed;
        private List<Action> _HeldQueries;
        private HydrationVerifying _Hydration;

        public StatisticView(string viewStateId)
        {
            ViewStateId = viewStateId;
            Loaded += ViewLoaded;
            Unloaded += ViewUnloaded;
        }

        /// <summary>
        /// The key the view's saved state is kept under in the host's view state.
        /// </summary>
        public string ViewStateId { get; private set; }

        public ISupervisorViewModel SupervisorViewModel { get; protected set; }

        /// <summary>
        /// Called before the view is created: saved state (the text SaveViewState made) is handed to the
        /// view model; without any, the view model's new-view wizard decides whether the view is created.
        /// </summary>
        public bool PreCreateView(object viewState)
        {
            var savedState = viewState as string;
            if (!string.IsNullOrEmpty(savedState))
            {
                List<SerializedType> serializedData;
                using (var reader = new StringReader(savedState))
                {
                    serializedData = (List<SerializedType>)_StateSerializer.Deserialize(reader);
                }
                // A result still being verified is waited for before the view model gets its session.
                _Hydration = SupervisorViewModel.Hydrate(serializedData) as HydrationVerifying;
                return true;
            }
            // The wizard's parameter queries are answered once the view has its session.
            ParameterFromQueryProvider.HoldQueries();
            try
            {
                return SupervisorViewModel.OpenNewViewWizard();
            }
            finally
            {
                _HeldQueries = ParameterFromQueryProvider.ReleaseQueries();
            }
        }

        /// <summary>
        /// The view model's state to save, as text that PreCreateView takes back; null when there is
        /// nothing new to save (a view model not yet given its session, or one that gives no data), so
        /// the state saved before stays.
        /// </summary>
        public string SaveViewState()
        {
            if (!_Initialized)
            {
                return null;
            }
            var serializedData = new List<SerializedType>();
            SupervisorViewModel.GetPersistenceData(serializedData);
            if (serializedData.Count == 0)
            {
                return null;
            }
            using (var writer = new StringWriter())
            {
                _StateSerializer.Serialize(writer, serializedData);
                return writer.ToString();
            }
        }

        /// <summary>
        /// The view is closed: it no longer follows loading and unloading.
        /// </summary>
        public void CloseView()
        {
            Loaded -= ViewLoaded;
            Unloaded -= ViewUnloaded;
        }

        /// <summary>
        /// The view model shows it is busy through the view's wait cursor.
        /// </summary>
        public bool BusyStatus
        {
            set
            {
                if (CheckAccess())
                {
                    Cursor = value ? Cursors.Wait : null;
                }
                else
                {
                    Dispatcher.BeginInvoke(new Action(() => Cursor = value ? Cursors.Wait : null));
                }
            }
        }

        public virtual void Dispose()
        {
            if (_Disposed)
            {
                return;
            }
            _Disposed = true;
            CloseView();
            if (SupervisorViewModel != null)
            {
                SupervisorViewModel.Dispose();
            }
        }

        private void ViewLoaded(object sender, RoutedEventArgs e)
        {
            if (SupervisorViewModel == null)
            {
                return;
            }
            if (!_Initialized)
            {
                if (HydrationPending())
                {
                    return;
                }
                _Initialized = true;
                SupervisorViewModel.InitializeViewModel(ComponentContainerLocator.RootComponentContainer.Resolve<Session>());
                if (_HeldQueries != null)
                {
                    _HeldQueries.ForEach(send => send());
                    _HeldQueries = null;
                }
                return;
            }
            SupervisorViewModel.IsHibernated = false;
        }

        // True while the saved state handed over is still being verified; the view is loaded again once
        // it is.
        private bool HydrationPending()
        {
            var hydration = _Hydration;
            if (hydration == null)
            {
                return false;
            }
            hydration.PropertyChanged -= HydrationVerified;
            hydration.PropertyChanged += HydrationVerified;
            if (hydration.Result == null)
            {
                return true;
            }
            hydration.PropertyChanged -= HydrationVerified;
            _Hydration = null;
            return false;
        }

        private void HydrationVerified(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (IsLoaded && !_Disposed)
                {
                    ViewLoaded(this, null);
                }
            }));
        }

        private void ViewUnloaded(object sender, RoutedEventArgs e)
        {
            if (SupervisorViewModel != null && _Initialized)
            {
                SupervisorViewModel.IsHibernated = true;
            }
        }
    }
}
