/*
 * Declares a contract exposing a replaceable list of memory-usage entries and a timestamp.
 */
using System;
using System.Collections.Generic;
using IXVEVO.TouchpointAnalyticsClient.Providers.SystemState.Model;

namespace IXVEVO.TouchpointAnalyticsClient.Providers.SystemState
{
    public interface IComputeMemoryUsageHandler
    {
        List<AbsComputeMemoryUsage> Source { get; set; }
        /// <summary>
        /// Nothing here updates this when Source changes.
        /// </summary>
        DateTime RefreshSourceDateTime { get; set; }
    }
}
