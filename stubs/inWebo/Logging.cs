// Stands in for the logging part (inWebo.Logging) of the inWebo in-document library: a logger per
// class that writes its lines to the trace listeners.
using System;
using System.Diagnostics;

namespace inWebo.Logging
{
    public interface ILogger
    {
        void Debug(string message);
        void Info(string message);
        void Warn(string message);
        void Error(string message);
    }

    public static class LogManager
    {
        public static ILogger GetLogger(Type type)
        {
            return new TraceLogger(type.FullName);
        }

        private class TraceLogger : ILogger
        {
            private readonly string name;

            public TraceLogger(string name)
            {
                this.name = name;
            }

            public void Debug(string message) { Write("DEBUG", message); }
            public void Info(string message) { Write("INFO", message); }
            public void Warn(string message) { Write("WARN", message); }
            public void Error(string message) { Write("ERROR", message); }

            private void Write(string level, string message)
            {
                Trace.WriteLine(DateTime.Now.ToString("s") + " " + level + " " + name + " " + message);
            }
        }
    }
}
