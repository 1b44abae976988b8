// Stand-in for the maker's statistic drill-down registry (PELMEDEX.Statistics.UI.Controls): factories that build popup content for a statistic's drill-down, registered by name.
using System.Collections.Generic;
using System.Windows;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.DataModel;

namespace PELMEDEX.Statistics.UI.Controls
{
    public interface IStatisticDrilldownFactory
    {
        StatisticDrilldownContent CreatePopupContent(Statistic statistic, DrillDown drillDown);
    }

    /// <summary>
    /// The content a drill-down popup shows.
    /// </summary>
    public class StatisticDrilldownContent
    {
        public StatisticDrilldownContent(FrameworkElement content)
        {
            Guard.ArgumentNotNull(content, "content");
            Content = content;
        }

        public FrameworkElement Content { get; private set; }
    }

    /// <summary>
    /// The registry of drill-down factories, keyed by the drill-down's name.
    /// </summary>
    public class StatisticDrilldownFactoryServer
    {
        private static readonly StatisticDrilldownFactoryServer _Instance = new StatisticDrilldownFactoryServer();

        private readonly object _Lock = new object();
        private readonly Dictionary<string, IStatisticDrilldownFactory> _GenericFactories = new Dictionary<string, IStatisticDrilldownFactory>();

        public static StatisticDrilldownFactoryServer Instance
        {
            get { return _Instance; }
        }

        public void AddGenericFactory(string name, IStatisticDrilldownFactory factory)
        {
            Guard.ArgumentNotNullOrEmptyString(name, "name");
            Guard.ArgumentNotNull(factory, "factory");
            lock (_Lock)
            {
                _GenericFactories[name] = factory;
            }
        }
    }
}
