/*
 * The tundra log's messages, one parsed JSON element per non-blank line.
 */
using System.Text.Json;

namespace Analytics.IBP.TundraLog
{
    public class TundraLogData
    {
        public JsonElement[] Messages { get; set; }
    }
}
