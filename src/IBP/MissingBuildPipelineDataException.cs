/*
 * The tests expect this when a graph node that is needed is missing.
 */
using System;

namespace Analytics.IBP
{
    public class MissingBuildPipelineDataException : Exception
    {
        public MissingBuildPipelineDataException(string message) : base(message)
        {
        }
    }
}
