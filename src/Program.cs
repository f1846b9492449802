/*
 * Runs one provider against a collector, then prints the result. Only if collection succeeds are
 * the provider name and each public property of each record written to standard output, and the
 * exit code is 0. Any exception is written to standard error with the provider name and its
 * default error code, and the exit code is 1.
 */
using System;
using System.Reflection;
using IXVEVO.TouchpointAnalyticsClient.Commons;
using IXVEVO.TouchpointAnalyticsClient.Commons.Objects;
using IXVEVO.TouchpointAnalyticsClient.Providers.SystemState;

namespace IXVEVO.TouchpointAnalyticsClient
{
    public static class Program
    {
        public static int Main() => Run(new SystemStateProvider(), new DataClassCollector());

        /// <summary>
        /// The collector is handed on unchecked; a test passes null to force the error path.
        /// </summary>
        public static int Run(Provider provider, DataClassCollector dataClassCollector)
        {
            try
            {
                provider.CollectNewDataClasses(new ProviderStateFile(), dataClassCollector);
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine($"{provider.Name}: {provider.DefaultErrorCode}: {exception}");
                return 1;
            }
            Console.WriteLine(provider.Name);
            // Prints in collection order, one "Name: value" line per property; a null value prints
            // as nothing after the colon.
            foreach (object dataClass in dataClassCollector.DataClasses)
            {
                foreach (PropertyInfo property in dataClass.GetType().GetProperties())
                {
                    Console.WriteLine($"{property.Name}: {property.GetValue(dataClass)}");
                }
            }
            return 0;
        }
    }
}
