// Stand-in for the host's content space (PELMEDEX.Cafe.Interface.Content, .Categories.Interface, .CategoriesModule, .Services WorkspaceService): category and view registries, content groups and views, the workspace.
using System;
using System.Collections;
using System.Collections.Generic;
using PELMEDEX.Cafe.Categories.Interface;
using PELMEDEX.Cafe.CategoriesModule;
using PELMEDEX.Cafe.Interface;
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Content;
using PELMEDEX.Documentation;
using PELMEDEX.ResourcesCommon;

namespace PELMEDEX.Cafe.Categories.Interface
{
    public interface IRegisteredCategory
    {
        ICafeModule Module { get; }

        string Id { get; }

        string Name { get; }

        string ToolTip { get; }
    }

    public interface IRegisteredProduct
    {
        string Name { get; }
    }

    public static class BrandedProducts
    {
        private static readonly IRegisteredProduct _InteractionSupervisor = new Product("InteractionSupervisor");

        public static IRegisteredProduct InteractionSupervisor
        {
            get { return _InteractionSupervisor; }
        }

        private sealed class Product : IRegisteredProduct
        {
            public Product(string name)
            {
                Name = name;
            }

            public string Name { get; private set; }
        }
    }
}

namespace PELMEDEX.Cafe.CategoriesModule
{
    // The categories registered with the host's content space, by id.
    public class CategoryRegistry : IEnumerable<IRegisteredCategory>
    {
        private readonly object _Lock = new object();
        private readonly List<IRegisteredCategory> _Categories = new List<IRegisteredCategory>();

        public IRegisteredCategory this[string id]
        {
            get
            {
                lock (_Lock)
                {
                    var category = _Categories.Find(c => c.Id == id);
                    if (category == null)
                    {
                        throw new KeyNotFoundException("No category is registered with id " + id + ".");
                    }
                    return category;
                }
            }
        }

        public IRegisteredCategory Register(ICafeModule module, string id, string name, string toolTip, IImageContainer icon, object tag)
        {
            Guard.ArgumentNotNullOrEmptyString(id, "id");

            lock (_Lock)
            {
                if (_Categories.Exists(c => c.Id == id))
                {
                    throw new InvalidOperationException("A category is already registered with id " + id + ".");
                }
                var category = new RegisteredCategory(module, id, name, toolTip, icon, tag);
                _Categories.Add(category);
                return category;
            }
        }

        public IEnumerator<IRegisteredCategory> GetEnumerator()
        {
            lock (_Lock)
            {
                return new List<IRegisteredCategory>(_Categories).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private sealed class RegisteredCategory : IRegisteredCategory
        {
            public RegisteredCategory(ICafeModule module, string id, string name, string toolTip, IImageContainer icon, object tag)
            {
                Module = module;
                Id = id;
                Name = name;
                ToolTip = toolTip;
            }

            public ICafeModule Module { get; private set; }

            public string Id { get; private set; }

            public string Name { get; private set; }

            public string ToolTip { get; private set; }
        }
    }
}

namespace PELMEDEX.Cafe.Interface.Content
{
    public interface IContentSpaceService
    {
        CategoryRegistry RegisteredCategories { get; }

        ViewRegistry RegisteredViews { get; }
    }

    public class ContentSpaceService : IContentSpaceService
    {
        private readonly CategoryRegistry _RegisteredCategories = new CategoryRegistry();
        private readonly ViewRegistry _RegisteredViews = new ViewRegistry();

        public CategoryRegistry RegisteredCategories
        {
            get { return _RegisteredCategories; }
        }

        public ViewRegistry RegisteredViews
        {
            get { return _RegisteredViews; }
        }
    }

    // What the workspace associates a module's views with: the module it set the factory for.
    public class ContentAssociation
    {
        public ContentAssociation(ICafeModule module)
        {
            Module = module;
        }

        public ICafeModule Module { get; private set; }
    }

    public interface IProxiedViewFactory
    {
        bool TryCreate(IContentGroup contentGroup, ContentViewState viewState, out IContentView createdView);

        void RegisterViews(ContentAssociation associations);
    }

    public interface IRegisteredView
    {
        ICafeModule Module { get; }

        string Id { get; }

        string Name { get; }

        string Description { get; }

        IImageContainer Icon { get; }

        ContentAssociation Associations { get; }

