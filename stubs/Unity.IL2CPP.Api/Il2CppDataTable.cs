// Stand-in for the IL2CPP code generator's analytics table, which no registry serves: the tool's own
// figures are kept as they are read.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Analytics.Api.Output;

namespace Unity.IL2CPP.Api.Output.Analytics
{
    [AnalyticsTable(1)]
    public class Il2CppDataTable
    {
        public string build_event_id { get; set; }

        public bool node_executed { get; set; }

        [JsonExtensionData]
        public Dictionary<string, JsonElement> Figures { get; set; }
    }
}
