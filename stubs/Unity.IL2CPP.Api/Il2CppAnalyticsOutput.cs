// Stand-in for the IL2CPP code generator's analytics output types, which no registry serves.
namespace Unity.IL2CPP.Api.Output.Analytics
{
    public class Il2CppAnalyticsOutput
    {
        public Il2CppDataTable DataTable { get; set; }
    }
}
