using System;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// The thing a set is generated for: a server version of a platform.
    /// Divisors are cache keys, so two divisors of the same type, platform and version are equal.
    /// </summary>
    public class Divisor : IEquatable<Divisor>
    {
        private readonly ProviderPlatforms m_platform;
        private readonly Version m_version;

        public Divisor(ProviderPlatforms platform, Version version)
        {
            if (ReferenceEquals(version, null))
            {
                throw new ArgumentNullException("version");
            }
            m_platform = platform;
            m_version = version;
        }

        public ProviderPlatforms Platform
        {
            get { return m_platform; }
        }

        public Version Version
        {
            get { return m_version; }
        }

        public bool Equals(Divisor other)
        {
            return !ReferenceEquals(other, null) && other.GetType() == GetType()
                && other.m_platform == m_platform && other.m_version.Equals(m_version);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as Divisor);
        }

        public override int GetHashCode()
        {
            return ((int)m_platform * 397) ^ m_version.GetHashCode();
        }

        public override string ToString()
        {
            return String.Format("{0} {1}", m_platform, m_version);
        }
    }
}
