// Stand-in for the maker's statistic drill-down registry and popup (PELMEDEX.Statistics.UI.Controls): factories that build popup content for a statistic's drill-down, registered by name, and the attached property that opens the popup from a statistic's value.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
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

        /// <summary>
        /// The factory registered under the name, or null.
        /// </summary>
        public IStatisticDrilldownFactory GetGenericFactory(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            lock (_Lock)
            {
                IStatisticDrilldownFactory factory;
                return _GenericFactories.TryGetValue(name, out factory) ? factory : null;
            }
        }
    }

    /// <summary>
    /// The Statistic attached property: a click on the element opens a popup below it with the drill-down
    /// content of the statistic, when the statistic's definition names a drill-down type (DrillDownTypeHint)
    /// whose factory is registered; the factory queries the server's drill-down data for the statistic.
    /// </summary>
    public static class StatisticDrilldown
    {
        public static readonly DependencyProperty StatisticProperty =
            DependencyProperty.RegisterAttached("Statistic", typeof(Statistic), typeof(StatisticDrilldown),
                new PropertyMetadata(null, OnStatisticChanged));

        public static Statistic GetStatistic(DependencyObject element)
        {
            return (Statistic)element.GetValue(StatisticProperty);
        }

        public static void SetStatistic(DependencyObject element, Statistic value)
        {
            element.SetValue(StatisticProperty, value);
        }

        private static IStatisticDrilldownFactory FactoryOf(Statistic statistic)
        {
            if (statistic == null || statistic.StatisticDefinition == null)
            {
                return null;
            }
            return StatisticDrilldownFactoryServer.Instance.GetGenericFactory(statistic.StatisticDefinition.DrillDownTypeHint);
        }

        private static void OnStatisticChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if (element == null)
            {
                return;
            }
            element.MouseLeftButtonUp -= ElementMouseLeftButtonUp;
            element.ClearValue(FrameworkElement.CursorProperty);
            if (e.NewValue == null)
            {
                return;
            }
            // The factory is looked up again on the click, so one registered later still opens.
            element.MouseLeftButtonUp += ElementMouseLeftButtonUp;
            if (FactoryOf((Statistic)e.NewValue) != null)
            {
                element.Cursor = Cursors.Hand;
            }
        }

        private static void ElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var element = (FrameworkElement)sender;
            Statistic statistic = GetStatistic(element);
            IStatisticDrilldownFactory factory = FactoryOf(statistic);
            if (factory == null)
            {
                return;
            }
            StatisticDrilldownContent content = factory.CreatePopupContent(statistic, new DrillDown());
            if (content == null)
            {
                return;
            }
            e.Handled = true;
            var border = new Border
            {
                Background = SystemColors.WindowBrush,
                BorderBrush = SystemColors.ActiveBorderBrush,
                BorderThickness = new Thickness(1),
                Child = content.Content
            };
            new Popup { PlacementTarget = element, Placement = PlacementMode.Bottom, StaysOpen = false, Child = border, IsOpen = true };
        }
    }
}
