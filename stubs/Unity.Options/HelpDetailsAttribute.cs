// Stand-in for the Unity.Options command-line library, which no registry serves.
using System;

namespace Unity.Options
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HelpDetailsAttribute : Attribute
    {
        public readonly string Summary;

        public readonly string CustomValueDescription;

        public HelpDetailsAttribute(string summary, string customValueDescription = null)
        {
            Summary = summary;
            CustomValueDescription = customValueDescription;
        }
    }
}
