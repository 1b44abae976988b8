// Stand-in for the maker's statistic parameters (PELMEDEX.Statistics.UI.DataModel.Parameters): parameter values and their images, parameters a view selects values of (a chained collection loads their values), the parameter values the server knows (set by the host, with a change event), and the query provider, answered like a server round trip after the view has its session.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using PELMEDEX.IceLib.Statistics;
using PELMEDEX.ResourcesCommon;

namespace PELMEDEX.Statistics.UI.DataModel.Parameters
{
    public interface IStatisticParameterValue
    {
        ParameterValue ParameterValue { get; }

        ParameterTypeId ParameterType { get; }

        string Value { get; }

        string DisplayString { get; }

        IImageContainer Image { get; }
    }

    // A parameter value; without an image of its own it shows the one registered for its type.
    public class StatisticParameterValue : IStatisticParameterValue
    {
        public const string All = "[[*]]";
        public const string NoFilter = "[[]]";

        private readonly IImageContainer _Image;

        public StatisticParameterValue(ParameterValue parameterValue, string displayString, IImageContainer image)
        {
            Guard.ArgumentNotNull(parameterValue, "parameterValue");

            ParameterValue = parameterValue;
            DisplayString = displayString ?? parameterValue.Value;
            _Image = image;
        }

        public ParameterValue ParameterValue { get; private set; }

        public ParameterTypeId ParameterType
        {
            get { return ParameterValue.Type; }
        }

        public string Value
        {
            get { return ParameterValue.Value; }
        }

        public string DisplayString { get; private set; }

        public IImageContainer Image
        {
            get { return _Image ?? StatisticParameterValueImageService.GetParameterImage(this); }
        }

        // Two values are equal when their type and value are, so a list offers a value given
        // separately as the one it holds.
        public override bool Equals(object obj)
        {
            var other = obj as StatisticParameterValue;
            return other != null && Equals(ParameterType, other.ParameterType) && Value == other.Value;
        }

        public override int GetHashCode()
        {
            return ParameterType.GetHashCode() ^ (Value ?? string.Empty).GetHashCode();
        }

        public override string ToString()
        {
            return DisplayString;
        }
    }

    public static class StatisticParameterValueFactory
    {
        public static IStatisticParameterValue CreateStatisticParameter(string parameterTypeId, string value)
        {
            return CreateStatisticParameter(new ParameterValue(new ParameterTypeId(parameterTypeId), value));
        }

        public static IStatisticParameterValue CreateStatisticParameter(ParameterTypeId parameterType, string value, IImageContainer image)
        {
            return new StatisticParameterValue(new ParameterValue(parameterType, value), null, image);
        }

        public static IStatisticParameterValue CreateStatisticParameter(ParameterValue parameterValue)
        {
            return new StatisticParameterValue(parameterValue, null, null);
        }
    }

    // The image of each parameter type's values, as a function of the value.
    public static class StatisticParameterValueImageService
    {
        private static readonly object _Lock = new object();
        private static readonly Dictionary<string, Func<IStatisticParameterValue, IImageContainer>> _Images = new Dictionary<string, Func<IStatisticParameterValue, IImageContainer>>();

        // A null function removes the type's registration.
        public static void RegisterParameterImage(ParameterTypeId parameterType, Func<IStatisticParameterValue, IImageContainer> image)
        {
            Guard.ArgumentNotNull(parameterType, "parameterType");

            lock (_Lock)
            {
                if (image == null)
                {
                    _Images.Remove(parameterType.Id);
                }
                else
                {
                    _Images[parameterType.Id] = image;
                }
            }
        }

        // The image registered for the value's type, or null.
        public static IImageContainer GetParameterImage(IStatisticParameterValue parameterValue)
        {
            Guard.ArgumentNotNull(parameterValue, "parameterValue");

            Func<IStatisticParameterValue, IImageContainer> image;
            lock (_Lock)
            {
                _Images.TryGetValue(parameterValue.ParameterType.Id, out image);
            }
            return image == null ? null : image(parameterValue);
        }
    }

    // The parameter values the server knows, set by the host: values of a type, optionally only under
    // given values of other types (e.g. the queue names of one queue type). Setting values raises
    // ParameterValuesChanged.
    public static class StatisticParameterValueCatalog
    {
        private static readonly object _Lock = new object();
        private static readonly List<Entry> _Entries = new List<Entry>();

        public static event EventHandler ParameterValuesChanged;

