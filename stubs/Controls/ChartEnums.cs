// Stand-in for the maker's chart settings enums (PELMEDEX.Statistics.UI.Charts): chart type, line chart span and legend position.
namespace PELMEDEX.Statistics.UI.Charts
{
    public enum ChartType
    {
        None,
        Column,
        Bar,
        Line,
        Pie
    }

    public enum LineChartTimeSpan
    {
        _5Minutes,
        _30Minutes,
        _4Hours,
        _8Hours,
        _24Hours
    }

    public enum LegendPosition
    {
        Bottom,
        Right,
        Left
    }
}
