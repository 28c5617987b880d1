// Stand-in for the linker's analytics table, which no registry serves: the tool's own figures are
// kept as they are read.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using Analytics.Api.Output;

namespace Unity.Linker.Api.Output.Analytics
{
    [AnalyticsTable(1)]
    public class LinkerDataTable
    {
        public string build_event_id { get; set; }

        public bool node_executed { get; set; }

        [JsonExtensionData]
        public Dictionary<string, JsonElement> Figures { get; set; }
    }
}