        public static void SetParameterValues(ParameterTypeId parameterType, IEnumerable<string> values, params ParameterValue[] filter)
        {
            Guard.ArgumentNotNull(parameterType, "parameterType");
            Guard.ArgumentNotNull(values, "values");

            var entry = new Entry(parameterType.Id, Keys(filter), values.ToList());
            lock (_Lock)
            {
                _Entries.RemoveAll(e => e.Type == entry.Type && e.Filter.SetEquals(entry.Filter));
                _Entries.Add(entry);
            }

            EventHandler handler = ParameterValuesChanged;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        // The values of the type whose filter values are all among the given ones.
        public static IList<string> GetParameterValues(ParameterTypeId parameterType, IEnumerable<ParameterValue> filter)
        {
            Guard.ArgumentNotNull(parameterType, "parameterType");

            HashSet<string> given = Keys(filter);
            lock (_Lock)
            {
                return _Entries.Where(e => e.Type == parameterType.Id && e.Filter.IsSubsetOf(given))
                    .SelectMany(e => e.Values)
                    .Distinct()
                    .ToList();
            }
        }

        private static HashSet<string> Keys(IEnumerable<ParameterValue> filter)
        {
            return new HashSet<string>((filter ?? Enumerable.Empty<ParameterValue>()).Where(pv => pv != null).Select(pv => pv.Type.Id + "=" + pv.Value));
        }

        private class Entry
        {
            public Entry(string type, HashSet<string> filter, List<string> values)
            {
                Type = type;
                Filter = filter;
                Values = values;
            }

            public string Type { get; private set; }

            public HashSet<string> Filter { get; private set; }

            public List<string> Values { get; private set; }
        }
    }

    public class StatisticParameterChangedArgs : EventArgs
    {
        public StatisticParameterChangedArgs(IStatisticParameterValue changedValue)
        {
            ChangedValue = changedValue;
        }

        public IStatisticParameterValue ChangedValue { get; private set; }
    }

    public interface IStatisticParameter : IDisposable
    {
    }

    // A parameter whose value a view selects from the values it has loaded.
    public class StatisticParameter : IStatisticParameter, INotifyPropertyChanged
    {
        private readonly ObservableCollection<IStatisticParameterValue> _ParameterValues = new ObservableCollection<IStatisticParameterValue>();
        private IStatisticParameterValue _SelectedParameterValue;

        public StatisticParameter(ParameterTypeId parameterTypeId)
        {
            Guard.ArgumentNotNull(parameterTypeId, "parameterTypeId");

            ParameterTypeId = parameterTypeId;
            ParameterValues = new ReadOnlyObservableCollection<IStatisticParameterValue>(_ParameterValues);
        }

        // Starts with the given value selected.
        public StatisticParameter(ParameterTypeId parameterTypeId, string defaultValue)
            : this(parameterTypeId)
        {
            _SelectedParameterValue = StatisticParameterValueFactory.CreateStatisticParameter(parameterTypeId, defaultValue, null);
        }

        public event EventHandler<StatisticParameterChangedArgs> SelectedStatisticParameterChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public ParameterTypeId ParameterTypeId { get; private set; }

        public bool AllowValueAll { get; set; }

        public ReadOnlyObservableCollection<IStatisticParameterValue> ParameterValues { get; private set; }

        // A value equal to one of ParameterValues (same type and value) selects that one; every value
        // handed over that is not the selected one itself raises the change.
        public IStatisticParameterValue SelectedParameterValue
        {
            get { return _SelectedParameterValue; }
            set
            {
                if (ReferenceEquals(value, _SelectedParameterValue))
                {
                    return;
                }
                _SelectedParameterValue = value == null ? null : LoadedValue(value) ?? value;
                OnSelectedParameterValueChanged();
            }
        }

        // Loads the type's values from the catalog; the filter All (or "[[*]]") leaves nothing out,
        // any other filter keeps the matching value only.
        public void Load(string filter)
        {
            IEnumerable<string> values = StatisticParameterValueCatalog.GetParameterValues(ParameterTypeId, null);
            if (!string.IsNullOrEmpty(filter) && filter != StatisticParameterValue.All)
            {
                values = values.Where(v => v == filter);
            }
            SetParameterValues(values.Select(v => StatisticParameterValueFactory.CreateStatisticParameter(ParameterTypeId, v, null)));
        }

        public virtual void Dispose()
        {
            SelectedStatisticParameterChanged = null;
        }

        protected void SetParameterValues(IEnumerable<IStatisticParameterValue> values)
        {
            _ParameterValues.Clear();
            if (AllowValueAll)
            {
                _ParameterValues.Add(StatisticParameterValueFactory.CreateStatisticParameter(ParameterTypeId, StatisticParameterValue.All, null));
            }
            foreach (IStatisticParameterValue value in values)
            {
                _ParameterValues.Add(value);
            }
            // The selection stays the same value, now as the loaded instance a list shows it by.
            _SelectedParameterValue = _SelectedParameterValue == null ? null : LoadedValue(_SelectedParameterValue) ?? _SelectedParameterValue;
        }

        private IStatisticParameterValue LoadedValue(IStatisticParameterValue value)
        {
            return _ParameterValues.FirstOrDefault(pv => Equals(pv.ParameterType, value.ParameterType) && pv.Value == value.Value);
        }

