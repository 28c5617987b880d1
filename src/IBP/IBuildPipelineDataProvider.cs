/*
 * Declares the queries made of one build's data: whether a tool was configured or ran, trace
 * sections by name, and graph nodes by annotation.
 */
using System.Collections.Generic;
using Analytics.IBP.BuildReport;
using Analytics.IBP.PlayerDag;
using NiceIO;

namespace Analytics.IBP
{
    public interface IBuildPipelineDataProvider
    {
        bool WasToolConfigured(string name);

        bool DidToolRun(string name);

        TraceSection[] TraceSectionsByName(string name);

        TraceSection FirstTraceSectionByName(string name);

        TraceSection FirstOrDefaultTraceSectionByName(string name);

        /// <summary>
        /// The tests expect names with no section to be left out of the keys, not mapped to empty
        /// lists.
        /// </summary>
        Dictionary<string, List<TraceSection>> GetTraceSections(params string[] names);

        Dictionary<string, List<TraceSection>> GetAnalyticsTraceSections();

        NPath GetIl2CppGeneratedCppOutputDirectory();

        NPath GetLinkerOutputDirectory();

        string GetCompilerAnnotation();

        Node[] GetAnnotationNodes(string name);
    }
}
