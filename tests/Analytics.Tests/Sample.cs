/*
 * Gives each test its own writable copy of the sample project and ways to run the program on it.
 * The constructor copies every file under SampleProject, next to the test binaries, into a new
 * temporary directory and keeps the relative paths. Helpers name the Bee files, delete matching
 * lines to break inputs, build options, and start the entry point by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Analytics.Tests
{
    /// <summary>
    /// A copy of stubs/SampleProject in a new temporary directory, and the program's entry point.
    /// </summary>
    public class Sample
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the directory exists when
        /// copying starts.
        /// </summary>
        public readonly string Project = Directory.CreateTempSubdirectory("analytics").FullName;

        public Sample()
        {
            var source = Path.Combine(AppContext.BaseDirectory, "SampleProject");
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(Project, Path.GetRelativePath(source, file));
                // File.Copy creates no folders, so each target's folder is made first.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        public string OutputPath => Path.Combine(Project, "analytics.json");

        public string Bee(string file) => Path.Combine(Project, "Library", "Bee", file);

        public void RemoveLines(string file, string text)
        {
            // Removes every line that contains text anywhere, so a broad text can remove more than
            // one entry.
            File.WriteAllLines(file, File.ReadAllLines(file).Where(line => !line.Contains(text)));
        }

        /// <summary>
        /// The same three values Run passes on the command line, for tests that call Driver.Run and
        /// skip parsing.
        /// </summary>
        public AnalyticsOptions Options() => new AnalyticsOptions
        {
            ProjectDirectory = Project, OutputPath = OutputPath, BuildEventId = "0f3c9a"
        };

        public static int Start(params string[] args)
        {
            // Main gets the array as its single argument; an exception thrown inside it arrives
            // wrapped in TargetInvocationException.
            return (int) typeof(Driver).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// Runs the program on the copy and gives the written tables' messages by table name.
        /// </summary>
        public Dictionary<string, JsonElement> Run(params string[] extra)
        {
            var args = new[] { $"--project-directory={Project}", $"--output-path={OutputPath}", "--build-event-id=0f3c9a" };
            // The test fails here unless the program exits with 0.
            Assert.Equal(0, Start(args.Concat(extra).ToArray()));
            // ToDictionary throws if two tables share a name.
            return JsonDocument.Parse(File.ReadAllText(OutputPath)).RootElement.GetProperty("tables").EnumerateArray()
                .ToDictionary(table => table.GetProperty("name").GetString(), table => table.GetProperty("msg"));
        }
    }
}
