// Stand-in for the maker's chart options (PELMEDEX.Statistics.UI.Charts.ChartOptions): the settings a chart is drawn with and its data model (empty for a new chart), as a plain INotifyPropertyChanged class with no WPF-typed members.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using PELMEDEX.Statistics.UI.DataModel;
using PELMEDEX.Windows.Controls.Dialog;

namespace PELMEDEX.Statistics.UI.Charts
{
    public class ChartOptions : INotifyPropertyChanged, IDisposable
    {
        private ChartType _ChartType;
        private LineChartTimeSpan _LineChartTimeSpan;
        private LegendPosition _LegendPosition;
        private bool _ShowLegend;
        private bool _ShowValues;
        private bool _ShowLabels;
        private Color _Background;
        private Color _GridColor;
        private Color _TitleColor;
        private bool _ShowTitle;
        private bool _UseCustomTitle;
        private string _CustomTitle;
        private string _TitleFont;
        private double _TitleFontSize;
        private bool _AutoScale;
        private double _Maximum;
        private ChartDataModel _ChartDataModel;

        // A new chart starts with an empty data model: no statistics, the default palettes.
        public ChartOptions()
        {
            _ChartDataModel = new ChartDataModel(Enumerable.Empty<Statistic>(), LineChartPoints, new DefaultChartColors(), new DefaultChartColors(), this);
        }

        public Func<HelpButtonAction> DialogHelpButtonActionFactory { get; set; }

        public int LineChartPoints { get; set; }

        public ChartDataModel ChartDataModel
        {
            get { return _ChartDataModel; }
            set { Set(ref _ChartDataModel, value, "ChartDataModel"); }
        }

        public ChartType ChartType
        {
            get { return _ChartType; }
            set
            {
                if (Set(ref _ChartType, value, "ChartType"))
                {
                    OnChartKindChanged();
                }
            }
        }

        public LineChartTimeSpan LineChartTimeSpan
        {
            get { return _LineChartTimeSpan; }
            set
            {
                if (Set(ref _LineChartTimeSpan, value, "LineChartTimeSpan"))
                {
                    OnChartKindChanged();
                }
            }
        }

        public LegendPosition LegendPosition
        {
            get { return _LegendPosition; }
            set
            {
                if (Set(ref _LegendPosition, value, "LegendPosition"))
                {
                    OnPropertyChanged("IsLegendPositionBottom");
                    OnPropertyChanged("IsLegendPositionLeft");
                    OnPropertyChanged("IsLegendPositionRight");
                }
            }
        }

        public bool ShowLegend
        {
            get { return _ShowLegend; }
            set { Set(ref _ShowLegend, value, "ShowLegend"); }
        }

        public bool ShowValues
        {
            get { return _ShowValues; }
            set { Set(ref _ShowValues, value, "ShowValues"); }
        }

        public bool ShowLabels
        {
            get { return _ShowLabels; }
            set { Set(ref _ShowLabels, value, "ShowLabels"); }
        }

        public Color Background
        {
            get { return _Background; }
            set { Set(ref _Background, value, "Background"); }
        }

        public Color GridColor
        {
            get { return _GridColor; }
            set { Set(ref _GridColor, value, "GridColor"); }
        }

        public Color TitleColor
        {
            get { return _TitleColor; }
            set { Set(ref _TitleColor, value, "TitleColor"); }
        }

        public bool ShowTitle
        {
            get { return _ShowTitle; }
            set { Set(ref _ShowTitle, value, "ShowTitle"); }
        }

        public bool UseCustomTitle
        {
            get { return _UseCustomTitle; }
            set { Set(ref _UseCustomTitle, value, "UseCustomTitle"); }
        }

        public string CustomTitle
        {
            get { return _CustomTitle; }
            set { Set(ref _CustomTitle, value, "CustomTitle"); }
        }

        public string TitleFont
        {
            get { return _TitleFont; }
            set { Set(ref _TitleFont, value, "TitleFont"); }
        }

