// Stand-in for the outside Common assembly: the loggers that UndoRedoHelper and UndoRedoSelector
// call, writing the level, the logger's name and the message to System.Diagnostics.Trace.
namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log
{
    using System.Diagnostics;
    using System.Globalization;

    /// <summary>
    /// Writes log messages.
    /// </summary>
    public interface ILogger
    {
        void LogDebug(string message);

        void LogDebug(string format, params object[] args);

        void LogInfo(string message);
    }

    /// <summary>
    /// Gives the logger named after a type.
    /// </summary>
    public static class LoggerManager
    {
        public static ILogger Get<T>()
        {
            return new TraceLogger(typeof(T).FullName);
        }

        private sealed class TraceLogger : ILogger
        {
            private readonly string name;

            public TraceLogger(string name)
            {
                this.name = name;
            }

            public void LogDebug(string message)
            {
                this.Write("DEBUG", message);
            }

            public void LogDebug(string format, params object[] args)
            {
                this.Write("DEBUG", string.Format(CultureInfo.InvariantCulture, format, args));
            }

            public void LogInfo(string message)
            {
                this.Write("INFO", message);
            }

            private void Write(string level, string message)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}: {2}", level, this.name, message));
            }
        }
    }
}

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;

    /// <summary>
    /// Logs on behalf of any object, through the logger named after its type.
    /// </summary>
    public static class LogExtensions
    {
        public static void LogDebug<T>(this T source, string message)
        {
            LoggerManager.Get<T>().LogDebug(message);
        }
    }
}
