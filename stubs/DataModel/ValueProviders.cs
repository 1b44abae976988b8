// Stand-in for the maker's statistics data model (PELMEDEX.Statistics.UI.DataModel): the registry of value-provider factories for composed statistics.
using System.Collections.Generic;

namespace PELMEDEX.Statistics.UI.DataModel
{
    // A statistic key template; its identifier is the statistic id before any parameter part.
    public class StatisticKeyTemplate
    {
        public StatisticKeyTemplate(string template)
        {
            Guard.ArgumentNotNullOrEmptyString(template, "template");

            int parameterStart = template.IndexOf('?');
            StatisticIdentifier = parameterStart < 0 ? template : template.Substring(0, parameterStart);
        }

        public string StatisticIdentifier { get; private set; }
    }

    // Provides a statistic's value bounded above by the value of another statistic.
    public class UpperBoundedStatisticValueProviderFactory
    {
        public UpperBoundedStatisticValueProviderFactory(string upperBoundStatisticIdentifier)
        {
            Guard.ArgumentNotNullOrEmptyString(upperBoundStatisticIdentifier, "upperBoundStatisticIdentifier");

            UpperBoundStatisticIdentifier = upperBoundStatisticIdentifier;
        }

        public string UpperBoundStatisticIdentifier { get; private set; }
    }

    // Which factory provides the values of which statistic.
    public class StatisticValueProviderServer
    {
        private readonly object _Lock = new object();
        private readonly Dictionary<string, UpperBoundedStatisticValueProviderFactory> _Factories = new Dictionary<string, UpperBoundedStatisticValueProviderFactory>();

        public void SetStatisticValueProviderFactory(string statisticIdentifier, UpperBoundedStatisticValueProviderFactory factory)
        {
            Guard.ArgumentNotNullOrEmptyString(statisticIdentifier, "statisticIdentifier");
            Guard.ArgumentNotNull(factory, "factory");

            lock (_Lock)
            {
                _Factories[statisticIdentifier] = factory;
            }
        }

        // Host side: the factories set so far, by statistic identifier.
        public IDictionary<string, UpperBoundedStatisticValueProviderFactory> StatisticValueProviderFactories
        {
            get
            {
                lock (_Lock)
                {
                    return new Dictionary<string, UpperBoundedStatisticValueProviderFactory>(_Factories);
                }
            }
        }
    }
}
