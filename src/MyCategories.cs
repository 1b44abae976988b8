/*
 * Holds the category identifier string used for the system module.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// Category constants.
    /// </summary>
    internal class MyCategories 
    {
        public static readonly string SystemModule = "Supervisor.System.Category";
    }
}
