/*
 * Tags a table class with its schema version and reads that version back by reflection, so each
 * table's version comes from its type.
 */
using System;

namespace Analytics.Api.Output
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class AnalyticsTableAttribute : Attribute
    {
        public readonly int Version;

        public AnalyticsTableAttribute(int version)
        {
            Version = version;
        }

        public static int GetTableVersionNumber<T>()
        {
            // Only T itself is looked at, so a subclass of a tagged table has no version and
            // throws here.
            var attribute = (AnalyticsTableAttribute) Attribute.GetCustomAttribute(typeof(T), typeof(AnalyticsTableAttribute), false);
            if (attribute == null)
            {
                throw new Exception($"Table type {typeof(T)} is missing the `{nameof(AnalyticsTableAttribute)} attribute`");
            }

            return attribute.Version;
        }
    }
}
