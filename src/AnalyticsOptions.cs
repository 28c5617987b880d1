/*
 * Command-line options for one run; the HelpDetails text is what the help screen prints for each
 * field.
 */
using Unity.Options;

namespace Analytics
{
    public class AnalyticsOptions
    {
        public const string DefaultProfileOutputFileName = "analyticsprofile.json";

        [HelpDetails("A unity project directory that analytics data should be parsed from")]
        public string ProjectDirectory;

        [HelpDetails("File path to write the output too")]
        public string OutputPath;

        [HelpDetails("The build guid from the Editor")]
        public string BuildEventId;

        [HelpDetails("Enables producing a profiler json file")]
        public bool ProfilerReport;

        [HelpDetails("The location where to write the profiler output")]
        public string ProfilerOutputFile;

        /// <summary>
        /// Flags checked with HasFlag by the table builders; None disables nothing, and this field
        /// is hidden from help.
        /// </summary>
        [HideFromHelp] public DataSources DisabledDataSource = DataSources.None;
    }
}
