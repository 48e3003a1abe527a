using System.Diagnostics;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Sources
{
    /// <summary>
    /// Source of a model: a database or a script folder of a platform
    /// </summary>
    [DebuggerDisplay("{Platform}: {Location}")]
    public sealed class SourceInfo
    {
        private readonly ProviderPlatforms m_platform;
        private readonly string m_location;

        public SourceInfo(ProviderPlatforms platform, string location)
        {
            m_platform = platform;
            m_location = location;
        }

        public ProviderPlatforms Platform { [DebuggerStepThrough] get { return m_platform; } }

        /// <summary>
        /// Connection string of the database or path of the script folder
        /// </summary>
        public string Location { [DebuggerStepThrough] get { return m_location; } }

        public override string ToString()
        {
            return m_location;
        }
    }
}
