/*
 * Shared constants: a column width key, the drill-down type hint for session manager statistics,
 * four queue type names, and a limit of 40 statistics in the system graph view.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// Various constants.
    /// </summary>
    internal class MyConstants
    {
        public const string ColumnWidth = "ColumnWidth";
        public const string SessionManagersDrillDownTypeHint = "UserDataCollection";
        public const string LineQueueType = "Line";
        public const string StationQueueType = "Station";
        public const string WorkgroupQueueType = "Workgroup";
        public const string UserQueueType = "User";
        public const int MaximumStatisticsInSystemGraphView = 40;
    }
}
