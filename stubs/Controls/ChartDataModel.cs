// Stand-in for the maker's chart data model (PELMEDEX.Statistics.UI.Charts): the charted statistics with their colours; plain classes with no WPF types.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using PELMEDEX.Statistics.UI.DataModel;

namespace PELMEDEX.Statistics.UI.Charts
{
    /// <summary>
    /// A colour palette for chart series: a default palette whose first entries can be replaced by saved colours.
    /// </summary>
    public class DefaultChartColors
    {
        private static readonly Color[] _Defaults =
        {
            Color.RoyalBlue, Color.Firebrick, Color.ForestGreen, Color.DarkOrange, Color.MediumPurple,
            Color.SaddleBrown, Color.DeepPink, Color.Gray, Color.Olive, Color.DarkCyan
        };

        private readonly List<Color> _Colors = new List<Color>(_Defaults);

        /// <summary>
        /// Replaces the palette entries from the start with the given ARGB colours.
        /// </summary>
        public void AssignColors(IEnumerable<int> argbColors)
        {
            int index = 0;
            foreach (int argb in argbColors)
            {
                if (index < _Colors.Count)
                {
                    _Colors[index] = Color.FromArgb(argb);
                }
                else
                {
                    _Colors.Add(Color.FromArgb(argb));
                }
                index++;
            }
        }

        /// <summary>
        /// The colour of series <paramref name="index"/>; the palette repeats when there are more series than colours.
        /// </summary>
        public Color this[int index]
        {
            get { return _Colors[index % _Colors.Count]; }
        }
    }

    /// <summary>
    /// One charted statistic and its colour: the colour the data model gave it, or the user's colour when one is set.
    /// </summary>
    public class ChartWatchedStatistic : INotifyPropertyChanged
    {
        private readonly Color _DefaultColor;
        private Color _UserColor;
        private bool _IsUserColor;

        public ChartWatchedStatistic(Statistic statistic, Color defaultColor)
        {
            WatchedStatistic = new WatchedStatistic(statistic);
            _DefaultColor = defaultColor;
        }

        /// <summary>
        /// The statistic and its latest value.
        /// </summary>
        public WatchedStatistic WatchedStatistic { get; private set; }

        public Color Color
        {
            get { return _IsUserColor ? _UserColor : _DefaultColor; }
        }

        public Color UserColor
        {
            get { return _UserColor; }
            set
            {
                _UserColor = value;
                OnPropertyChanged("UserColor");
                OnPropertyChanged("Color");
            }
        }

        public bool IsUserColor
        {
            get { return _IsUserColor; }
            set
            {
                _IsUserColor = value;
                OnPropertyChanged("IsUserColor");
                OnPropertyChanged("Color");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The statistics a chart shows, in series order, each with the colour taken from the series palette.
    /// Watching it keeps the values of its statistics up to date.
    /// </summary>
    public class ChartDataModel : IWatchedStatisticGroup
    {
        private readonly ObservableCollection<ChartWatchedStatistic> _ChartWatchedStatistics;
        private readonly int _LineChartPoints;
        private readonly DefaultChartColors _BarColors;
        private readonly DefaultChartColors _LineColors;
        private readonly ChartOptions _ChartOptions;

        public ChartDataModel(IEnumerable<Statistic> statistics, int lineChartPoints, DefaultChartColors barColors, DefaultChartColors lineColors, ChartOptions chartOptions)
        {
            Guard.ArgumentNotNull(statistics, "statistics");
            Guard.ArgumentNotNull(barColors, "barColors");

            _LineChartPoints = lineChartPoints;
            _BarColors = barColors;
            _LineColors = lineColors;
            _ChartOptions = chartOptions;
            _ChartWatchedStatistics = new ObservableCollection<ChartWatchedStatistic>(
                statistics.Select((statistic, index) => new ChartWatchedStatistic(statistic, barColors[index])));
            ChartWatchedStatistics = new ReadOnlyObservableCollection<ChartWatchedStatistic>(_ChartWatchedStatistics);
        }

        /// <summary>
        /// A data model for new statistics that keeps the settings and palettes of <paramref name="template"/>.
        /// </summary>
        public ChartDataModel(IEnumerable<Statistic> statistics, ChartDataModel template)
            : this(statistics, template._LineChartPoints, template._BarColors, template._LineColors, template._ChartOptions)
        {
        }

        public ReadOnlyObservableCollection<ChartWatchedStatistic> ChartWatchedStatistics { get; private set; }

        IEnumerable<WatchedStatistic> IWatchedStatisticGroup.WatchedStatistics
        {
            get { return _ChartWatchedStatistics.Select(chartStatistic => chartStatistic.WatchedStatistic).ToList(); }
        }

        void IDisposable.Dispose()
        {
        }
    }
}
