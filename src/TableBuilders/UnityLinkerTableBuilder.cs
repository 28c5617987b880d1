/*
 * Turns the UnityLinker analytics JSON file into one unityLinkerData table, stamped with the build
 * event id and with whether the linker node ran.
 */
using Analytics.Api.Output;

namespace Analytics.TableBuilders
{
    public class UnityLinkerTableBuilder : BaseTableBuilder
    {
        public override bool ShouldInclude(AggregatorContext context)
        {
            if (context.ParentContext.Options.DisabledDataSource.HasFlag(DataSources.UnityLinker))
                return false;
            // Being configured is enough: both Ran and UsedButNotRan include the table unless the
            // UnityLinker source is disabled.
            return (context.PlayerBuildProperties.UnityLinkerState == ToolState.UsedButNotRan || context.PlayerBuildProperties.UnityLinkerState == ToolState.Ran);
        }

        public override EditorAnalyticsTable[] GenerateData(AggregatorContext context)
        {
            var unityLinkerOutputPath = context.ParentContext.Files.UnityLinkerAnalytics(context);
            // The file path comes from the file provider; if the file is absent, a
            // FileNotFoundException stops the whole aggregation.
            if (!unityLinkerOutputPath.FileExists())
                throw new System.IO.FileNotFoundException($"Missing analytics file : {unityLinkerOutputPath}");

            var data = System.Text.Json.JsonSerializer.Deserialize<Unity.Linker.Api.Output.Analytics.LinkerAnalyticsOutput>(unityLinkerOutputPath.ReadAllText());
            var dataTable = data.DataTable;
            dataTable.build_event_id = context.BuildEventId;
            // Only Ran yields true, so a linker that was configured but skipped still reports its
            // file's data with false.
            dataTable.node_executed = context.PlayerBuildProperties.UnityLinkerState == ToolState.Ran;
            return new[]
            {
                new EditorAnalyticsTable("unityLinkerData", dataTable, AnalyticsTableAttribute.GetTableVersionNumber<Unity.Linker.Api.Output.Analytics.LinkerDataTable>())
            };
        }
    }
}
