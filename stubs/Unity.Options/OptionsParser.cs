// Stand-in for the Unity.Options command-line library, which no registry serves: options are the
// public instance fields of the given objects, written --kebab-case-name=value.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Unity.Options
{
    public static class OptionsParser
    {
        public static bool HelpRequested(string[] args)
        {
            return args.Contains("--help") || args.Contains("-h");
        }

        public static void DisplayHelp<THelp, THide>(object[] instances, Func<THelp, string> summary, Func<THelp, string> valueDescription)
            where THelp : Attribute where THide : Attribute
        {
            foreach (var field in instances.SelectMany(Fields).Where(f => f.GetCustomAttribute<THide>() == null))
            {
                var help = field.GetCustomAttribute<THelp>();
                var value = field.FieldType == typeof(bool) ? "" : $"=<{(help == null ? null : valueDescription(help)) ?? field.FieldType.Name}>";
                Console.WriteLine($"  {OptionsFormatter.NameFor(field.Name) + value,-40} {(help == null ? "" : summary(help))}");
            }
        }

        /// <summary>
        /// Sets the fields named by the arguments and returns the arguments that match no field or
        /// whose value does not convert.
        /// </summary>
        public static IEnumerable<string> PrepareInstances<TAlias>(string[] args, object[] instances, Func<TAlias, string> aliasName)
            where TAlias : Attribute
        {
            var unknown = new List<string>();
            foreach (var arg in args)
            {
                var separator = arg.IndexOf('=');
                var name = separator < 0 ? arg : arg.Substring(0, separator);
                var value = separator < 0 ? null : arg.Substring(separator + 1);
                var target = instances.SelectMany(i => Fields(i).Select(f => (instance: i, field: f)))
                    .FirstOrDefault(t => OptionsFormatter.NameFor(t.field.Name) == name
                        || t.field.GetCustomAttributes<TAlias>().Any(a => "--" + aliasName(a) == name));
                if (target.field == null || !TrySet(target.instance, target.field, value))
                {
                    unknown.Add(arg);
                }
            }

            return unknown;
        }

        private static IEnumerable<FieldInfo> Fields(object instance)
        {
            return instance.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        }

        private static bool TrySet(object instance, FieldInfo field, string value)
        {
            var type = field.FieldType;
            if (value == null && type != typeof(bool))
            {
                return false;
            }

            try
            {
                field.SetValue(instance, value == null ? true
                    : type.IsEnum ? Enum.Parse(type, value)
                    : Convert.ChangeType(value, type));
                return true;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                return false;
            }
        }
    }
}
