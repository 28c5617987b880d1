/*
 * Runs the whole program on fresh copies of the sample project. The tests check the written
 * tables, the disabled-data-source option, the profiler report, and failure on missing input. Each
 * test makes its own Sample, so deleted files and removed lines never carry over to another test.
 * Sample.Run goes through the entry point and parses the output's tables by name.
 * MissingInputFails calls Driver.Run directly instead, so it sees the exception itself, not an
 * exit code.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Analytics.Tests
{
    public class DriverTests
    {
        /// <summary>
        /// Gives the node summary row names in order: Csc, Csc, ScriptCompilation for the full
        /// sample.
        /// </summary>
        private static string[] Names(JsonElement timing) =>
            timing.GetProperty("node_summary_table").EnumerateArray().Select(n => n.GetProperty("name").GetString()).ToArray();

        [Fact]
        public void AggregatesTheThreeTables()
        {
            var tables = new Sample().Run();

            // Sorted, so the order in which tables are written doesn't matter.
            Assert.Equal(new[] { "il2cppData", "playerBuildTimingData", "unityLinkerData" }, tables.Keys.OrderBy(k => k));
            // Each table carries the id given on the command line.
            Assert.All(tables.Values, table => Assert.Equal("0f3c9a", table.GetProperty("build_event_id").GetString()));

            var timing = tables["playerBuildTimingData"];
            Assert.Equal(9500, timing.GetProperty("build_player").GetInt64());
            Assert.Equal(250, timing.GetProperty("preprocess_player").GetInt64());
            Assert.Equal(1200, timing.GetProperty("writing_asset_files").GetInt64());
            // The sample report has no such section, so the field stays null and is absent from
            // the output.
            Assert.False(timing.TryGetProperty("build_scripts_dlls", out _));
            Assert.Equal(new[] { "Csc", "Csc", "ScriptCompilation" }, Names(timing));
            // Row 2 is ScriptCompilation in the order asserted above.
            Assert.Equal(1500, timing.GetProperty("node_summary_table")[2].GetProperty("duration").GetInt64());

            Assert.True(tables["il2cppData"].GetProperty("node_executed").GetBoolean());
            Assert.Equal(48210, tables["il2cppData"].GetProperty("method_count").GetInt32());
            // False, matching the UsedButNotRan state that BuildPipelineDataProviderTests expects
            // for the linker.
            Assert.False(tables["unityLinkerData"].GetProperty("node_executed").GetBoolean());
            // types_removed is one of the linker's own figures, carried through from
            // linker_analytics.json.
            Assert.Equal(5120, tables["unityLinkerData"].GetProperty("types_removed").GetInt32());
        }

        [Fact]
        public void DisabledDataSourcesAreLeftOut()
        {
            // The value is a comma list of DataSources names, parsed into one flags value.
            var tables = new Sample().Run("--disabled-data-source=Il2Cpp,EditorTimedSections");

            Assert.False(tables.ContainsKey("il2cppData"));
            Assert.True(tables.ContainsKey("unityLinkerData"));
            var timing = tables["playerBuildTimingData"];
            Assert.False(timing.TryGetProperty("build_player", out _));
            // With EditorTimedSections off, the section times and both Csc rows go, but the
            // ScriptCompilation row stays.
            Assert.Equal(new[] { "ScriptCompilation" }, Names(timing));
        }

        [Fact]
        public void ProfilerReportHoldsTheRunsSections()
        {
            var sample = new Sample();
            sample.Run("--profiler-report");
            var report = JsonDocument.Parse(File.ReadAllText(Path.Combine(sample.Project, "analyticsprofile.json")));
            var sections = report.RootElement.GetProperty("traceEvents").EnumerateArray().Select(e => e.GetProperty("name").GetString());
            // Sorted because sections are recorded as they end, so nested ones come before the
            // sections that hold them.
            Assert.Equal(new[] { "Aggregate", "Load Files", "Run", "Write" }, sections.OrderBy(s => s));

            var elsewhere = Path.Combine(sample.Project, "profile.json");
            // Deleting the default report first lets the last assert show that the second run
            // wrote only to the file it was given.
            File.Delete(Path.Combine(sample.Project, "analyticsprofile.json"));
            sample.Run("--profiler-report", $"--profiler-output-file={elsewhere}");
            Assert.True(File.Exists(elsewhere));
            Assert.False(File.Exists(Path.Combine(sample.Project, "analyticsprofile.json")));
        }

        [Fact]
        public void MissingInputFails()
        {
            var sample = new Sample();
            File.Delete(Path.Combine(sample.Project, "Library/Bee/artifacts/UnityLinkerOutput/linker_analytics.json"));
            // The exception from the failed file read reaches the caller, with the missing file's
            // name in its message.
            var missing = Assert.Throws<FileNotFoundException>(() => Driver.Run(sample.Options()));
            Assert.Contains("linker_analytics.json", missing.Message);

            sample = new Sample();
            // Dropping the "Build player" line removes that section from the report; the run is
            // expected to throw InvalidOperationException.
            sample.RemoveLines(sample.Bee("buildreport.json"), "\"Build player\"");
            Assert.Throws<InvalidOperationException>(() => Driver.Run(sample.Options()));
        }
    }
}
