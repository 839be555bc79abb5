namespace BraviNo.Plugin.Testing
{
    public interface IFunctionalTestValidator
    {
        /// <summary>
        /// Does this validator want to override the default behavior of validation that continues after any validator fails.
        /// </summary>
        bool OverrideDefaultValidation { get; }

        /// <summary>
        /// Validators report results through this event rather than a return value.
        /// </summary>
        event PluginLoggingHandler LogMsg;
    }
}
