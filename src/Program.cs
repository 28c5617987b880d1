/*
 * Command-line entry point: parses arguments into AnalyticsOptions, checks them and runs the
 * driver; returns 0 on help or success and 1 on bad input.
 */
using System;
using System.Linq;
using Analytics;
using Unity.Options;

class Program
{
    static int Main(string[] args)
    {
        var opts = new AnalyticsOptions();
        var defaults = new object[] { opts };
        // Running with no arguments shows help instead of failing on the required options.
        if (OptionsParser.HelpRequested(args) || args.Length == 0)
        {
            OptionsParser.DisplayHelp<HelpDetailsAttribute, HideFromHelpAttribute>(
                defaults,
                attr => attr.Summary,
                attr => attr.CustomValueDescription);
            return 0;
        }

        // Fills opts in place through the defaults array; any arguments that come back are
        // reported as unknown.
        var unknownArgs = OptionsParser
            .PrepareInstances<OptionAliasAttribute>(args, defaults, attr => attr.Name)
            .ToList();

        if (unknownArgs.Count > 0)
        {
            Console.WriteLine("Unknown arguments : ");
            foreach (var arg in unknownArgs)
            {
                Console.WriteLine("\t {0}", arg);
            }

            return 1;
        }

        // Required options are checked in order, and only the first missing one is reported.
        if (string.IsNullOrEmpty(opts.ProjectDirectory))
        {
            Console.WriteLine($"Missing required option : {OptionsFormatter.NameFor<AnalyticsOptions>(nameof(AnalyticsOptions.ProjectDirectory))}");
            return 1;
        }

        if (string.IsNullOrEmpty(opts.OutputPath))
        {
            Console.WriteLine($"Missing required option : {OptionsFormatter.NameFor<AnalyticsOptions>(nameof(AnalyticsOptions.OutputPath))}");
            return 1;
        }

        if (string.IsNullOrEmpty(opts.BuildEventId))
        {
            Console.WriteLine($"Missing required option : {OptionsFormatter.NameFor<AnalyticsOptions>(nameof(AnalyticsOptions.BuildEventId))}");
            return 1;
        }

        // Exceptions from the run are not caught here, so they end the process rather than
        // returning 1.
        Driver.Run(opts);
        return 0;
    }
}
