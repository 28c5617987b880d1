/*
 * One build report trace event: its name, its duration and its args.
 */
namespace Analytics.IBP.BuildReport
{
    public class TraceSection
    {
        public string name { get; set; }

        /// <summary>
        /// Duration in microseconds.
        /// </summary>
        public double dur { get; set; }

        public TraceSectionArgs args { get; set; }

        public long DurationInMilliseconds()
        {
            // The cast truncates toward zero, so 1999.9 microseconds gives 1 ms.
            return (long) (dur / 1000);
        }
    }
}
