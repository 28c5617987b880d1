/*
 * Contract for table builders: the aggregator calls ShouldInclude first and calls GenerateData
 * only when it returns true.
 */
using Analytics.Api.Output;

namespace Analytics.TableBuilders
{
    public abstract class BaseTableBuilder
    {
        public abstract bool ShouldInclude(AggregatorContext context);

        public abstract EditorAnalyticsTable[] GenerateData(AggregatorContext context);
    }
}
