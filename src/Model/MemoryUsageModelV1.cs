/*
 * Plain data holder for two memory figures, with no units or validation enforced.
 */
using IXVEVO.TouchpointAnalyticsClient.Model;

namespace IXVEVO.TouchpointAnalyticsClient.Providers.SystemState.Model
{
    public class MemoryUsageModelV1 
    {
        public double AvailableMemory { get; set; }
        public double TotalMemory { get; set; }
    }
}
