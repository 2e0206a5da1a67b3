// Stand-in for the maker's VehicleApplication: one installed application as kept in the licence store.
using System;
using System.Collections.Generic;

namespace Dorvodor.IQ.Platform.ActivationCodeDecoder
{
    public class VehicleApplication
    {
        private readonly List<VehicleApplication> suiteApplications = new List<VehicleApplication>();

        public ApplicationId ApplicationId { get; internal set; }

        /// <summary>Uninstall key of the application.</summary>
        public string Name { get; internal set; }

        public string Description { get; internal set; }

        public Version Version { get; internal set; }

        /// <summary>The vehicle-application module id.</summary>
        public int ModuleId { get; internal set; }

        public RegistrationStatus RegistrationStatus { get; internal set; }

        /// <summary>Number of evaluation uses allowed; 0 means no evaluation limit.</summary>
        public int MaxUsageCount { get; internal set; }

        public int UsageCount { get; internal set; }

        /// <summary>End of the licence or evaluation, if any.</summary>
        internal DateTime? Expires { get; set; }

        public bool ShowSuiteApplications { get; internal set; }

        public bool IsRegistered
        {
            get { return RegistrationStatus == RegistrationStatus.Registered; }
        }

        /// <summary>
        /// True when the expiry date has passed, or when an unregistered application has used up its
        /// evaluation count.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                if (Expires.HasValue && DateTime.Now >= Expires.Value)
                    return true;
                return !IsRegistered && MaxUsageCount > 0 && UsageCount >= MaxUsageCount;
            }
        }

        public bool IsSuite
        {
            get { return suiteApplications.Count > 0; }
        }

        public IEnumerable<VehicleApplication> SuiteApplications
        {
            get { return suiteApplications; }
        }

        internal List<VehicleApplication> SuiteList
        {
            get { return suiteApplications; }
        }
    }
}
