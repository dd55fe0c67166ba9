// Stand-in for Serilog.Sinks.BrowserConsole and Serilog.Sinks.BrowserHttp, which NuGet here does not
// serve: the two extension methods that Program.cs calls, handed on to Serilog.Sinks.Console and
// Serilog.Sinks.Seq.
using System.Runtime.InteropServices.JavaScript;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Sinks.SystemConsole.Themes;

namespace Serilog
{
    public static class BrowserSinkExtensions
    {
        /// <summary>
        /// Under WebAssembly the console is the browser's console.
        /// </summary>
        public static LoggerConfiguration BrowserConsole(this LoggerSinkConfiguration sinkConfiguration)
            => sinkConfiguration.Console(theme: ConsoleTheme.None);

        /// <summary>
        /// Posts the events to the page's own origin, which may lower or raise the level switch.
        /// </summary>
        public static LoggerConfiguration BrowserHttp(this LoggerSinkConfiguration sinkConfiguration,
            LoggingLevelSwitch controlLevelSwitch = null)
        {
            var origin = JSHost.GlobalThis.GetPropertyAsJSObject("location").GetPropertyAsString("origin");
            return sinkConfiguration.Seq(origin, controlLevelSwitch: controlLevelSwitch);
        }
    }
}
