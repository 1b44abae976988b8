// Stand-in for the maker's statistic selection models (PELMEDEX.Statistics.UI.Controls.Wizard): which statistics of statistic groups the user picks, applied to the groups on request.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PELMEDEX.Statistics.UI.DataModel;

namespace PELMEDEX.Statistics.UI.Controls.Wizard
{
    /// <summary>
    /// Something that contributes a number of selected items, and tells when the number changes.
    /// </summary>
    public interface IItemCountContributor
    {
        int ItemCount { get; }

        event EventHandler ItemCountChanged;
    }

    /// <summary>
    /// One statistic and whether it is picked.
    /// </summary>
    public class StatisticSelection : INotifyPropertyChanged
    {
        private readonly Action _Changed;
        private bool _IsSelected;

        internal StatisticSelection(Statistic statistic, bool isSelected, Action changed)
        {
            Statistic = statistic;
            _IsSelected = isSelected;
            _Changed = changed;
        }

        public Statistic Statistic { get; private set; }

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                if (value == _IsSelected)
                {
                    return;
                }
                _IsSelected = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("IsSelected"));
                }
                _Changed();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// The statistics of one group, each picked when it is visible in the group.
    /// </summary>
    public class StatisticGroupSelection
    {
        internal StatisticGroupSelection(StatisticGroup statisticGroup, Action changed)
        {
            StatisticGroup = statisticGroup;
            Statistics = new ReadOnlyCollection<StatisticSelection>(statisticGroup.AllItems
                .Select(statistic => new StatisticSelection(statistic, statisticGroup[statistic] == StatisticVisibility.Visible, changed))
                .ToList());
        }

        public StatisticGroup StatisticGroup { get; private set; }

        public ReadOnlyCollection<StatisticSelection> Statistics { get; private set; }

        /// <summary>
        /// Picked statistics become visible in the group, the others hidden.
        /// </summary>
        internal void ApplyChanges()
        {
            foreach (StatisticSelection selection in Statistics)
            {
                StatisticGroup[selection.Statistic] = selection.IsSelected ? StatisticVisibility.Visible : StatisticVisibility.Hidden;
            }
        }
    }

    /// <summary>
    /// Picking statistics in several statistic groups; nothing changes in the groups until ApplyChanges.
    /// </summary>
    public class StatisticGroupsSelectionViewModel : IItemCountContributor, IDisposable
    {
        public StatisticGroupsSelectionViewModel(ItemStateList<StatisticGroup, StatisticVisibility> statisticGroups, StatisticGroup initialSelectedGroup)
        {
            Guard.ArgumentNotNull(statisticGroups, "statisticGroups");

            Groups = new ReadOnlyCollection<StatisticGroupSelection>(statisticGroups.AllItems
                .Select(group => new StatisticGroupSelection(group, OnItemCountChanged))
                .ToList());
            SelectedGroup = Groups.FirstOrDefault(group => group.StatisticGroup == initialSelectedGroup);
        }

        public ReadOnlyCollection<StatisticGroupSelection> Groups { get; private set; }

        public StatisticGroupSelection SelectedGroup { get; set; }

        public IItemCountContributor CountContributor
        {
            get { return this; }
        }

        public int ItemCount
        {
            get { return Groups.Sum(group => group.Statistics.Count(statistic => statistic.IsSelected)); }
        }

        public event EventHandler ItemCountChanged;

        public void ApplyChanges()
        {
            foreach (StatisticGroupSelection group in Groups)
            {
                group.ApplyChanges();
            }
        }

        public void Dispose()
        {
            ItemCountChanged = null;
        }

        private void OnItemCountChanged()
        {
            var handler = ItemCountChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
