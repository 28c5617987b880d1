/*
 * Read-only holder for the options, profiler, build file provider and project directory, created
 * once per run and passed down into the aggregator context.
 */
using NiceIO;
using Unity.TinyProfiler;

namespace Analytics
{
    public class DriverContext
    {
        public AnalyticsOptions Options { get; }

        public IBP.IBuildPipelineFileProvider Files { get; }

        public TinyProfiler2 TinyProfiler { get; }

        public NPath ProjectDirectory { get; }

        public DriverContext(AnalyticsOptions options, TinyProfiler2 tinyProfiler, IBP.IBuildPipelineFileProvider files, NPath projectDirectory)
        {
            Options = options;
            Files = files;
            ProjectDirectory = projectDirectory;
            TinyProfiler = tinyProfiler;
        }
    }
}
