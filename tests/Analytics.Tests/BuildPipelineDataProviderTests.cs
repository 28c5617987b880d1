/*
 * Checks the default data provider against a fresh copy of the sample project: the tool states,
 * trace sections grouped by name, and graph nodes found by their annotation. Provider reads the
 * Bee files once, when it creates the provider. A test that edits a file therefore has to call
 * Provider again to see the change.
 */
using System.Linq;
using Analytics.IBP;
using Unity.TinyProfiler;
using Xunit;

namespace Analytics.Tests
{
    public class BuildPipelineDataProviderTests
    {
        private static IBuildPipelineDataProvider Provider(Sample sample)
        {
            var options = sample.Options();
            var files = DefaultBuildPipelineFileProvider.CreateFromProjectDirectory(sample.Project);
            // A fresh provider on each call reads the sample's Bee files as they stand at that
            // moment.
            return files.CreateDataProvider(new DriverContext(options, new TinyProfiler2(), files, sample.Project));
        }

        [Fact]
        public void ToolStateFollowsTheGraphAndTheReport()
        {
            var data = Provider(new Sample());
            // The sample covers all three states: the code generator ran, the linker is in the
            // graph but did not run, and nothing uses the IL2CPP annotation.
            Assert.Equal(ToolState.Ran, data.ToolStateFor("IL2CPP_CodeGen", "il2cpp.exe"));
            Assert.Equal(ToolState.UsedButNotRan, data.ToolStateFor("UnityLinker", "UnityLinker.exe"));
            Assert.Equal(ToolState.NotUsed, data.ToolStateFor("IL2CPP", "il2cpp.exe"));
        }

        [Fact]
        public void TraceSectionsAreGroupedByName()
        {
            var data = Provider(new Sample());
            // "Build scripts DLLs" is asked for so that the test shows an absent name is dropped.
            var sections = data.GetTraceSections("Csc", "il2cpp.exe", "Build scripts DLLs");
            Assert.Equal(2, sections["Csc"].Count);
            Assert.Single(sections["il2cpp.exe"]);
            Assert.False(sections.ContainsKey("Build scripts DLLs"));

            var analytics = data.GetAnalyticsTraceSections();
            Assert.Equal(new[] { "ScriptCompilation" }, analytics.Keys);
        }

        [Fact]
        public void NodesAreFoundByAnnotation()
        {
            var sample = new Sample();
            var data = Provider(sample);
            Assert.Equal("C_Linux_x64", data.GetCompilerAnnotation());
            Assert.Equal("Library/Bee/artifacts/UnityLinkerOutput", data.GetAnnotationNodes("UnityLinker").Single().TargetDirectories[0]);
            // The directory stays relative to the project, as the graph stores it; the file
            // provider joins it to the project directory.
            Assert.Equal("Library/Bee/artifacts/il2cppOutput/cpp", data.GetIl2CppGeneratedCppOutputDirectory().ToString());

            // The edits build on each other on one sample, so the second graph lacks both the
            // linker and the code generator nodes.
            sample.RemoveLines(sample.Bee("player.dag.json"), "\"Annotation\":\"UnityLinker");
            data = Provider(sample);
            // The provider is built outside the lambda, so building it succeeds without the node;
            // only the lookup throws.
            Assert.Throws<MissingBuildPipelineDataException>(() => data.GetLinkerOutputDirectory());
            sample.RemoveLines(sample.Bee("player.dag.json"), "\"Annotation\":\"IL2CPP_CodeGen");
            Assert.Throws<MissingBuildPipelineDataException>(() => Provider(sample).GetIl2CppGeneratedCppOutputDirectory());
        }
    }
}
