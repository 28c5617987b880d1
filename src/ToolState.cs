/*
 * How far a tool took part in a build, from absent to run.
 */
namespace Analytics
{
    public enum ToolState
    {
        NotUsed,
        UsedButNotRan,
        Ran
    }
}
