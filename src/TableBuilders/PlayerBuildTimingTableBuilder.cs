/*
 * Builds the single playerBuildTimingData table: fixed editor section durations plus a summary
 * list of per-node timings, all keyed by the build event id. The table is included unless its own
 * source is disabled. The EditorTimedSections flag separately controls whether the named editor
 * sections and Csc events are read.
 */
using System.Collections.Generic;
using System.Linq;
using Analytics.Api.Output;
using Analytics.IBP;

namespace Analytics.TableBuilders
{
    /// <summary>
    /// The player build timing tables is a version of editor sections timing data with a well known column of the build guid.
    /// This is used for backwards compat with the existing timing data events
    /// </summary>
    public class PlayerBuildTimingTableBuilder : BaseTableBuilder
    {
        public override bool ShouldInclude(AggregatorContext context)
        {
            return !context.ParentContext.Options.DisabledDataSource.HasFlag(DataSources.PlayerBuildTiming);
        }

        public override EditorAnalyticsTable[] GenerateData(AggregatorContext context)
        {
            return new[]
            {
                new EditorAnalyticsTable(
                    "playerBuildTimingData",
                    CreatePlayerBuildTimingData(context),
                    AnalyticsTableAttribute.GetTableVersionNumber<PlayerBuildTimingData>())
            };
        }

        private static PlayerBuildTimingData CreatePlayerBuildTimingData(AggregatorContext context)
        {
            // Starts with only the build event id; the later steps fill the other fields.
            var dataPoint = new PlayerBuildTimingData(context.BuildEventId);
            var dataProvider = context.Data;
            if (context.ParentContext.Options.DisabledDataSource.HasFlag(DataSources.EditorTimedSections) == false)
            {
                // First throws when a section is missing, so these four sections are required
                // whenever editor timed sections are enabled.
                dataPoint.build_player = dataProvider.FirstTraceSectionByName("Build player").DurationInMilliseconds();
                dataPoint.preprocess_player = dataProvider.FirstTraceSectionByName("Preprocess Player").DurationInMilliseconds();
                dataPoint.produce_player_script_assemblies = dataProvider.FirstTraceSectionByName("ProducePlayerScriptAssemblies").DurationInMilliseconds();
                // These two sections may be absent; the value then stays null and the writer omits
                // null properties.
                dataPoint.writing_asset_files = dataProvider.FirstOrDefaultTraceSectionByName("Writing asset files")?.DurationInMilliseconds();
                dataPoint.build_scripts_dlls = dataProvider.FirstOrDefaultTraceSectionByName("Build scripts DLLs")?.DurationInMilliseconds();
                dataPoint.postprocess_built_player = dataProvider.FirstTraceSectionByName("Postprocess built player").DurationInMilliseconds();
            }

            var summaryTable = new List<NodeTimingData>();
            if (context.ParentContext.Options.DisabledDataSource.HasFlag(DataSources.EditorTimedSections) == false)
            {
                // Every Csc event becomes its own row, so several compiler runs produce several
                // entries under the same name.
                summaryTable.AddRange(dataProvider.TraceSectionsByName("Csc").Select(section => new NodeTimingData(section.name, section.DurationInMilliseconds())));
            }

            // Events that carry analytics are added whatever the EditorTimedSections flag says,
            // flattened across names; a Csc event with an analytics field appears in both passes.
            summaryTable.AddRange(dataProvider.GetAnalyticsTraceSections().SelectMany(pair=>pair.Value).Select(section => new NodeTimingData(section.name, section.DurationInMilliseconds())));
            dataPoint.node_summary_table = summaryTable.ToArray();

            return dataPoint;
        }
    }
}
