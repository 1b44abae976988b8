/*
 * Parameter type keys. Each key is an area name, a colon and a parameter name, covering session
 * manager server, name and product, license server, type and license, and queue type and name.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// Parameter Type constants.
    /// </summary>
    internal class MyParameterType
    {
        public const string SessionManagerServer = "PELMEDEX.SessionManager:Server";
        public const string SessionManager = "PELMEDEX.SessionManager:SessionManager";
        public const string SessionManagerProduct = "PELMEDEX.SessionManager:ProductId";
        public const string LicenseServer = "PELMEDEX.Licenses:Server";
        public const string LicenseType = "PELMEDEX.Licenses:LicenseType";
        public const string License = "PELMEDEX.Licenses:License";
        public const string QueueType = "PELMEDEX.Queue:Type";
        public const string QueueName = "PELMEDEX.Queue:Name";
    }
}
