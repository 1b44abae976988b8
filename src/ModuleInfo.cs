/*
 * Describes the module to the host with a title, a description and an icon taken from resources,
 * typed to Module.
 */
using System.Drawing;
using PELMEDEX.Cafe.Library.Modules;

using PELMEDEX.Client.Resources.Supervisor.SupervisorView;

using PELMEDEX.Supervisor.SystemStats.Module.Properties;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    public class ModuleInfo : CafeModuleInfo<Module>
    {
        public ModuleInfo()
            : base(Resources.ModuleTitle, Resources.ModuleDescription, SystemStatistics.Icon)
        {
        }
    }
}
