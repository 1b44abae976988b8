/*
 * Registers one trace topic for this module and exposes one shared tracer instance through
 * TraceTopics, whose static constructor initializes Cafe tracing.
 */
namespace PELMEDEX.Supervisor.SystemStats.Module
{
    /// <summary>
    /// TopicTracer Class.
    /// </summary>
    internal class TraceSystemModule : TopicTracer
    {
        /// <summary>
        /// The topic handle is obtained once, in a static initializer, and every instance shares it
        /// through get_handle.
        /// </summary>
        public static int hdl = I3Trace.initialize_topic("Supervisor.SystemPlugin.Module");

        /// <summary>
        /// Gets the handle.
        /// </summary>
        /// <returns>Int.</returns>
        public override int get_handle()
        {
            return hdl;
        }
    }

    internal static class TraceTopics
    {
        static TraceTopics()
        {
            // Cafe tracing is initialized the first time TraceTopics is used.
            Cafe.Interface.CafeTracing.Init();
        }

        private static TraceSystemModule _SystemModule = new TraceSystemModule();
        public static TraceSystemModule SystemModule
        {
            get { return _SystemModule; }
        }
    }
}
