/*
 * Rewrites a JSON object with build_event_id as its first property and deserializes the result
 * into T.
 */
using System.IO;
using System.Text.Json;

namespace Analytics.TableBuilders
{
    public static class TableBuilderUtils
    {
        public static T AppendBuildEventIdToObject<T>(this JsonElement msgElement, string buildGuid)
        {
            using var stream = new MemoryStream();
            using var utf8Writer = new Utf8JsonWriter(stream);
            utf8Writer.WriteStartObject();
            utf8Writer.WritePropertyName("build_event_id");
            utf8Writer.WriteStringValue(buildGuid);

            // msgElement must be a JSON object; each property is copied as raw text, e.g. {"a":1}
            // with id g becomes {"build_event_id":"g","a":1}.
            foreach (var prop in msgElement.EnumerateObject())
            {
                utf8Writer.WritePropertyName(prop.Name);
                utf8Writer.WriteRawValue(prop.Value.GetRawText(), false);
            }

            utf8Writer.WriteEndObject();
            // Flush pushes the buffered bytes into the stream before it is rewound and read.
            utf8Writer.Flush();
            stream.Seek(0, SeekOrigin.Begin);
            using var reader = new StreamReader(stream);
            return JsonSerializer.Deserialize<T>(reader.ReadToEnd());
        }
    }
}
