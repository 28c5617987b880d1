/*
 * Turns the IL2CPP analytics JSON file into one il2cppData table, stamped with the build event id
 * and with whether the code generation node actually ran.
 */
using Analytics.Api.Output;

namespace Analytics.TableBuilders
{
    public class Il2CppTableBuilder : BaseTableBuilder
    {
        public override bool ShouldInclude(AggregatorContext context)
        {
            if (context.ParentContext.Options.DisabledDataSource.HasFlag(DataSources.Il2Cpp))
                return false;
            // Included whenever IL2CPP was configured, even if it did not run; only NotUsed or a
            // disabled source skips it.
            return (context.PlayerBuildProperties.Il2CppState == ToolState.UsedButNotRan || context.PlayerBuildProperties.Il2CppState == ToolState.Ran);
        }

        public override EditorAnalyticsTable[] GenerateData(AggregatorContext context)
        {
            var il2CppOutputPath = context.ParentContext.Files.Il2CppAnalytics(context);
            if (!il2CppOutputPath.FileExists())
                throw new System.IO.FileNotFoundException($"Missing analytics file : {il2CppOutputPath}");

            var data = System.Text.Json.JsonSerializer.Deserialize<Unity.IL2CPP.Api.Output.Analytics.Il2CppAnalyticsOutput>(il2CppOutputPath.ReadAllText());

            var dataTable = data.DataTable;
            dataTable.build_event_id = context.BuildEventId;
            // True only for Ran; a state of UsedButNotRan reports false but still sends the file's
            // data.
            dataTable.node_executed = context.PlayerBuildProperties.Il2CppState == ToolState.Ran;
            return new[]
            {
                new EditorAnalyticsTable("il2cppData", dataTable, AnalyticsTableAttribute.GetTableVersionNumber<Unity.IL2CPP.Api.Output.Analytics.Il2CppDataTable>())
            };
        }
    }
}
