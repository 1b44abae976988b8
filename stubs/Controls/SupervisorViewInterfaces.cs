// Stand-in for the maker's supervisor view contracts (PELMEDEX.Statistics.UI.Controls, PELMEDEX.Supervisor.Common.Module.Interfaces): what a statistic view asks of its view model, and what the view offers its host and view model.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Statistics.UI.DataModel.Serialization;

namespace PELMEDEX.Statistics.UI.Controls
{
    /// <summary>
    /// The view model of a supervisor view. Before the view is created it is either given its saved
    /// state (Hydrate) or asked to run its new-view wizard; once shown it gets the session; it can be
    /// hibernated, asked for its state to save, and disposed.
    /// </summary>
    public interface ISupervisorViewModel : INotifyPropertyChanged, IDisposable
    {
        IHydrationResult Hydrate(List<SerializedType> serializedData);

        bool OpenNewViewWizard();

        void InitializeViewModel(Session session);

        void GetPersistenceData(List<SerializedType> serializedData);

        bool IsHibernated { set; }
    }

    /// <summary>
    /// A view that decides, from its saved state, whether it is created at all.
    /// </summary>
    public interface ISupervisorView
    {
        bool PreCreateView(object viewState);
    }


    /// <summary>
    /// What a statistic view offers its view model: showing that it is busy.
    /// </summary>
    public interface IStatisticViewHostInterface
    {
        bool BusyStatus { set; }
    }
}

namespace PELMEDEX.Supervisor.Common.Module.Interfaces
{
    /// <summary>
    /// A view that is told when it is closed.
    /// </summary>
    public interface ICloseView
    {
        void CloseView();
    }
}