        protected virtual void OnSelectedParameterValueChanged()
        {
            OnPropertyChanged("SelectedParameterValue");
            var handler = SelectedStatisticParameterChanged;
            if (handler != null)
            {
                handler(this, new StatisticParameterChangedArgs(_SelectedParameterValue));
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    // The parameters a view shows one after the other, each with every value of its type loaded from
    // the catalog.
    public class StatisticParameterChainedCollection : ReadOnlyCollection<StatisticParameter>, IDisposable
    {
        public StatisticParameterChainedCollection(IEnumerable<StatisticParameter> parameters)
            : base(parameters.ToList())
        {
            foreach (StatisticParameter parameter in this)
            {
                parameter.Load(StatisticParameterValue.All);
            }
        }

        public void Dispose()
        {
        }
    }

    // The parameter values of a tree: the initial filter values, and which values the tree shows.
    public class HierarchicalParameter : IDisposable
    {
        public HierarchicalParameter(IEnumerable<IStatisticParameterValue> initialFilter, Func<ParameterValue, bool> valueFilter)
        {
            Guard.ArgumentNotNull(initialFilter, "initialFilter");

            InitialFilter = initialFilter.ToList().AsReadOnly();
            ValueFilter = valueFilter;
        }

        public IList<IStatisticParameterValue> InitialFilter { get; private set; }

        public Func<ParameterValue, bool> ValueFilter { get; private set; }

        public bool IsWatching { get; private set; }

        public void StartWatching()
        {
            IsWatching = true;
        }

        public void StopWatching()
        {
            IsWatching = false;
        }

        public void Dispose()
        {
            IsWatching = false;
        }
    }

    // Gives the parameter values a statistic list shows.
    public interface IParameterProvider : IDisposable
    {
        IEnumerable<IStatisticParameterValue> ParameterValues { get; }
    }

    // Runs its query against the catalog, raising QueryStarting and QueryFinished. Like a server
    // round trip, the answer comes later: posted to the creating thread's context, else the thread
    // pool. A query made while a view is created is held until that view has its session
    // (StatisticView sends it then). Until disposed, it runs again on the main thread when the
    // catalog changes the values it returns.
    public class ParameterFromQueryProvider : IParameterProvider
    {
        [ThreadStatic]
        private static List<Action> _HeldQueries;

        private readonly FilteredParameterQuery _Query;
        private volatile bool _Disposed;
        private volatile bool _HasRun;
        private IList<IStatisticParameterValue> _ParameterValues = new List<IStatisticParameterValue>();

        public ParameterFromQueryProvider(FilteredParameterQuery query)
        {
            Guard.ArgumentNotNull(query, "query");

            _Query = query;
            SynchronizationContext context = SynchronizationContext.Current;
            Action send = () =>
            {
                if (context != null)
                {
                    context.Post(state => RunQuery(), null);
                }
                else
                {
                    ThreadPool.QueueUserWorkItem(state => RunQuery());
                }
            };
            if (_HeldQueries != null)
            {
                _HeldQueries.Add(send);
            }
            else
            {
                send();
            }
            StatisticParameterValueCatalog.ParameterValuesChanged += CatalogChanged;
        }

        public event EventHandler QueryStarting;

        public event EventHandler QueryFinished;

        public IEnumerable<IStatisticParameterValue> ParameterValues
        {
            get { return _ParameterValues; }
        }

        public void Dispose()
        {
            _Disposed = true;
            StatisticParameterValueCatalog.ParameterValuesChanged -= CatalogChanged;
        }

        // Holds the queries made on this thread from now on.
        internal static void HoldQueries()
        {
            _HeldQueries = new List<Action>();
        }

        // Stops holding on this thread; gives the held queries, each of which sends itself when called.
        internal static List<Action> ReleaseQueries()
        {
            List<Action> held = _HeldQueries ?? new List<Action>();
            _HeldQueries = null;
            return held;
        }

        private void RunQuery()
        {
            if (_Disposed)
            {
                return;
            }
            _HasRun = true;
            Raise(QueryStarting);
            _ParameterValues = QueryValues()
                .Select(v => StatisticParameterValueFactory.CreateStatisticParameter(_Query.ParameterType, v, null))
                .ToList()
                .AsReadOnly();
            Raise(QueryFinished);
        }

        private IList<string> QueryValues()
        {
            return StatisticParameterValueCatalog.GetParameterValues(_Query.ParameterType, _Query.Filters);
        }

        // Once the query has run, the catalog's change runs it again when its values differ.
        private void CatalogChanged(object sender, EventArgs e)
        {
            MainThreadDispatcher.BeginExecute(() =>
            {
                if (_HasRun && !QueryValues().SequenceEqual(_ParameterValues.Select(value => value.Value)))
                {
                    RunQuery();
                }
            });
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null && !_Disposed)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
