// Stand-in for the linker's analytics output types, which no registry serves.
namespace Unity.Linker.Api.Output.Analytics
{
    public class LinkerAnalyticsOutput
    {
        public LinkerDataTable DataTable { get; set; }
    }
}
