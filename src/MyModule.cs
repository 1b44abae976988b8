/*
 * Holds the identifier string of the system module.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// Module constants.
    /// </summary>
    internal class MyModule
    {
        public static readonly string SystemModule = "Supervisor.System.Module";
    }
}
