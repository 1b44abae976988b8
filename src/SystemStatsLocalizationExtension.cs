/*
 * Lets XAML markup look up this module's localized strings by tying the generic
 * LocalizationExtension to the module's resource accessor.
 */
using PELMEDEX.Windows.Controls.Globalization;
using System.Windows.Markup;

namespace PELMEDEX.Supervisor.SystemStats.Module
{
    public class SystemStatsLocalizationExtension : LocalizationExtension<SystemStatsResourceManagerAccessor>
    {
        public SystemStatsLocalizationExtension()
        {
        }

        public SystemStatsLocalizationExtension(string key)
            : base(key)
        {
        }
    }
}
