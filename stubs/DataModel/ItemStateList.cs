// Stand-in for the maker's statistics data model (PELMEDEX.Statistics.UI.DataModel): a list of items that each carry a state, with a live view of the items in each state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PELMEDEX.Statistics.UI.DataModel
{
    public enum StatisticVisibility
    {
        Visible,
        Hidden,
        Available,
        NotVisible
    }

    // A read-only, observable view of a collection that changes underneath.
    public class ReadOnlyObservableChangingCollection<T> : ReadOnlyObservableCollection<T>
    {
        public ReadOnlyObservableChangingCollection(ObservableCollection<T> list)
            : base(list)
        {
        }
    }

    // Items in the order they were added; each has one state. this[state] is a live view that keeps
    // that order.
    public class ItemStateList<TItem, TState> : IEnumerable<TItem>
    {
        private readonly List<TItem> _Items = new List<TItem>();
        private readonly Dictionary<TItem, TState> _States = new Dictionary<TItem, TState>();
        private readonly Dictionary<TState, ObservableCollection<TItem>> _ByState = new Dictionary<TState, ObservableCollection<TItem>>();
        private readonly Dictionary<TState, ReadOnlyObservableChangingCollection<TItem>> _Views = new Dictionary<TState, ReadOnlyObservableChangingCollection<TItem>>();

        public IEnumerable<TItem> AllItems
        {
            get { return _Items.ToList(); }
        }

        public TState this[TItem item]
        {
            get { return _States[item]; }
            set { Add(item, value); }
        }

        public ReadOnlyObservableChangingCollection<TItem> this[TState state]
        {
            get
            {
                ReadOnlyObservableChangingCollection<TItem> view;
                if (!_Views.TryGetValue(state, out view))
                {
                    view = new ReadOnlyObservableChangingCollection<TItem>(GetStateCollection(state));
                    _Views.Add(state, view);
                }
                return view;
            }
        }

        // Adds the item in the given state, or moves an item already in the list to that state.
        public void Add(TItem item, TState state)
        {
            TState oldState;
            if (_States.TryGetValue(item, out oldState))
            {
                if (EqualityComparer<TState>.Default.Equals(oldState, state))
                {
                    return;
                }
                GetStateCollection(oldState).Remove(item);
            }
            else
            {
                _Items.Add(item);
            }

            _States[item] = state;

            ObservableCollection<TItem> target = GetStateCollection(state);
            int position = _Items.IndexOf(item);
            int index = 0;
            while (index < target.Count && _Items.IndexOf(target[index]) < position)
            {
                index++;
            }
            target.Insert(index, item);
        }

        public void AddRange(IEnumerable<TItem> items, TState state)
        {
            foreach (TItem item in items.ToList())
            {
                Add(item, state);
            }
        }

        // Sets every item to the state the function gives for it.
        public void ModifyItemStates(Func<TItem, TState> newState)
        {
            foreach (TItem item in _Items.ToList())
            {
                Add(item, newState(item));
            }
        }

        public void Clear()
        {
            _Items.Clear();
            _States.Clear();
            foreach (ObservableCollection<TItem> collection in _ByState.Values)
            {
                collection.Clear();
            }
        }

        public void ForEach(Action<TItem> action)
        {
            _Items.ToList().ForEach(action);
        }

        public TItem Find(Predicate<TItem> match)
        {
            return _Items.Find(match);
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return _Items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private ObservableCollection<TItem> GetStateCollection(TState state)
        {
            ObservableCollection<TItem> collection;
            if (!_ByState.TryGetValue(state, out collection))
            {
                collection = new ObservableCollection<TItem>();
                _ByState.Add(state, collection);
            }
            return collection;
        }
    }
}
