// Stand-in for the Unity.Options command-line library, which no registry serves.
using System;

namespace Unity.Options
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class OptionAliasAttribute : Attribute
    {
        public readonly string Name;

        public OptionAliasAttribute(string name)
        {
            Name = name;
        }
    }
}
