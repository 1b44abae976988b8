/*
 * Exposes the module's Properties.Resources ResourceManager through IResourceManagerAccessor, so
 * shared localization code reads this module's strings.
 */
using PELMEDEX.Windows.Controls.Globalization;
using System.Resources;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    public class SystemStatsResourceManagerAccessor : IResourceManagerAccessor
    {
        public ResourceManager ResourceManager
        {
            get
            {
                return Properties.Resources.ResourceManager;
            }
        }
    }
}
