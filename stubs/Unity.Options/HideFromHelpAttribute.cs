// Stand-in for the Unity.Options command-line library, which no registry serves.
using System;

namespace Unity.Options
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HideFromHelpAttribute : Attribute
    {
    }
}
