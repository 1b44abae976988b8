// Stand-in for the maker's statistics data model (PELMEDEX.Statistics.UI.DataModel): statistics, their definitions and categories, statistic groups and the factory that builds them from the catalog.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.Statistics.UI.DataModel.Parameters;

namespace PELMEDEX.Statistics.UI.DataModel
{
    // One statistic of the server's catalog.
    public class StatisticDefinition
    {
        public StatisticDefinition(string id, string displayString, bool isNumeric)
        {
            Guard.ArgumentNotNullOrEmptyString(id, "id");

            Id = id;
            DisplayString = displayString;
            IsNumeric = isNumeric;
        }

        public string Id { get; private set; }

        public string DisplayString { get; private set; }

        public bool IsNumeric { get; private set; }

        // The drill-down type the statistic names (the name a drill-down factory is registered under), or null; set by whoever plays the server.
        public string DrillDownTypeHint { get; set; }
    }

    // A category of the catalog and the statistics it holds.
    public class StatisticCategory
    {
        public StatisticCategory(string id, string displayString, IEnumerable<StatisticDefinition> statisticDefinitions)
        {
            Guard.ArgumentNotNullOrEmptyString(id, "id");
            Guard.ArgumentNotNull(statisticDefinitions, "statisticDefinitions");

            Id = id;
            DisplayString = displayString;
            StatisticDefinitions = statisticDefinitions.ToList().AsReadOnly();
        }

        public string Id { get; private set; }

        public string DisplayString { get; private set; }

        public IList<StatisticDefinition> StatisticDefinitions { get; private set; }
    }

    // Gives the text a statistic is shown with.
    public interface IStatisticDisplayString2
    {
        string GetDisplayString(Statistic statistic);
    }

    // Shows a fixed text.
    public class StatisticParameterExplicitDisplayString : IStatisticDisplayString2
    {
        private readonly string _DisplayString;

        public StatisticParameterExplicitDisplayString(string displayString)
        {
            _DisplayString = displayString;
        }

        public string GetDisplayString(Statistic statistic)
        {
            return _DisplayString;
        }
    }

    // Shows the display string of the statistic's parameter value of one parameter type.
    public class StatisticParameterOnlyDisplayString : IStatisticDisplayString2
    {
        private readonly ParameterTypeId _ParameterType;

        public StatisticParameterOnlyDisplayString(ParameterTypeId parameterType)
        {
            _ParameterType = parameterType;
        }

        public string GetDisplayString(Statistic statistic)
        {
            IStatisticParameterValue value = statistic.StatisticParameters.FirstOrDefault(pv => Equals(pv.ParameterType, _ParameterType));
            return value == null ? null : value.DisplayString;
        }
    }

    // A statistic of the catalog with the parameter values assigned to it. The definition is null when
    // the catalog does not know the statistic.
    public class Statistic
    {
        private readonly string _Id;
        private readonly List<IStatisticParameterValue> _StatisticParameters = new List<IStatisticParameterValue>();

        public Statistic(string id, StatisticDefinition statisticDefinition)
        {
            Guard.ArgumentNotNullOrEmptyString(id, "id");

            _Id = id;
            StatisticDefinition = statisticDefinition;
        }

        public Statistic(Statistic template)
        {
            Guard.ArgumentNotNull(template, "template");

            _Id = template._Id;
            StatisticDefinition = template.StatisticDefinition;
            StatisticDisplayStringProvider = template.StatisticDisplayStringProvider;
            _StatisticParameters.AddRange(template._StatisticParameters);
        }

        public StatisticDefinition StatisticDefinition { get; private set; }

        public IStatisticDisplayString2 StatisticDisplayStringProvider { get; set; }

        public IEnumerable<IStatisticParameterValue> StatisticParameters
        {
            get { return _StatisticParameters.ToList(); }
        }

        public string DisplayString
        {
            get
            {
                if (StatisticDisplayStringProvider != null)
                {
                    return StatisticDisplayStringProvider.GetDisplayString(this);
                }
                return StatisticDefinition != null ? StatisticDefinition.DisplayString : _Id;
            }
        }

        // The statistic id followed by its parameter values, e.g. "PELMEDEX.Queue:InteractionCount?PELMEDEX.Queue:Name=Sales".
        public object LookupKey
        {
            get
            {
                if (_StatisticParameters.Count == 0)
                {
                    return _Id;
                }
                return _Id + "?" + string.Join("&", _StatisticParameters.Select(pv => pv.ParameterType.Id + "=" + pv.Value));
            }
        }

        public StatisticKey StatisticKey
        {
            get { return new StatisticKey((string)LookupKey); }
        }

        // Sets the value for its parameter type, replacing an earlier value of that type.
        public void AssignStatisticParameter(IStatisticParameterValue parameterValue)
        {
            Guard.ArgumentNotNull(parameterValue, "parameterValue");

            _StatisticParameters.RemoveAll(pv => Equals(pv.ParameterType, parameterValue.ParameterType));
            _StatisticParameters.Add(parameterValue);
        }
    }

    // The statistics of one catalog category, each with its visibility.
    public class StatisticGroup : ItemStateList<Statistic, StatisticVisibility>, INotifyPropertyChanged
    {
        private bool _Expanded;

