/*
 * Snapshot of the IL2CPP and linker tool states, taken once from the pipeline data so builders
 * read it instead of querying again.
 */
using Analytics.IBP;

namespace Analytics
{
    public class PlayerBuildProperties
    {
        public readonly ToolState Il2CppState;

        public readonly ToolState UnityLinkerState;

        public PlayerBuildProperties(ToolState il2CppState, ToolState unityLinkerState)
        {
            Il2CppState = il2CppState;
            UnityLinkerState = unityLinkerState;
        }


        public static PlayerBuildProperties From(IBP.IBuildPipelineDataProvider data)
        {
            // These DAG annotation names match the ones used to look up each tool's output
            // directory.
            return new PlayerBuildProperties(data.ToolStateFor("IL2CPP_CodeGen", "il2cpp.exe"), data.ToolStateFor("UnityLinker", "UnityLinker.exe"));
        }
    }
}
