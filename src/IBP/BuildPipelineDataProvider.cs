/*
 * Answers questions about a player build from two parsed sources: trace events in the build report
 * and annotated nodes in the player DAG. Subclasses only supply the parsed data, and every query
 * here walks that data again on each call. Tool states combine both sources: a tool counts as
 * configured if a DAG node carries its annotation, and as run if the report has an event with its
 * name.
 */
using System.Collections.Generic;
using System.Linq;
using Analytics.IBP.BuildReport;
using Analytics.IBP.PlayerDag;
using Analytics.IBP.TundraLog;
using NiceIO;

namespace Analytics.IBP
{
    public abstract class BaseBuildPipelineDataProvider : IBuildPipelineDataProvider
    {
        protected abstract BuildReportData BuildReport { get; }

        protected abstract PlayerDagData PlayerDag { get; }

        protected abstract TundraLogData TundraLog { get; }

        public virtual bool WasToolConfigured(string name)
        {
            return PlayerDag.Nodes.Any(n => n.AnnotationName() == name);
        }

        public virtual bool DidToolRun(string name)
        {
            return BuildReport.traceEvents.Any(e => e.name == name);
        }

        public TraceSection[] TraceSectionsByName(string name)
        {
            return BuildReport.traceEvents.Where(n => n.name == name).ToArray();
        }

        /// <summary>
        /// First throws InvalidOperationException when no event has this name; use the OrDefault
        /// variant for optional sections, which returns null instead.
        /// </summary>
        public TraceSection FirstTraceSectionByName(string name)
        {
            return BuildReport.traceEvents.First(n => n.name == name);
        }

        public TraceSection FirstOrDefaultTraceSectionByName(string name)
        {
            return BuildReport.traceEvents.FirstOrDefault(n => n.name == name);
        }

        /// <summary>
        /// Returns a mapping of the `name` to all `TraceSection's` matching this name
        /// </summary>
        public Dictionary<string, List<TraceSection>> GetTraceSections(params string[] names)
        {
            // A set makes repeated names harmless and keeps the per-event lookup cheap.
            var nameSet = new HashSet<string>(names);
            var mapping = new Dictionary<string, List<TraceSection>>();
            foreach (var traceEvent in BuildReport.traceEvents)
            {
                var name = traceEvent.name;
                if (nameSet.Contains(name))
                {
                    if (!mapping.TryGetValue(name, out var sections))
                    {
                       mapping[name] = sections = new List<TraceSection>();
                    }

                    sections.Add(traceEvent);
                }
            }

            // Requested names with no matching event are absent from the result rather than mapped
            // to an empty list; each list keeps report order.
            return mapping;
        }

        /// <summary>
        /// returns a mapping of the `name` to all `TraceSection's` that have an `analytics` field
        /// </summary>
        public Dictionary<string, List<TraceSection>> GetAnalyticsTraceSections()
        {
            var mapping = new Dictionary<string, List<TraceSection>>();
            foreach (var traceEvent in BuildReport.traceEvents)
            {
                if (traceEvent.args != null && !string.IsNullOrEmpty(traceEvent.args.analytics))
                {
                    var name = traceEvent.name;
                    // Grouped by event name, so several events with one name share a list in
                    // report order.
                    if (!mapping.TryGetValue(name, out var sections))
                    {
                        mapping[name] = sections = new List<TraceSection>();
                    }
                    sections.Add(traceEvent);
                }
            }

            return mapping;
        }


        public NPath GetIl2CppGeneratedCppOutputDirectory()
        {
            var node =
                PlayerDag.Nodes.FirstOrDefault(n => n.AnnotationName() == "IL2CPP_CodeGen");
            if (node == null)
            {
                // Missing data raises MissingBuildPipelineDataException instead of returning null,
                // so callers get a descriptive failure.
                throw new MissingBuildPipelineDataException(
                    "Could not find annotation node IL2CPP_CodeGen");
            }

            if (node.TargetDirectories == null || node.TargetDirectories.Length == 0)
            {
                throw new MissingBuildPipelineDataException(
                    "Node IL2CPP_CodeGen did not have any TargetDirectories values");
            }


            // Only the first matching node and its first target directory are used; any further
            // nodes or directories are ignored.
            return node.TargetDirectories[0];
        }

        public NPath GetLinkerOutputDirectory()
        {
            var node = PlayerDag.Nodes.FirstOrDefault(n => n.AnnotationName() == "UnityLinker");
            if (node == null)
            {
                throw new MissingBuildPipelineDataException(
                    "Could not find annotation node UnityLinker");
            }

            if (node.TargetDirectories == null || node.TargetDirectories.Length == 0)
            {
                throw new MissingBuildPipelineDataException(
                    "Node UnityLinker did not have any TargetDirectories values");
            }

            return node.TargetDirectories[0];
        }

        public string GetCompilerAnnotation()
        {
            // Matched by prefix, so the first node whose annotation name starts with C_ wins,
            // whatever follows the prefix.
            var node = PlayerDag.Nodes.FirstOrDefault(n=>n.AnnotationName().StartsWith("C_"));
            if (node == null)
            {
                throw new MissingBuildPipelineDataException(
                    $"Could not find annotation node starting with `C_`.  We assume the compiler annotation will start with this prefix");
            }
            // Returns the first space-separated token of the full annotation, e.g. "C_Foo a b"
            // gives "C_Foo"; an annotation with no spaces is returned whole.
            return node.Annotation.Split(' ')[0];
        }
        
        /// <summary>
        /// Unlike the single-node lookups above, this returns every matching node, and an empty
        /// array when none match.
        /// </summary>
        public Node[] GetAnnotationNodes(string name)
        {
            return PlayerDag.Nodes.Where(n => n.AnnotationName() == name).ToArray();
        }
    }

    public static class BuildPipelineDataProviderExtensions
    {
        public static ToolState ToolStateFor(this IBuildPipelineDataProvider data, string dagAnnotationPrefix, string buildReportSectionName)
        {
            // Order matters: an unconfigured tool is NotUsed even if the report has its event; a
            // configured tool is Ran when the event exists, else UsedButNotRan.
            if (data.WasToolConfigured(dagAnnotationPrefix) == false)
                return ToolState.NotUsed;

            if (data.DidToolRun(buildReportSectionName))
            {
                return ToolState.Ran;
            }

            return ToolState.UsedButNotRan;
        }
    }
}
