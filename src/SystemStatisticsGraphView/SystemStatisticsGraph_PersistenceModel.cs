using System;
using System.Collections.Generic;
using System.Linq;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Statistics.UI.Charts;
using PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsView;

namespace PELMEDEX.Supervisor.SystemStats.Module.SystemStatisticsGraphView
{
    /// <summary>
    /// A graph persistence model holding the chart options and statistic colors of a graph view
    /// </summary>
    [Serializable]
    public class SystemStatisticsGraph_PersistenceModel : SystemStatistics_PersistenceModel
    {
        #region CTORS
        /// <summary>
        /// These defaults apply to a view with no saved settings: a bar chart with the legend at
        /// the bottom, values and title shown, and autoscaling on.
        /// </summary>
        public SystemStatisticsGraph_PersistenceModel()
        {
            StatisticColors = new List<int>();
            ChartType = ChartType.Bar;
            LineChartTimeSpan = LineChartTimeSpan._5Minutes;
            LegendPosition = LegendPosition.Bottom;
            ShowLegend = true;
            ShowValues = true;
            // Transparent converts to 0x00FFFFFF, which is 16777215 with an alpha of zero.
            // FromArgb restores it as transparent.
            Background = System.Drawing.Color.Transparent.ToArgb();
            GridColor = System.Drawing.Color.Black.ToArgb();
            TitleColor = System.Drawing.Color.Black.ToArgb();
            ShowTitle = true;
            UseCustomTitle = false;
            CustomTitle = "";
            TitleFont = "Arial";
            TitleFontSize = 18.0;
            AutoScale = true;
            // Maximum only takes effect once AutoScale is turned off.
            Maximum = 100.0;
            PersistedDataValid = false;
        }
        #endregion

        #region Public Methods

        // Copies <this> to chartOptions
        public void ToChartOptions(ChartOptions chartOptions, ItemStateList<StatisticGroup, StatisticVisibility> statisticGroups)
        {
            List<Statistic> statistics = new List<Statistic>();
            // This runs before the watched statistics are gathered, so the list built below
            // reflects the updated groups.
            UpdateStatisticGroups(statisticGroups);
            statisticGroups.ForEach(
                (statisticGroup) =>
                {
                    // Only the visible statistics of each group are charted. Their order across
                    // groups sets the index used to match StatisticColors.
                    statistics.AddRange(statisticGroup[StatisticVisibility.Visible]);
                }
                );
            
            DefaultChartColors barColors = new DefaultChartColors();
            // StatisticColors may be empty, as it is after construction. The count check below
            // then skips the per-statistic colors unless no statistics are watched.
            barColors.AssignColors(StatisticColors);
            chartOptions.ChartDataModel = new ChartDataModel(statistics, chartOptions.LineChartPoints, barColors, barColors, chartOptions);
            System.Collections.ObjectModel.ReadOnlyObservableCollection<ChartWatchedStatistic> ChartWatchedStatistics = chartOptions.ChartDataModel.ChartWatchedStatistics;
            // Stored colors are applied only when their count equals the number of watched
            // statistics, because they are matched by index. If the counts differ, no stored color
            // is applied and every statistic keeps the color the data model gave it.
            if (ChartWatchedStatistics.Count == StatisticColors.Count)
            {
                for (int i = 0; i < StatisticColors.Count; i++)
                {
                    System.Drawing.Color defaultColor = barColors[i];
                    ChartWatchedStatistic chartWatchedStatistic = ChartWatchedStatistics.ElementAt(i);
                    if (chartWatchedStatistic != null)
                    {
                        // A user color is set only where the statistic's current color differs
                        // from the color at the same index in barColors. Statistics that already
                        // show that color stay unflagged.
                        if (chartWatchedStatistic.Color != defaultColor)
                        {
                            chartWatchedStatistic.UserColor = defaultColor;
                            chartWatchedStatistic.IsUserColor = true;
                        }
                    }
                }
            }

            chartOptions.ChartType = this.ChartType;
            chartOptions.LineChartTimeSpan = this.LineChartTimeSpan;
            chartOptions.LegendPosition = this.LegendPosition;
            chartOptions.ShowLegend = this.ShowLegend;
            chartOptions.ShowValues = this.ShowValues;
            chartOptions.ShowLabels = this.ShowLabels;
            // ARGB integers are converted back to System.Drawing colors, which is the reverse of
            // the ToArgb calls in FromChartOptions.
            chartOptions.Background = System.Drawing.Color.FromArgb(this.Background);
            chartOptions.GridColor = System.Drawing.Color.FromArgb(this.GridColor);
            chartOptions.TitleColor = System.Drawing.Color.FromArgb(this.TitleColor);
            chartOptions.ShowTitle = this.ShowTitle;
            chartOptions.UseCustomTitle = this.UseCustomTitle;
            chartOptions.CustomTitle = this.CustomTitle;
            chartOptions.TitleFont = this.TitleFont;
            chartOptions.TitleFontSize = this.TitleFontSize;
            chartOptions.AutoScale = this.AutoScale;
            chartOptions.Maximum = this.Maximum;
        }

