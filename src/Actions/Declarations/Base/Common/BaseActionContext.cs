/*
 * Pairs a provider platform with the DivisorService resolved for that platform, so action
 * declarations can pass both around as one immutable object.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces;
using Quest.Shared;

namespace Quest.Schema.Common.Actions.Declarations.Base.Common
{
    public sealed class BaseActionContext
    {
        public BaseActionContext(ProviderPlatforms platform)
        {
            m_platform = platform;
            // The service is looked up once, here at construction, and cached; reads of
            // DivisorService later do not query GlobalServices again.
            m_divisorService = GlobalServices.Get<DivisorService>(platform);
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly ProviderPlatforms m_platform;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly DivisorService m_divisorService;

        public ProviderPlatforms Platform
        {
            [DebuggerStepThrough]
            get { return m_platform; }
        }
        public DivisorService DivisorService
        {
            [DebuggerStepThrough]
            get { return m_divisorService; }
        }
    }
}
