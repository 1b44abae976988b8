// Stand-in for the maker's topic tracing (global I3Trace, TopicTracer): writes formatted lines to System.Diagnostics.Trace.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

public static class I3Trace
{
    internal const int TraceLevel_Error = 10;
    internal const int TraceLevel_Warning = 20;
    public const int TraceLevel_Status = 40;
    public const int TraceLevel_Note = 60;
    internal const int TraceLevel_Verbose = 80;

    private static readonly object _Lock = new object();
    private static readonly List<string> _Topics = new List<string>();

    public static int initialize_topic(string topicName)
    {
        lock (_Lock)
        {
            int handle = _Topics.IndexOf(topicName);
            if (handle < 0)
            {
                _Topics.Add(topicName);
                handle = _Topics.Count - 1;
            }
            return handle;
        }
    }

    internal static string GetTopicName(int handle)
    {
        lock (_Lock)
        {
            return handle >= 0 && handle < _Topics.Count ? _Topics[handle] : null;
        }
    }

    // Replaces each "{}" with the next argument, in order.
    internal static string Format(string format, object[] args)
    {
        if (format == null)
        {
            return string.Empty;
        }

        var text = new StringBuilder();
        int next = 0;
        int position = 0;
        while (position < format.Length)
        {
            int marker = format.IndexOf("{}", position, StringComparison.Ordinal);
            if (marker < 0 || args == null || next >= args.Length)
            {
                text.Append(format, position, format.Length - position);
                break;
            }
            text.Append(format, position, marker - position);
            text.Append(args[next] == null ? "(null)" : args[next].ToString());
            next++;
            position = marker + 2;
        }
        return text.ToString();
    }

    internal static void Write(int handle, int level, string message)
    {
        Trace.WriteLine(string.Format("[{0}] {1}: {2}", GetTopicName(handle), level, message));
    }
}

public abstract class TopicTracer
{
    public abstract int get_handle();

    public void error(string format, params object[] args)
    {
        I3Trace.Write(get_handle(), I3Trace.TraceLevel_Error, I3Trace.Format(format, args));
    }

    public void warning(string format, params object[] args)
    {
        I3Trace.Write(get_handle(), I3Trace.TraceLevel_Warning, I3Trace.Format(format, args));
    }

    public void status(string format, params object[] args)
    {
        I3Trace.Write(get_handle(), I3Trace.TraceLevel_Status, I3Trace.Format(format, args));
    }

    public void note(string format, params object[] args)
    {
        I3Trace.Write(get_handle(), I3Trace.TraceLevel_Note, I3Trace.Format(format, args));
    }

    public void verbose(string format, params object[] args)
    {
        I3Trace.Write(get_handle(), I3Trace.TraceLevel_Verbose, I3Trace.Format(format, args));
    }

    public void exception(Exception exception)
    {
        I3Trace.Write(get_handle(), I3Trace.TraceLevel_Error, Convert.ToString(exception));
    }

    public void exception(Exception exception, string format, params object[] args)
    {
        I3Trace.Write(get_handle(), I3Trace.TraceLevel_Error, I3Trace.Format(format, args) + ": " + exception);
    }

    public IDisposable scope()
    {
        return new Scope(this, I3Trace.TraceLevel_Verbose, string.Empty);
    }

    public IDisposable scope(string format, params object[] args)
    {
        return new Scope(this, I3Trace.TraceLevel_Verbose, I3Trace.Format(format, args));
    }

    public IDisposable scope(int level, string format, params object[] args)
    {
        return new Scope(this, level, I3Trace.Format(format, args));
    }

    // Traces the entry when created and the exit when disposed.
    private sealed class Scope : IDisposable
    {
        private readonly TopicTracer _Tracer;
        private readonly int _Level;
        private readonly string _Name;
        private bool _Disposed;

        public Scope(TopicTracer tracer, int level, string name)
        {
            _Tracer = tracer;
            _Level = level;
            _Name = name;
            I3Trace.Write(_Tracer.get_handle(), _Level, "Enter " + _Name);
        }

        public void Dispose()
        {
            if (_Disposed)
            {
                return;
            }
            _Disposed = true;
            I3Trace.Write(_Tracer.get_handle(), _Level, "Exit " + _Name);
        }
    }
}
