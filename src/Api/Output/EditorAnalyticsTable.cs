/*
 * Pairs a table's name with its message object and schema version; the tests read name and msg
 * from the written JSON.
 */
namespace Analytics.Api.Output
{
    public class EditorAnalyticsTable
    {
        public string name { get; }

        public object msg { get; }

        public int version { get; }

        public EditorAnalyticsTable(string name, object msg, int version)
        {
            this.name = name;
            this.msg = msg;
            this.version = version;
        }
    }
}
