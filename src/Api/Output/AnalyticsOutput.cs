/*
 * Carries the array of named analytics tables that make up one output.
 */
namespace Analytics.Api.Output
{
    public class AnalyticsOutput
    {
        public EditorAnalyticsTable[] tables { get; }

        public AnalyticsOutput(EditorAnalyticsTable[] tables)
        {
            this.tables = tables;
        }
    }
}
