// Stand-in for the Unity.Options command-line library, which no registry serves.
using System.Linq;

namespace Unity.Options
{
    public static class OptionsFormatter
    {
        /// <summary>
        /// "--" and the field's name in kebab case: ProjectDirectory gives --project-directory.
        /// </summary>
        public static string NameFor<T>(string fieldName) => NameFor(fieldName);

        internal static string NameFor(string fieldName)
        {
            return "--" + string.Concat(fieldName.Select((c, i) => char.IsUpper(c) && i > 0 ? "-" + char.ToLowerInvariant(c) : char.ToLowerInvariant(c).ToString()));
        }
    }
}
