/*
 * Collects analytics tables from every concrete table builder in this assembly and wraps them into
 * one output. Aggregate builds a shared context first and creates each builder by reflection. It
 * asks each builder whether it applies, then checks that every returned table's message type
 * carries the table attribute before keeping it. Any failing check or builder exception stops the
 * whole aggregation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Analytics.Api.Output;
using Analytics.IBP;
using Analytics.TableBuilders;

namespace Analytics
{
    public class Aggregator
    {
        public static AnalyticsOutput Aggregate(DriverContext driverContext,
            IBP.IBuildPipelineDataProvider buildPipelineData)
        {
            var context = SetupContext(driverContext, buildPipelineData);

            // Only types whose direct base is BaseTableBuilder are found, so a builder deriving
            // from another builder is skipped; each one needs a public parameterless constructor
            // for Activator.
            var builders = typeof(Aggregator).Assembly
                .GetTypes().Where(t => t.BaseType != null && t.BaseType == typeof(BaseTableBuilder) && !t.IsAbstract)
                .Select(t => (BaseTableBuilder) Activator.CreateInstance(t)).ToArray();

            var tables = new List<EditorAnalyticsTable>();
            foreach (var builder in builders)
            {
                if (builder.ShouldInclude(context))
                {
                    var newTables = builder.GenerateData(context);
                    // Validation runs before AddRange, so a table that fails the check never
                    // reaches the output.
                    ValidateTables(newTables);
                    tables.AddRange(newTables);
                }
            }

            return new AnalyticsOutput(tables.ToArray());
        }

        private static void ValidateTables(EditorAnalyticsTable[] tables)
        {
            foreach (var table in tables)
            {
                AssertTableTypeHasAnalyticsTableAttribute(table.msg.GetType());
            }
        }

        private static void AssertTableTypeHasAnalyticsTableAttribute(Type tableType)
        {
            var hasAttribute = tableType.GetCustomAttributes(typeof(AnalyticsTableAttribute), false).Any();
            if (!hasAttribute)
            {
                throw new Exception($"Table type {tableType} is missing the `{nameof(AnalyticsTableAttribute)} attribute`");
            }
        }

        public static AggregatorContext SetupContext(DriverContext driverContext,
            IBP.IBuildPipelineDataProvider buildPipelineData)
        {
            return new AggregatorContext(driverContext, buildPipelineData, PlayerBuildProperties.From(buildPipelineData));
        }
    }
}
