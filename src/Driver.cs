/*
 * Runs the pipeline end to end: load the build data, aggregate the tables, write the JSON, each
 * timed in its own profiler section, then optionally write the profiler report.
 */
using NiceIO;
using Unity.TinyProfiler;

namespace Analytics
{
    public static class Driver
    {
        public static void Run(AnalyticsOptions options)
        {
            // Disposed when this method returns, which is after Run(context) has already written
            // the profiler file.
            using var profiler = new TinyProfiler2();
            var projectDirectory = options.ProjectDirectory.ToNPath().MakeAbsolute();
            var files = IBP.DefaultBuildPipelineFileProvider.CreateFromProjectDirectory(projectDirectory);
            var context = new DriverContext(options, profiler, files, projectDirectory);
            Run(context);
        }

        /// <summary>
        /// Overload for callers that build their own DriverContext, so the file provider and
        /// profiler can be supplied directly.
        /// </summary>
        public static void Run(DriverContext context)
        {
            using (context.TinyProfiler.Section("Run"))
            {
                IBP.IBuildPipelineDataProvider dataProvider;
                using (context.TinyProfiler.Section("Load Files"))
                {
                    dataProvider = context.Files.CreateDataProvider(context);
                }

                Api.Output.AnalyticsOutput data;
                using (context.TinyProfiler.Section("Aggregate"))
                {
                    data = Aggregator.Aggregate(context, dataProvider);
                }

                using (context.TinyProfiler.Section("Write"))
                {
                    Writer.Write(data, context.Options.OutputPath);
                }
            }

            // Called outside the Run section, so that section is closed and complete when the
            // report is written.
            WriteProfilerFile(context.Options, context.TinyProfiler);
        }

        private static void WriteProfilerFile(AnalyticsOptions options, TinyProfiler2 tinyProfiler)
        {
            if (options.ProfilerReport)
            {
                // Without an explicit file the report goes beside the output: an OutputPath of
                // out/result.json gives out/analyticsprofile.json, made absolute.
                var profilerFile = options.ProfilerOutputFile == null
                    ? options.OutputPath.ToNPath().MakeAbsolute().Parent.Combine(AnalyticsOptions.DefaultProfileOutputFileName)
                    : options.ProfilerOutputFile.ToNPath().MakeAbsolute();

                tinyProfiler.WriteAndFinish(profilerFile);
            }
        }
    }
}
