namespace Analytics.IBP.BuildReport
{
    /// <summary>
    /// The build report, in the Chrome trace-event JSON form.
    /// </summary>
    public class BuildReportData
    {
        public TraceSection[] traceEvents { get; set; }
    }
}
