/*
 * Bundles what table builders read: the driver context, the pipeline data, the tool states derived
 * from that data, and the build event id.
 */
namespace Analytics
{
    public class AggregatorContext
    {
        public readonly DriverContext ParentContext;
        public readonly PlayerBuildProperties PlayerBuildProperties;
        public readonly IBP.IBuildPipelineDataProvider Data;
        public readonly string BuildEventId;

        public AggregatorContext(DriverContext parentContext,
            IBP.IBuildPipelineDataProvider buildPipelineData, PlayerBuildProperties playerBuildProperties)
        {
            ParentContext = parentContext;
            Data = buildPipelineData;
            // Copied once here, so later changes to the options object do not reach this context.
            BuildEventId = parentContext.Options.BuildEventId;
            this.PlayerBuildProperties = playerBuildProperties;
        }
    }
}
