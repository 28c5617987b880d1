/*
 * Bit flags, so several sources combine into one value: Il2Cpp|EditorTimedSections is 9.
 */
using System;

namespace Analytics
{
    [Flags]
    public enum DataSources
    {
        None = 0,
        Il2Cpp = 1,
        UnityLinker = 2,
        PlayerBuildTiming = 4,
        EditorTimedSections = 8
    }
}
