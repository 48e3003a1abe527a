using System;
using System.Collections.Generic;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// The registry of the services of each platform (platform modules register theirs).
    /// </summary>
    public static class GlobalServices
    {
        private static readonly Dictionary<ProviderPlatforms, List<GlobalService>> m_services = new Dictionary<ProviderPlatforms, List<GlobalService>>();

        /// <summary>
        /// Registers the service for the platform; it replaces a service of the same type registered before.
        /// </summary>
        public static void Register(ProviderPlatforms platform, GlobalService service)
        {
            if (ReferenceEquals(service, null))
            {
                throw new ArgumentNullException("service");
            }
            lock (m_services)
            {
                List<GlobalService> list;
                if (!m_services.TryGetValue(platform, out list))
                {
                    list = new List<GlobalService>();
                    m_services.Add(platform, list);
                }
                list.RemoveAll(s => s.GetType() == service.GetType());
                service.Platform = platform;
                list.Add(service);
            }
        }

        /// <summary>
        /// The service of type <typeparamref name="T"/> registered for the platform (the latest registered one).
        /// </summary>
        public static T Get<T>(ProviderPlatforms platform) where T : GlobalService
        {
            lock (m_services)
            {
                List<GlobalService> list;
                if (m_services.TryGetValue(platform, out list))
                {
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        var service = list[i] as T;
                        if (!ReferenceEquals(service, null))
                        {
                            return service;
                        }
                    }
                }
            }
            throw new InvalidOperationException(String.Format("No service {0} is registered for the platform {1}", typeof(T).Name, platform));
        }
    }
}
