/*
 * Says where a build's inputs come from: a data provider, and each tool's analytics file path.
 */
using NiceIO;

namespace Analytics.IBP
{
    public interface IBuildPipelineFileProvider
    {
        IBuildPipelineDataProvider CreateDataProvider(DriverContext context);

        NPath Il2CppAnalytics(AggregatorContext context);

        NPath UnityLinkerAnalytics(AggregatorContext context);
    }
}
