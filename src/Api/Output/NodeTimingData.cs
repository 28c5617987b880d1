/*
 * A name and a duration for one row of the timing table's node summary.
 */
namespace Analytics.Api.Output
{
    public class NodeTimingData
    {
        public string name { get; }

        public long duration { get; }

        public NodeTimingData(string name, long duration)
        {
            this.name = name;
            this.duration = duration;
        }
    }
}
