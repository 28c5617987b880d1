/*
 * The args object of a trace event, keeping only its analytics string.
 */
namespace Analytics.IBP.BuildReport
{
    public class TraceSectionArgs
    {
        public string analytics { get; set; }
    }
}
