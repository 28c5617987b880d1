/*
 * Runs the entry point with console output captured, to check the help text and the exit codes for
 * bad command lines. Start swaps Console.Out for a StringWriter and restores it in finally. A run
 * that throws therefore never leaves later code writing into the capture.
 */
using System;
using System.IO;
using Xunit;

namespace Analytics.Tests
{
    /// <summary>
    /// Every test that swaps Console.Out stands in this class, so none of them runs in parallel.
    /// </summary>
    public class ProgramTests
    {
        private static (int code, string output) Start(params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                // The tuple runs the program before reading the output, and both happen before
                // finally restores the console.
                return (Sample.Start(args), output.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void NoArgumentsAndHelpPrintTheOptions()
        {
            // An empty argument list prints the same help as --help and exits with 0.
            foreach (var args in new[] { new string[0], new[] { "--help" } })
            {
                var (code, output) = Start(args);
                Assert.Equal(0, code);
                Assert.Contains("--project-directory=<String>", output);
                // A bool option shows no =<value>, so its name is followed straight by padding.
                Assert.Contains("--profiler-report ", output);
                Assert.Contains("The build guid from the Editor", output);
                // This option is hidden from help, though it is still accepted on the command
                // line.
                Assert.DoesNotContain("disabled-data-source", output);
            }
        }

        [Fact]
        public void BadCommandLineExitsWithOne()
        {
            var (code, output) = Start("--no-such-option=1");
            Assert.Equal(1, code);
            Assert.Contains("Unknown arguments", output);
            Assert.Contains("--no-such-option=1", output);

            // Every required option except the build event id, so the run must fail before it
            // writes an output file.
            var sample = new Sample();
            (code, output) = Start($"--project-directory={sample.Project}", $"--output-path={sample.OutputPath}");
            Assert.Equal(1, code);
            Assert.Contains("Missing required option : --build-event-id", output);
            Assert.False(File.Exists(sample.OutputPath));
        }
    }
}