        // True while every applied behavior holds.
        bool IsAvailable { get; }

        void ApplyBehavior(IViewBehavior behavior);
    }

    // The views registered with the host's content space, by id.
    public class ViewRegistry : IEnumerable<IRegisteredView>
    {
        private readonly object _Lock = new object();
        private readonly List<IRegisteredView> _Views = new List<IRegisteredView>();

        public IRegisteredView Register(ICafeModule module, IRegisteredCategory category, IRegisteredProduct product, string id, string name, string description, IImageContainer icon, object tag, ContentAssociation associations)
        {
            Guard.ArgumentNotNullOrEmptyString(id, "id");

            lock (_Lock)
            {
                if (_Views.Exists(v => v.Id == id))
                {
                    throw new InvalidOperationException("A view is already registered with id " + id + ".");
                }
                var view = new RegisteredView(module, category, product, id, name, description, icon, tag, associations);
                _Views.Add(view);
                return view;
            }
        }

        public bool TryGetValue(string id, out IRegisteredView registeredView)
        {
            lock (_Lock)
            {
                registeredView = _Views.Find(v => v.Id == id);
                return registeredView != null;
            }
        }

        public IEnumerator<IRegisteredView> GetEnumerator()
        {
            lock (_Lock)
            {
                return new List<IRegisteredView>(_Views).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private sealed class RegisteredView : IRegisteredView
        {
            private readonly BehaviorList _Behaviors = new BehaviorList();

            public RegisteredView(ICafeModule module, IRegisteredCategory category, IRegisteredProduct product, string id, string name, string description, IImageContainer icon, object tag, ContentAssociation associations)
            {
                Module = module;
                Id = id;
                Name = name;
                Description = description;
                Icon = icon;
                Associations = associations;
            }

            public ICafeModule Module { get; private set; }

            public string Id { get; private set; }

            public string Name { get; private set; }

            public string Description { get; private set; }

            public IImageContainer Icon { get; private set; }

            public ContentAssociation Associations { get; private set; }

            public bool IsAvailable
            {
                get { return _Behaviors.AllHold; }
            }

            public void ApplyBehavior(IViewBehavior behavior)
            {
                _Behaviors.Add(behavior);
            }
        }
    }

    // Saved state of one view: its id and the values the view keeps (string keys).
    public class ContentViewState : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly object _Lock = new object();
        private readonly Dictionary<string, object> _Values = new Dictionary<string, object>();

        public ContentViewState(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public bool ShouldPersist { get; set; }

        public string ParentModuleName { get; set; }

        // A second Add under the same key replaces the value.
        public void Add(string key, object value)
        {
            lock (_Lock)
            {
                _Values[key] = value;
            }
        }

        public T Get<T>(string key, T defaultValue)
        {
            lock (_Lock)
            {
                object value;
                return _Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
            }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            lock (_Lock)
            {
                return new List<KeyValuePair<string, object>>(_Values).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public interface IContentView
    {
        string Id { get; }

        object Content { get; }

        IHelpTopicReference HelpTopic { get; set; }

        ContentViewState PersistableViewState { get; }

        // True while every applied behavior holds.
        bool IsAvailable { get; }

        void ApplyBehavior(IViewBehavior behavior);
    }

    public interface IContentGroup
    {
        ContentViewCollection Views { get; }
    }

    // A group of open views (a tab group of the host's workspace).
    public class ContentGroup : IContentGroup
    {
        private readonly ContentViewCollection _Views = new ContentViewCollection();

        public ContentViewCollection Views
        {
            get { return _Views; }
        }
    }

    public class ContentViewCollection : IEnumerable<IContentView>
    {
        private readonly object _Lock = new object();
        private readonly List<IContentView> _Views = new List<IContentView>();

        public int Count
        {
            get
            {
                lock (_Lock)
                {
                    return _Views.Count;
                }
            }
        }

        public IContentView AddNew<TView>(IRegisteredView registeredView, string id, string title, string description, IImageContainer icon, object tag, TView content)
        {
            var view = new ContentView(id, content);
            lock (_Lock)
            {
                _Views.Add(view);
            }
            return view;
        }

        public IEnumerator<IContentView> GetEnumerator()
        {
            lock (_Lock)
            {
                return new List<IContentView>(_Views).GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private sealed class ContentView : IContentView
        {
            private readonly BehaviorList _Behaviors = new BehaviorList();

            public ContentView(string id, object content)
            {
                Id = id;
                Content = content;
                PersistableViewState = new ContentViewState(id);
            }

            public string Id { get; private set; }

            public object Content { get; private set; }

            public IHelpTopicReference HelpTopic { get; set; }

            public ContentViewState PersistableViewState { get; private set; }

            public bool IsAvailable
            {
                get { return _Behaviors.AllHold; }
            }

            public void ApplyBehavior(IViewBehavior behavior)
            {
                _Behaviors.Add(behavior);
            }
        }
    }

    internal sealed class BehaviorList
    {
        private readonly object _Lock = new object();
        private readonly List<IViewBehavior> _Behaviors = new List<IViewBehavior>();

        public bool AllHold
        {
            get
            {
                lock (_Lock)
                {
                    return _Behaviors.TrueForAll(b => b.IsViewAvailable);
                }
            }
        }

        public void Add(IViewBehavior behavior)
        {
            Guard.ArgumentNotNull(behavior, "behavior");

            lock (_Lock)
            {
                _Behaviors.Add(behavior);
            }
        }
    }
}

namespace PELMEDEX.Cafe.Interface.Services
{
    using PELMEDEX.Supervisor.Common.Module;
    using PELMEDEX.Supervisor.Common.Module.StatisticView;

    // The host's workspace: keeps each module's view factory, which registers the module's views as soon
    // as it is handed over; opens and restores views through the factory, and saves the open views' states.
    public class WorkspaceService
    {
        private readonly object _Lock = new object();
        private readonly List<KeyValuePair<ICafeModule, IProxiedViewFactory>> _Factories = new List<KeyValuePair<ICafeModule, IProxiedViewFactory>>();
        private readonly ContentGroup _ContentGroup = new ContentGroup();

        public void SetModuleFactory(ICafeModule module, IProxiedViewFactory factory)
        {
            Guard.ArgumentNotNull(factory, "factory");

            lock (_Lock)
            {
                _Factories.RemoveAll(pair => pair.Key == module);
                _Factories.Add(new KeyValuePair<ICafeModule, IProxiedViewFactory>(module, factory));
            }
            factory.RegisterViews(new ContentAssociation(module));
        }

        // Host side: opens a new view of the registered view; null when the view is unavailable or its
        // factory creates none.
        public IContentView OpenView(string registeredViewId)
        {
            var viewState = new ContentViewState(null);
            viewState.Add(Constants.ViewState.ProxiedId, registeredViewId);
            return CreateView(viewState);
        }

        // Host side: opens a view again from the state SaveWorkspace gave for it; null as for OpenView.
        public IContentView RestoreView(ContentViewState viewState)
        {
            Guard.ArgumentNotNull(viewState, "viewState");

            return CreateView(viewState);
        }

        // Host side: the states of the open views that persist, each statistic view's own saved state
        // stored under its ViewStateId (a view with nothing new to save keeps the state it had).
        public IList<ContentViewState> SaveWorkspace()
        {
            var viewStates = new List<ContentViewState>();
            foreach (var view in _ContentGroup.Views)
            {
                var statisticView = view.Content as StatisticView;
                var savedState = statisticView == null ? null : statisticView.SaveViewState();
                if (savedState != null)
                {
                    view.PersistableViewState.Add(statisticView.ViewStateId, savedState);
                }
                if (view.PersistableViewState.ShouldPersist)
                {
                    viewStates.Add(view.PersistableViewState);
                }
            }
            return viewStates;
        }

        // Only an available registered view is handed to the factory of the module it was registered for.
        private IContentView CreateView(ContentViewState viewState)
        {
            IRegisteredView registeredView;
            var contentSpaceService = ServicesManager.Get<IContentSpaceService>();
            if (contentSpaceService == null
                || !contentSpaceService.RegisteredViews.TryGetValue(viewState.Get(Constants.ViewState.ProxiedId, string.Empty), out registeredView)
                || !registeredView.IsAvailable)
            {
                return null;
            }

            IProxiedViewFactory factory;
            lock (_Lock)
            {
                factory = _Factories.Find(pair => registeredView.Associations != null && pair.Key == registeredView.Associations.Module).Value;
            }
            IContentView createdView;
            return factory != null && factory.TryCreate(_ContentGroup, viewState, out createdView) ? createdView : null;
        }
    }
}
