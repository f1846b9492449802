/*
 * Providers gather records and push each one into a collector that the caller supplies. Each
 * provider also exposes a name, the type of record it produces and an error code for reporting
 * failures. DataClassCollector keeps the pushed records in a list, so the caller reads them once
 * collection returns.
 */
using System;
using System.Collections.Generic;
using IXVEVO.TouchpointAnalyticsClient.Commons.Interfaces;
using IXVEVO.TouchpointAnalyticsClient.Commons.Objects;

namespace IXVEVO.TouchpointAnalyticsClient.Commons
{
    public abstract class Provider
    {
        public abstract String Name { get; }
        public abstract Type DataClassType { get; }
        public abstract WindowsEventCodes DefaultErrorCode { get; }

        public abstract void CollectNewDataClasses(ProviderStateFile providerStateFile, IDataClassCollector dataClassCollector);

        /// <summary>
        /// Forwards records one at a time in enumeration order. If the sequence is built lazily, it
        /// is evaluated here, so its exceptions surface during this call.
        /// </summary>
        protected void CollectDataClasses(IEnumerable<object> dataClasses, IDataClassCollector dataClassCollector)
        {
            foreach (object dataClass in dataClasses)
            {
                dataClassCollector.Collect(dataClass);
            }
        }
    }

    public enum WindowsEventCodes
    {
        SystemStateException
    }

    public class DataClassCollector : IDataClassCollector
    {
        /// <summary>
        /// Keeps each collected record in arrival order, with duplicates kept.
        /// </summary>
        public List<object> DataClasses { get; } = new List<object>();

        public void Collect(object dataClass) => DataClasses.Add(dataClass);
    }
}

namespace IXVEVO.TouchpointAnalyticsClient.Commons.Interfaces
{
    public interface IDataClassCollector
    {
        void Collect(object dataClass);
    }
}

namespace IXVEVO.TouchpointAnalyticsClient.Commons.Objects
{
    public class ProviderStateFile
    {
    }
}
