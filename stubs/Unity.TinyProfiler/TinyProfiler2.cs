// Stand-in for Unity's TinyProfiler2, which no registry serves: records timed sections and writes them
// as Chrome trace-event JSON.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using NiceIO;

namespace Unity.TinyProfiler
{
    public class TinyProfiler2 : IDisposable
    {
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private readonly List<(string name, double ts, double dur, int tid)> _events = new List<(string, double, double, int)>();
        private bool _finished;

        public IDisposable Section(string name)
        {
            return new SectionScope(this, name, Microseconds());
        }

        public void WriteAndFinish(NPath file)
        {
            _finished = true;
            var traceEvents = _events.Select(e => new { e.name, ph = "X", e.ts, e.dur, pid = Environment.ProcessId, e.tid });
            File.WriteAllText(file, JsonSerializer.Serialize(new { traceEvents }));
        }

        public void Dispose()
        {
            _finished = true;
        }

        private double Microseconds() => _clock.Elapsed.TotalMilliseconds * 1000;

        private class SectionScope : IDisposable
        {
            private readonly TinyProfiler2 _profiler;
            private readonly string _name;
            private readonly double _start;

            public SectionScope(TinyProfiler2 profiler, string name, double start)
            {
                _profiler = profiler;
                _name = name;
                _start = start;
            }

            public void Dispose()
            {
                if (!_profiler._finished)
                {
                    _profiler._events.Add((_name, _start, _profiler.Microseconds() - _start, Environment.CurrentManagedThreadId));
                }
            }
        }
    }
}
