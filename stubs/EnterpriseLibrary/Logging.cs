/*
 * Stand-in for Enterprise Library logging (Microsoft.Practices.EnterpriseLibrary.Logging): a trace
 * manager whose traces and log writer write to System.Diagnostics.Trace.
 */
using System;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>Writes log entries of a category.</summary>
    public class LogWriter
    {
        public void Write(object message, string category)
        {
            Trace.WriteLine(message, category);
        }
    }

    /// <summary>Starts traces and gives the log writer they write to.</summary>
    public class TraceManager
    {
        public TraceManager(LogWriter logWriter)
        {
            LogWriter = logWriter;
        }

        public LogWriter LogWriter { get; private set; }

        public Tracer StartTrace(string operation)
        {
            return new Tracer(operation, LogWriter);
        }
    }

    /// <summary>A traced activity: logs its start and, when disposed, its end and duration.</summary>
    public class Tracer : IDisposable
    {
        private readonly string _operation;
        private readonly LogWriter _logWriter;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public Tracer(string operation, LogWriter logWriter)
        {
            _operation = operation;
            _logWriter = logWriter;
            _logWriter.Write("Start trace", _operation);
        }

        public void Dispose()
        {
            _logWriter.Write(string.Format("End trace ({0} ms)", _stopwatch.ElapsedMilliseconds), _operation);
        }
    }
}
