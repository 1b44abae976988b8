/*
 * Holds the identifier string of the edit-alerts context menu command.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// Command constants.
    /// </summary>
    internal class MyCommands
    {
        public static readonly string EditAlerts = "Supervisor.System.ContextMenuCommands.EditAlerts";
    }
}
