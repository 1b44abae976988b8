/*
 * Records which statistic groups are visible, along with their statistics and expanded state, as
 * serializable group entries, and later restores those visibilities onto a live list of groups.
 * FromStatisticGroups saves the entries, UpdateStatisticGroups applies them, and
 * VerifyPersistenceData checks each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.DataModel.Serialization;
using System.Xml.Serialization;

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView
{
    [Serializable()]    
    public class SystemStatistics_PersistenceModel
    {
        /// <summary>
        /// Not written to XML, so it is false after deserialization until set.
        /// </summary>
        [XmlIgnore]
        public bool PersistedDataValid { get; set; }            
        
        public List<StatisticGroupSerializer> StatisticGroups { get; set; }

        [XmlIgnore]
        public int VisibleStatisticCount
        {
            get
            {
                int returnValue = 0;

                if (this.StatisticGroups != null)
                {
                    // Sums the statistics across saved groups; for example, groups holding 3 and 2
                    // statistics give 5, and no saved list gives 0.
                    returnValue = this.StatisticGroups.Sum(statisticGroupSerializer => statisticGroupSerializer.Statistics.Count);
                }

                return returnValue;
            }
        }

        public void FromStatisticGroups(ItemStateList<StatisticGroup, StatisticVisibility> statisticGroups)
        {
            using (var t = TraceTopics.SystemModule.scope("Creating persistence data from statistic groups"))
            {
                StatisticGroups = new List<StatisticGroupSerializer>();

                // Only groups in the Visible state are recorded, and each call replaces the list.
                foreach (StatisticGroup statisticGroup in statisticGroups[StatisticVisibility.Visible])
                {
                    var groupSerializer = new StatisticGroupSerializer();
                    groupSerializer.FromStatisticGroup(statisticGroup);

                    StatisticGroups.Add(groupSerializer);
                }
            }
        }

        public void UpdateStatisticGroups(ItemStateList<StatisticGroup, StatisticVisibility> statisticGroups)
        {
            // Every group is hidden first, so a null saved list leaves all of them hidden.
            statisticGroups.ModifyItemStates((wsg) => StatisticVisibility.Hidden);

            if (StatisticGroups == null)
            {
                return;
            }

            foreach (StatisticGroup group in statisticGroups.AllItems)
            {
                // A live group is matched to the first saved entry whose Id equals its GroupId.
                StatisticGroupSerializer groupSerializer = StatisticGroups.Find(wsg => wsg.Id.Equals(group.GroupId));
                if (groupSerializer == null)
                {
                    // A group with no saved entry also has each of its statistics hidden.
                    group.ModifyItemStates(stat => StatisticVisibility.Hidden);
                    continue;
                }

                // A matched group is made visible again and gets back its saved visible statistics
                // and expanded state.
                statisticGroups.Add(group, StatisticVisibility.Visible);
                group.UpdateVisibleStatistics(groupSerializer.Statistics);
                group.Expanded = groupSerializer.Expanded;
            }
        }

        public bool VerifyPersistenceData()
        {
            // All groups must verify; an empty list returns true, no saved list false.
            return StatisticGroups != null && StatisticGroups.All(statisticGroupSerializer => statisticGroupSerializer.VerifyStatisticGroup());
        }
    }
}
