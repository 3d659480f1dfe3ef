/*
 * Holds error-reporting settings with their defaults (reporting on, machine-identifier anonymity,
 * Information log level), each tagged with a display label and help text through
 * System.ComponentModel attributes.
 */
using Serilog.Events;
using System.ComponentModel;

namespace ZenriDex.Core.Settings
{
    public class ErrorReportingConfiguration
    {
        [DisplayName("Anonymity level")]
        [Description("Describes how much information can be sent to our servers to identify who has sent the error report.")]
        public ErrorReportingAnonymityLevel AnonymityLevel { get; set; } = ErrorReportingAnonymityLevel.MachineIdentifier;

        /// <summary>
        /// Defaults to true; nothing in this class checks the license condition its description
        /// mentions.
        /// </summary>
        [DisplayName("Enable error reporting")]
        [Description("Allow reporting errors to our servers? Can only be disabled for licensed users.")]
        public bool Enabled { get; set; } = true;

        [DisplayName("Log level")]
        [Description("Controls the log level written to the local log file.")]
        public LogEventLevel LogLevel { get; set; } = LogEventLevel.Information;
    }
}
