/*
 * Combines four conditions into one watching flag: session connected, Initializer ready, view
 * model initialized and not hibernated. The delegate runs only when that flag flips. The
 * constructor subscribes to initializer and connection events and reads their current state; the
 * two public setters and both handlers recompute the flag. Dispose unsubscribes and forces the
 * flag to false, which calls the delegate with false if watching was on.
 */
using System;
using PELMEDEX.Components;
using PELMEDEX.IceLib.Connection;
using PELMEDEX.Statistics.UI.DataModel;

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView
{
  internal class SystemStatisticsWatchMonitor : IDisposable
  {
    private WatchDelegate _WatchDelegate;
    private bool _CurrentlyWatching;

    private bool _Connected;
    private bool _InitializerReady;
    private bool _Hibernated;
    private bool _ViewModelInitialized;

    /// <summary>
    /// Because _ViewModelInitialized starts false, the constructor's first update leaves the flag
    /// false and does not call the delegate.
    /// </summary>
    public SystemStatisticsWatchMonitor(WatchDelegate watchDelegate)
    {
      _WatchDelegate = watchDelegate;

      Initializer.InitializerStateChanged += InitializerStateChanged;

      ComponentContainerLocator.RootComponentContainer.Resolve<Session>().ConnectionStateChanged += ConnectionStateChanged;
      _Connected = ComponentContainerLocator.RootComponentContainer.Resolve<Session>().ConnectionState == ConnectionState.Up; 
      _InitializerReady = Initializer.InitializerState.Ready; 
      UpdateWatchedState();
    }

    public bool IsHibernated
    {
      get { return _Hibernated; }
      set
      {
        // Assigning an unchanged value returns early without recomputing.
        if (value == _Hibernated) return;
        _Hibernated = value;
        UpdateWatchedState();
      }
    }

    public bool ViewModelInitialized
    {
      get { return _ViewModelInitialized; }
      set
      {
        if (value == _ViewModelInitialized) return;
        _ViewModelInitialized = value;
        UpdateWatchedState();
      }
    }

    public bool CurrentlyWatching
    {
      get { return _CurrentlyWatching; }
      private set
      {
        if (value == _CurrentlyWatching) return;
        _CurrentlyWatching = value;
        // The delegate runs synchronously on whichever thread caused the change.
        _WatchDelegate(_CurrentlyWatching);
      }
    }

    private void InitializerStateChanged(object sender, InitializerStateChangedEventArgs e)
    {
      _InitializerReady = e.State.Ready;
      UpdateWatchedState();
    }

    private void ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
    {
      using (TraceTopics.SystemModule.scope(I3Trace.TraceLevel_Status, "Connection state changed to {}, reason {}", e.State, e.Reason))
      {
        _Connected = e.State == ConnectionState.Up;
        UpdateWatchedState();
      }
    }

    private void UpdateWatchedState()
    {
      // For example, connected, ready, initialized and not hibernated gives true; setting
      // IsHibernated to true then gives false and calls the delegate with false.
      CurrentlyWatching = _Connected && _InitializerReady && _ViewModelInitialized && !_Hibernated;
    }

    public void Dispose()
    {
      Initializer.InitializerStateChanged -= InitializerStateChanged;
      ComponentContainerLocator.RootComponentContainer.Resolve<Session>().ConnectionStateChanged -= ConnectionStateChanged;
      CurrentlyWatching = false;
    }
  }
}
