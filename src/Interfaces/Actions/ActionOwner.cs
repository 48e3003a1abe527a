using System;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// Creates actions and keeps the saved ones as its sub-actions.
    /// </summary>
    public abstract class ActionOwner
    {
        private readonly List<IActionEdit> m_subActions = new List<IActionEdit>();

        /// <summary>
        /// The kinds of actions the owner can create, by their index.
        /// </summary>
        public abstract IDictionary<int, ActionInfo> Infos { get; }

        /// <summary>
        /// Creates an action of the given kind; it belongs to the owner once saved.
        /// </summary>
        public abstract IActionEdit CreateAction(ActionInfo info);

        public int SubActionsCount { get { return m_subActions.Count; } }

        public IList<IActionEdit> SubActions { get { return m_subActions.AsReadOnly(); } }

        public virtual void SaveAction(IActionEdit action)
        {
            if (ReferenceEquals(action, null))
            {
                throw new ArgumentNullException("action");
            }
            m_subActions.Add(action);

            var owner = action as DDLPropActionEdit;
            if (!ReferenceEquals(owner, null))
            {
                owner.CommitSuspendedSubActions();
            }
        }
    }
}