        public double TitleFontSize
        {
            get { return _TitleFontSize; }
            set { Set(ref _TitleFontSize, value, "TitleFontSize"); }
        }

        public bool AutoScale
        {
            get { return _AutoScale; }
            set { Set(ref _AutoScale, value, "AutoScale"); }
        }

        public double Maximum
        {
            get { return _Maximum; }
            set { Set(ref _Maximum, value, "Maximum"); }
        }

        // Check-mark views of ChartType and LineChartTimeSpan for menus: checking one selects that
        // chart; unchecking leaves the chart as it is, since one kind is always selected.

        public bool IsVerticalBar
        {
            get { return ChartType == ChartType.Column; }
            set { SelectChart(value, ChartType.Column, LineChartTimeSpan); }
        }

        public bool IsHorizontalBar
        {
            get { return ChartType == ChartType.Bar; }
            set { SelectChart(value, ChartType.Bar, LineChartTimeSpan); }
        }

        public bool IsLine5Minutes
        {
            get { return IsLine(LineChartTimeSpan._5Minutes); }
            set { SelectChart(value, ChartType.Line, LineChartTimeSpan._5Minutes); }
        }

        public bool IsLine30Minutes
        {
            get { return IsLine(LineChartTimeSpan._30Minutes); }
            set { SelectChart(value, ChartType.Line, LineChartTimeSpan._30Minutes); }
        }

        public bool IsLine4Hours
        {
            get { return IsLine(LineChartTimeSpan._4Hours); }
            set { SelectChart(value, ChartType.Line, LineChartTimeSpan._4Hours); }
        }

        public bool IsLine8Hours
        {
            get { return IsLine(LineChartTimeSpan._8Hours); }
            set { SelectChart(value, ChartType.Line, LineChartTimeSpan._8Hours); }
        }

        public bool IsLine24Hours
        {
            get { return IsLine(LineChartTimeSpan._24Hours); }
            set { SelectChart(value, ChartType.Line, LineChartTimeSpan._24Hours); }
        }

        public bool IsLegendPositionBottom
        {
            get { return LegendPosition == LegendPosition.Bottom; }
            set { SelectLegendPosition(value, LegendPosition.Bottom); }
        }

        public bool IsLegendPositionLeft
        {
            get { return LegendPosition == LegendPosition.Left; }
            set { SelectLegendPosition(value, LegendPosition.Left); }
        }

        public bool IsLegendPositionRight
        {
            get { return LegendPosition == LegendPosition.Right; }
            set { SelectLegendPosition(value, LegendPosition.Right); }
        }

        /// <summary>
        /// Shows the options dialog on these options; <paramref name="accepted"/> runs when the user accepts it.
        /// </summary>
        public void OpenChartOptionsDialog(Action accepted)
        {
            var dialog = new ChartOptionsDialog(this);
            if (dialog.ShowDialog() == true && accepted != null)
            {
                accepted();
            }
        }

        public void Dispose()
        {
            ChartDataModel = null;
            PropertyChanged = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private bool IsLine(LineChartTimeSpan timeSpan)
        {
            return ChartType == ChartType.Line && LineChartTimeSpan == timeSpan;
        }

        private void SelectChart(bool selected, ChartType chartType, LineChartTimeSpan timeSpan)
        {
            if (!selected)
            {
                return;
            }
            LineChartTimeSpan = timeSpan;
            ChartType = chartType;
        }

        private void SelectLegendPosition(bool selected, LegendPosition position)
        {
            if (selected)
            {
                LegendPosition = position;
            }
        }

        private void OnChartKindChanged()
        {
            OnPropertyChanged("IsVerticalBar");
            OnPropertyChanged("IsHorizontalBar");
            OnPropertyChanged("IsLine5Minutes");
            OnPropertyChanged("IsLine30Minutes");
            OnPropertyChanged("IsLine4Hours");
            OnPropertyChanged("IsLine8Hours");
            OnPropertyChanged("IsLine24Hours");
        }

        private bool Set<T>(ref T field, T value, string propertyName)
        {
            if (Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
