/*
 * Plain data holder for two memory figures, with no units or validation enforced.
 */
namespace IXVEVO.TouchpointAnalyticsClient.Providers.SystemState.Model
{
    public class MemoryUsageModelV1 : AbsComputeMemoryUsage
    {
        public double AvailableMemory { get; set; }
        public double TotalMemory { get; set; }
    }

    public abstract class AbsComputeMemoryUsage
    {
    }
}
