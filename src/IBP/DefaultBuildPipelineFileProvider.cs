/*
 * Builds the data provider from the project's three Bee files and gives the paths of each tool's
 * analytics file. CreateDataProvider reads buildreport.json and player.dag.json whole, and reads
 * tundra.log.json line by line, skipping blank lines, because System.Text.Json throws on empty
 * input. The two path methods ask the context's data provider for a graph node's output directory,
 * which is relative, and join it to the project directory.
 */
using System.Linq;
using System.Text.Json;
using Analytics.IBP.BuildReport;
using Analytics.IBP.PlayerDag;
using Analytics.IBP.TundraLog;
using NiceIO;

namespace Analytics.IBP
{
    /// <summary>
    /// Finds the build's files in the project's Library/Bee folder; the tools' analytics files sit in
    /// the target directories of their graph nodes, taken relative to the project directory.
    /// </summary>
    public class DefaultBuildPipelineFileProvider : IBuildPipelineFileProvider
    {
        private readonly NPath _projectDirectory;

        /// <summary>
        /// Private, so instances come only from CreateFromProjectDirectory.
        /// </summary>
        private DefaultBuildPipelineFileProvider(NPath projectDirectory)
        {
            _projectDirectory = projectDirectory;
        }

        public static DefaultBuildPipelineFileProvider CreateFromProjectDirectory(NPath projectDirectory)
        {
            return new DefaultBuildPipelineFileProvider(projectDirectory);
        }

        public IBuildPipelineDataProvider CreateDataProvider(DriverContext context)
        {
            var bee = _projectDirectory.Combine("Library/Bee");
            // A missing file throws FileNotFoundException here, and nothing in this method catches
            // it.
            var buildReport = JsonSerializer.Deserialize<BuildReportData>(bee.Combine("buildreport.json").ReadAllText());
            var playerDag = JsonSerializer.Deserialize<PlayerDagData>(bee.Combine("player.dag.json").ReadAllText());
            // The tundra log holds one JSON message a line.
            var tundraLog = new TundraLogData
            {
                Messages = bee.Combine("tundra.log.json").ReadAllLines()
                    .Where(line => !string.IsNullOrWhiteSpace(line))
                    .Select(line => JsonSerializer.Deserialize<JsonElement>(line)).ToArray()
            };
            // All three files are read by now, so later edits to them go unseen; the tests build a
            // new provider after each edit.
            return new DefaultBuildPipelineDataProvider(buildReport, playerDag, tundraLog);
        }

        public NPath Il2CppAnalytics(AggregatorContext context)
        {
            return _projectDirectory.Combine(context.Data.GetIl2CppGeneratedCppOutputDirectory()).Combine("il2cpp_analytics.json");
        }

        public NPath UnityLinkerAnalytics(AggregatorContext context)
        {
            // With the sample graph's linker directory Library/Bee/artifacts/UnityLinkerOutput,
            // this gives <project>/Library/Bee/artifacts/UnityLinkerOutput/linker_analytics.json.
            return _projectDirectory.Combine(context.Data.GetLinkerOutputDirectory()).Combine("linker_analytics.json");
        }
    }
}