        public StatisticGroup(string groupId, string displayString)
        {
            Guard.ArgumentNotNullOrEmptyString(groupId, "groupId");

            GroupId = groupId;
            DisplayString = displayString;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string GroupId { get; private set; }

        public string DisplayString { get; private set; }

        public bool Expanded
        {
            get { return _Expanded; }
            set
            {
                if (value == _Expanded)
                {
                    return;
                }
                _Expanded = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Expanded"));
                }
            }
        }

        public int VisibleStatisticsCount
        {
            get { return this[StatisticVisibility.Visible].Count; }
        }

        // Shows the statistics whose definition ids are given and hides the others.
        public void UpdateVisibleStatistics(IEnumerable<string> visibleStatisticIds)
        {
            var ids = new HashSet<string>(visibleStatisticIds ?? Enumerable.Empty<string>());
            ModifyItemStates(statistic => statistic.StatisticDefinition != null && ids.Contains(statistic.StatisticDefinition.Id)
                ? StatisticVisibility.Visible
                : StatisticVisibility.Hidden);
        }

        public void AssignStatisticParameters(IEnumerable<IStatisticParameterValue> parameterValues)
        {
            Guard.ArgumentNotNull(parameterValues, "parameterValues");

            foreach (IStatisticParameterValue parameterValue in parameterValues.Where(pv => pv != null))
            {
                ForEach(statistic => statistic.AssignStatisticParameter(parameterValue));
            }
        }
    }

    public enum StatisticGroupFactoryStatDefinitionFilter
    {
        AllStats,
        OnlyNumericStats
    }

    // Builds statistic groups from the categories of the catalog (StatisticKeyResolver).
    public static class StatisticGroupFactory
    {
        // A group of every statistic of the category, all visible; null when the catalog lacks the category.
        public static StatisticGroup CreateStatisticGroup(string categoryId)
        {
            StatisticCategory category = IoCStatistic.Resolve<StatisticKeyResolver>().Categories.FirstOrDefault(c => c.Id == categoryId);
            return category == null ? null : CreateGroup(category, StatisticGroupFactoryStatDefinitionFilter.AllStats);
        }

        public static IEnumerable<StatisticGroup> CreateStatisticGroups(Func<StatisticCategory, bool> categoryFilter)
        {
            return CreateStatisticGroups(categoryFilter, StatisticGroupFactoryStatDefinitionFilter.AllStats);
        }

        public static IEnumerable<StatisticGroup> CreateStatisticGroups(Func<StatisticCategory, bool> categoryFilter, StatisticGroupFactoryStatDefinitionFilter definitionFilter)
        {
            Guard.ArgumentNotNull(categoryFilter, "categoryFilter");

            return IoCStatistic.Resolve<StatisticKeyResolver>().Categories
                .Where(categoryFilter)
                .Select(category => CreateGroup(category, definitionFilter))
                .ToList();
        }

        // Gives every statistic of the groups the visibility.
        public static void SetVisibilityForGroups(ItemStateList<StatisticGroup, StatisticVisibility> statisticGroups, StatisticVisibility visibility)
        {
            Guard.ArgumentNotNull(statisticGroups, "statisticGroups");

            statisticGroups.ForEach(group => group.ModifyItemStates(statistic => visibility));
        }

        private static StatisticGroup CreateGroup(StatisticCategory category, StatisticGroupFactoryStatDefinitionFilter definitionFilter)
        {
            var group = new StatisticGroup(category.Id, category.DisplayString);
            IEnumerable<StatisticDefinition> definitions = category.StatisticDefinitions;
            if (definitionFilter == StatisticGroupFactoryStatDefinitionFilter.OnlyNumericStats)
            {
                definitions = definitions.Where(definition => definition.IsNumeric);
            }
            group.AddRange(definitions.Select(definition => new Statistic(definition.Id, definition)), StatisticVisibility.Visible);
            return group;
        }
    }

    // The statistic catalog: the host adds the categories the server reports.
    public class StatisticKeyResolver
    {
        private readonly object _Lock = new object();
        private readonly List<StatisticCategory> _Categories = new List<StatisticCategory>();

        public IEnumerable<StatisticCategory> Categories
        {
            get
            {
                lock (_Lock)
                {
                    return _Categories.ToList();
                }
            }
        }

        public void AddCategory(StatisticCategory category)
        {
            Guard.ArgumentNotNull(category, "category");

            lock (_Lock)
            {
                _Categories.RemoveAll(c => c.Id == category.Id);
                _Categories.Add(category);
            }
        }

        // A statistic for the id; its definition is null when the catalog does not have it.
        public Statistic ResolveStatistic(string statisticId)
        {
            Guard.ArgumentNotNullOrEmptyString(statisticId, "statisticId");

            StatisticDefinition definition = Categories.SelectMany(c => c.StatisticDefinitions).FirstOrDefault(d => d.Id == statisticId);
            return new Statistic(statisticId, definition);
        }
    }

    // Named in the view's using aliases only.
    public class StatField
    {
    }

    public class StatObject
    {
    }

    // The container of the statistics services: Resolve makes one instance of a type on first use and
    // keeps it.
    public static class IoCStatistic
    {
        private static readonly object _Lock = new object();
        private static readonly Dictionary<Type, object> _Instances = new Dictionary<Type, object>();

        public static T Resolve<T>() where T : class, new()
        {
            lock (_Lock)
            {
                object instance;
                if (!_Instances.TryGetValue(typeof(T), out instance))
                {
                    instance = new T();
                    _Instances.Add(typeof(T), instance);
                }
                return (T)instance;
            }
        }
    }
}