        // Save the options
        public void FromChartOptions(ChartOptions chartOptions, ItemStateList<StatisticGroup, StatisticVisibility> statisticGroups)
        {
            ChartType = chartOptions.ChartType;
            LineChartTimeSpan = chartOptions.LineChartTimeSpan;
            LegendPosition = chartOptions.LegendPosition;
            ShowLegend = chartOptions.ShowLegend;
            ShowValues = chartOptions.ShowValues;
            ShowLabels = chartOptions.ShowLabels;
            Background = chartOptions.Background.ToArgb();
            GridColor = chartOptions.GridColor.ToArgb();
            TitleColor = chartOptions.TitleColor.ToArgb();
            ShowTitle = chartOptions.ShowTitle;
            UseCustomTitle = chartOptions.UseCustomTitle;
            CustomTitle = chartOptions.CustomTitle;
            TitleFont = chartOptions.TitleFont;
            TitleFontSize = chartOptions.TitleFontSize;
            AutoScale = chartOptions.AutoScale;
            Maximum = chartOptions.Maximum;

            // The group state is saved together with the chart options, so a reopened view watches
            // the same statistics as before.
            FromStatisticGroups(statisticGroups);
            // The list is cleared first, so repeated saves replace the colors instead of appending
            // to them.
            StatisticColors.Clear();
            // Colors are written in ChartWatchedStatistics order, which is the index order
            // ToChartOptions relies on when restoring them.
            foreach (ChartWatchedStatistic chartWatchedStatistic in chartOptions.ChartDataModel.ChartWatchedStatistics)
            {
                // Each color is kept as a 32-bit ARGB integer so the model stays serializable. For
                // example, opaque black is stored as -16777216 (0xFF000000).
                StatisticColors.Add(chartWatchedStatistic.Color.ToArgb());
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Used statistics colors
        /// </summary>
        public List<int> StatisticColors { get; set; }

        #region Graph configuration
        /// <summary>
        /// Type of displayed chart
        /// </summary>
        public ChartType ChartType { get; set; }

        /// <summary>
        /// Displayed span of a line chart
        /// </summary>
        public LineChartTimeSpan LineChartTimeSpan { get; set; }

        /// <summary>
        /// Position of chart legend
        /// </summary>
        public LegendPosition LegendPosition { get; set; }

        /// <summary>
        /// Should the legend be shown
        /// </summary>
        public bool ShowLegend { get; set; }

        /// <summary>
        /// Should the chart values be shown
        /// </summary>
        public bool ShowValues { get; set; }

        /// <summary>
        /// Should the x labels be shown
        /// </summary>
        public bool ShowLabels { get; set; }

        /// <summary>
        /// Background color of the chart as argb integer
        /// </summary>
        public int Background { get; set; }

        /// <summary>
        /// Grid color of the chart as argb integer
        /// </summary>
        public int GridColor { get; set; }

        /// <summary>
        /// Title font color of the chart as argb integer
        /// </summary>
        public int TitleColor { get; set; }

        /// <summary>
        /// Should the chart title be shown
        /// </summary>
        public bool ShowTitle { get; set; }

        /// <summary>
        /// Should the default chart title be overridden
        /// </summary>
        public bool UseCustomTitle { get; set; }

        /// <summary>
        /// Custom title string for the graph displayed over the default
        /// </summary>
        public string CustomTitle { get; set; }

        /// <summary>
        /// Font family name for the chart title
        /// </summary>
        public string TitleFont { get; set; }

        /// <summary>
        /// Font size of the chart title
        /// </summary>
        public double TitleFontSize { get; set; }

        /// <summary>
        /// Whether or not the chart is autoscaled
        /// </summary>
        public bool AutoScale { get; set; }

        /// <summary>
        /// Maximum allowed value. This is ignored if <see cref="AutoScale"/> is true.
        /// </summary>
        public double Maximum { get; set; }
        #endregion Graph configuration
        #endregion Public Properties
    }
}
