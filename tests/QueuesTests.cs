/*
 * Checks that the Queues view's saved settings come back from a save and restore. It also checks
 * that the two queue name comparers order watched queue statistics as expected. QueueNames builds
 * real watched statistics through the statistic watcher service and feeds each its interaction
 * count. Sorted renders a comparer's order as one comma-joined string, so a single assertion
 * checks the whole order.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PELMEDEX.IceLib.Interactions;
using PELMEDEX.Queues.UI.QueueControlColumns;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Parameters;
using PELMEDEX.Statistics.UI.DataModel.Queues;
using PELMEDEX.Supervisor.SystemStats.Module.QueuesView;
using Xunit;

namespace PELMEDEX.Supervisor.SystemStats.Module.Tests
{
    /// <summary>
    /// The Queues view's saved settings and the order of its queue names.
    /// </summary>
    public class QueuesTests
    {
        /// <summary>
        /// Every column gets the same width of 50, so only the ids and their count matter to these
        /// tests.
        /// </summary>
        private static List<PersistedQueueColumn> Columns(params string[] ids)
        {
            return ids.Select(id => new PersistedQueueColumn { ColumnId = id, Width = 50 }).ToList();
        }

        [Fact]
        public void TheQueueSettingsSurviveASaveAndARestore()
        {
            TestHost.Start();
            // Single throws unless the interaction type parameter offers exactly one value named
            // Chat.
            var interactionType = new InteractionTypeParameter().ParameterValues.Single(value => value.Value == "Chat");
            // ParameterValues holds the queue type first and the interaction type second, and the
            // asserts below read them back by position.
            var model = new Queues_PersistenceModel
            {
                ParameterValues = new[] { new QueueTypeParameterValue(QueueType.Workgroup), interactionType },
                QueueMap = new Dictionary<QueueType, IStatisticParameterValue>
                {
                    { QueueType.Line, StatisticParameterValueFactory.CreateStatisticParameter(QueueNameParameter.QueueNameId, "Sales", null) },
                    { QueueType.Workgroup, StatisticParameterValueFactory.CreateStatisticParameter(QueueNameParameter.QueueNameId, "Support", null) },
                    { QueueType.Station, null },
                    { QueueType.User, null }
                },
                // A single column is no saved layout: that queue falls back to the default columns.
                QueueColumnMap = new Dictionary<QueueType, List<PersistedQueueColumn>>
                {
                    { QueueType.Line, Columns("Name", "State") },
                    { QueueType.Workgroup, Columns("Name") }
                },
                QueueListWidth = 210,
                SortByActivity = true
            };

            var restored = TestHost.SaveAndRestore(model);

            var parameterValues = restored.ParameterValues.ToList();
            Assert.Equal(QueueType.Workgroup, QueueTypeParameterValue.TypeFromParameterValue(parameterValues[0]));
            Assert.Equal(interactionType.ParameterType, parameterValues[1].ParameterType);
            Assert.Equal("Chat", parameterValues[1].Value);
            var queueMap = restored.QueueMap;
            Assert.Equal("Sales", queueMap[QueueType.Line].Value);
            Assert.Equal("Support", queueMap[QueueType.Workgroup].Value);
            // A queue type saved with no selected name is expected to come back as null, not be
            // dropped.
            Assert.Null(queueMap[QueueType.Station]);
            var columnMap = restored.QueueColumnMap;
            // Of the two saved column lists only Line's survives, so Workgroup is absent from the
            // restored keys rather than kept with its one column.
            Assert.Equal(new[] { QueueType.Line }, columnMap.Keys.ToArray());
            Assert.Equal(new[] { "Name", "State" }, columnMap[QueueType.Line].Select(c => c.ColumnId));
            Assert.Equal(210, restored.QueueListWidth);
            Assert.True(restored.SortByActivity);
        }

        /// <summary>
        /// Queue names with their interaction counts, as the server reports them.
        /// </summary>
        private static List<object> QueueNames(params object[] namesAndCounts)
        {
            // Arguments alternate name then count, so the loop steps by two. ("Sales", 3,
            // "Billing", 7) makes a Sales statistic from index 0 and a Billing one from index 2.
            // An odd count or a value of the wrong type fails the casts.
            var group = new StatisticGroup("PELMEDEX.Queue", "Queues");
            for (int i = 0; i < namesAndCounts.Length; i += 2)
            {
                // Each statistic shows its queue name as its display string, and that string is
                // how the loop below and Sorted find it again.
                var statistic = new Statistic("PELMEDEX.Queue:InteractionCount", null) { StatisticDisplayStringProvider = new StatisticParameterExplicitDisplayString((string)namesAndCounts[i]) };
                statistic.AssignStatisticParameter(StatisticParameterValueFactory.CreateStatisticParameter(QueueNameParameter.QueueNameId, (string)namesAndCounts[i], null));
                group.Add(statistic, StatisticVisibility.Visible);
            }
            var watched = new WatchedStatisticGroup(group);
            var service = IoCStatistic.Resolve<StatisticWatcherService>();
            // The counts are pushed between starting and stopping the watch, each keyed by the
            // statistic's lookup key.
            service.StartWatchingStatistics(watched);
            foreach (var statistic in watched.WatchedStatistics.ToList())
            {
                // The count sits just after its name: Billing is found at index 2, so its count 7
                // is read from index 3. IndexOf returns the first match, so a repeated name would
                // get the first occurrence's count.
                int index = System.Array.IndexOf(namesAndCounts, statistic.DisplayString);
                service.UpdateStatisticValue(statistic.Statistic.LookupKey, (int)namesAndCounts[index + 1]);
            }
            service.StopWatchingStatistics(watched);
            // The sort test needs these statistics to still carry the counts set above after the
            // watch has stopped.
            return watched.WatchedStatistics.Cast<object>().ToList();
        }

        private static string Sorted(IComparer comparer, List<object> items)
        {
            // ArrayList.Sort takes the non-generic IComparer the queue comparers implement. Any
            // item that is not a watched statistic is rendered as a dash.
            var list = new ArrayList(items);
            list.Sort(comparer);
            return string.Join(",", list.Cast<object>().Select(item => item is WatchedStatistic ? ((WatchedStatistic)item).DisplayString : "-"));
        }

        [Fact]
        public void QueueNamesSortByActivityThenNameOrByNameAlone()
        {
            // Sales and Support share 3 interactions, so only the name can break their tie.
            var names = QueueNames("Sales", 3, "Billing", 7, "Support", 3, "Archive", 0);
            names.Add("not a statistic");

            // By activity the most interactions come first: Billing 7, then the tied Sales and
            // Support by name, then Archive 0. The plain string is expected ahead of every
            // statistic in both orders.
            Assert.Equal("-,Billing,Sales,Support,Archive", Sorted(new QueueInteractionCountComparer(), names));
            // By name the counts are ignored: Archive, Billing, Sales, Support.
            Assert.Equal("-,Archive,Billing,Sales,Support", Sorted(new QueueInteractionNameComparer(), names));
        }
    }
}
