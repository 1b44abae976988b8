/*
 * Sets the resource culture to the application's UI culture, taken from the root component
 * container, then creates and runs the ModuleController.
 */
using PELMEDEX.Cafe.Interface.Application;
using PELMEDEX.Cafe.Interface.Modules;
using PELMEDEX.Components;
using PELMEDEX.Supervisor.SystemStats.Module.Properties;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// Module class.
    /// </summary>
    public class Module : ICafeModuleInitializer
    {
        private ModuleController _ModuleController;

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Initialize()
        {
            var cultureService = ComponentContainerLocator.RootComponentContainer.Resolve<ICultureService>();
            // This is set before the controller runs, so that resource strings it loads use that
            // culture.
            Resources.Culture = cultureService.ApplicationUICulture;

            _ModuleController = new ModuleController();
            _ModuleController.Run();
        }
    }
}
