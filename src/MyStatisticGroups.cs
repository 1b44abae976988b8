/*
 * Names of the two statistic groups: system status and queues.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// StatisticGroup constants.
    /// </summary>
    internal class MyStatisticGroups
    {
        public const string SystemStatusGroups = "PELMEDEX.System";
        public const string QueueGroup = "PELMEDEX.Queue";
    }
}
