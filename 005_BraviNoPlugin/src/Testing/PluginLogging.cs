/*
 * Severity levels and the handler type that validators' LogMsg event uses to send messages.
 */
namespace BraviNo.Plugin.Testing
{
    #region Logging Section

    public enum PluginLogType
    {
        Error,
        Success,
        Info,
        Warning,
        Debug,
    }

    public delegate void PluginLoggingHandler(object sender, string logMsg, PluginLogType logtype);

    #endregion
}
