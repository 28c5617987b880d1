/*
 * Checks that AppendBuildEventIdToObject puts build_event_id first and keeps the other properties
 * in their order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Analytics.TableBuilders;
using Xunit;

namespace Analytics.Tests
{
    public class TableBuilderUtilsTests
    {
        [Fact]
        public void BuildEventIdComesFirst()
        {
            var msg = JsonDocument.Parse("{\"count\":3,\"nested\":{\"a\":[1,2]}}").RootElement;
            var result = msg.AppendBuildEventIdToObject<JsonElement>("0f3c9a");
            Assert.Equal(new[] { "build_event_id", "count", "nested" }, result.EnumerateObject().Select(p => p.Name));
            Assert.Equal("0f3c9a", result.GetProperty("build_event_id").GetString());
            // The nested object survives unchanged, down to its raw JSON text.
            Assert.Equal("{\"a\":[1,2]}", result.GetProperty("nested").GetRawText());
        }
    }
}
