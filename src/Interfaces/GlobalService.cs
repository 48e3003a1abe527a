using Quest.Shared;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// A service of one platform, registered in <see cref="GlobalServices"/>.
    /// </summary>
    public abstract class GlobalService
    {
        private ProviderPlatforms m_platform;

        /// <summary>
        /// The platform the service is registered for.
        /// </summary>
        public ProviderPlatforms Platform
        {
            get { return m_platform; }
            internal set { m_platform = value; }
        }
    }
}
