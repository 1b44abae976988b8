/*
 * Wraps a WatchedStatisticGroup given to the constructor and owns it: Dispose disposes the group
 * and clears the property.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView
{
  public class WatchedStatisticGroup_DataModel : System.IDisposable
  {
    public WatchedStatisticGroup_DataModel()
      : this(null)
    {
    }

    public WatchedStatisticGroup_DataModel(PELMEDEX.Statistics.UI.DataModel.WatchedStatisticGroup watchedGroup)
    {
      Guard.ArgumentNotNull(watchedGroup, "watchedGroup");

      WatchedStatisticGroup = watchedGroup;
    }

    /// <summary>
    /// The setter is private, so the group is set only by the constructor and cleared only by
    /// Dispose.
    /// </summary>
    public PELMEDEX.Statistics.UI.DataModel.WatchedStatisticGroup WatchedStatisticGroup { get; private set; }

    public void Dispose()
    {
      WatchedStatisticGroup.Dispose();
      WatchedStatisticGroup = null;
    }
  }
}
