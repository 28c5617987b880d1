/*
 * Serializes the aggregated output as indented JSON with null properties left out, either to a
 * string or to a file.
 */
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Analytics.Api.Output;
using NiceIO;

namespace Analytics
{
    public class Writer
    {
        public static string Write(AnalyticsOutput data)
        {
            return JsonSerializer.Serialize(data, CreateDefaultOptions());
        }

        public static void Write(AnalyticsOutput data, NPath outputPath)
        {
            outputPath = outputPath.MakeAbsolute();
            // Deleting first is required because FileMode.CreateNew throws if the file already
            // exists.
            outputPath.DeleteIfExists();
            using var fs = new FileStream(outputPath, FileMode.CreateNew);
            JsonSerializer.Serialize(fs, data, CreateDefaultOptions());
        }

        private static JsonSerializerOptions CreateDefaultOptions()
        {
            // A new options instance is built on every call, and both Write overloads share these
            // settings.
            return new JsonSerializerOptions() {WriteIndented = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull};
        }
    }

}
