using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Actions.Storages;
using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// What a module's run edits: the actions (when it may add them) and the storages
    /// </summary>
    public class ActionManager
    {
        private readonly ProviderPlatforms m_platform;
        private readonly StorageCollection m_storages;
        private readonly IActionContainer m_previousActions;
        private readonly ActionContainer m_newActions;

        public ActionManager(ProviderPlatforms platform, StorageCollection storages, IActionContainer previousActions, bool allowAddActions)
        {
            m_platform = platform;
            m_storages = storages;
            m_previousActions = previousActions;
            if (allowAddActions)
            {
                m_newActions = new ActionContainer();
                if (previousActions != null)
                    m_newActions.AddRange(previousActions);
            }
        }

        public ProviderPlatforms Platform { [DebuggerStepThrough] get { return m_platform; } }

        public StorageCollection Storages { [DebuggerStepThrough] get { return m_storages; } }

        /// <summary>
        /// Actions of the layers below; null when there are none
        /// </summary>
        public IActionContainer PreviousActions { [DebuggerStepThrough] get { return m_previousActions; } }

        /// <summary>
        /// Actions of the module's layer (at first the ones below); null when the module may not add actions
        /// </summary>
        public ActionContainer NewActions { [DebuggerStepThrough] get { return m_newActions; } }
    }
}
