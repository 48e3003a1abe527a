using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// An action on an object with the object's properties. The sub-actions saved to it stay suspended
    /// until the action itself is saved to its owner.
    /// </summary>
    [DebuggerDisplay("{Info} {Object}")]
    public class DDLPropActionEdit : ActionOwner, IActionEdit
    {
        private readonly ActionOwner m_owner;
        private readonly ActionInfo m_info;
        private readonly ActionPropertyCollection m_properties = new ActionPropertyCollection();
        private readonly List<IActionEdit> m_suspendedSubActions = new List<IActionEdit>();
        private SearchLevels<string> m_object;
        private ActionConfigurations m_configurations;

        public DDLPropActionEdit(ActionOwner owner, ActionInfo info)
        {
            if (ReferenceEquals(owner, null))
            {
                throw new ArgumentNullException("owner");
            }
            if (ReferenceEquals(info, null))
            {
                throw new ArgumentNullException("info");
            }
            m_owner = owner;
            m_info = info;
        }

        public ActionInfo Info { [DebuggerStepThrough] get { return m_info; } }

        public ActionPropertyCollection Properties { [DebuggerStepThrough] get { return m_properties; } }

        /// <summary>
        /// Path of the object the action is on.
        /// </summary>
        public SearchLevels<string> Object { [DebuggerStepThrough] get { return m_object; } }

        public ActionConfigurations Configurations { [DebuggerStepThrough] get { return m_configurations; } }

        public bool HasSuspendedSubActions { get { return m_suspendedSubActions.Count != 0; } }

        public IList<IActionEdit> SuspendedSubActions { get { return m_suspendedSubActions.AsReadOnly(); } }

        public override IDictionary<int, ActionInfo> Infos { get { return m_owner.Infos; } }

        public override IActionEdit CreateAction(ActionInfo info)
        {
            return m_owner.CreateAction(info);
        }

        public override void SaveAction(IActionEdit action)
        {
            if (ReferenceEquals(action, null))
            {
                throw new ArgumentNullException("action");
            }
            m_suspendedSubActions.Add(action);
        }

        public void SetObject(SearchLevels<string> obj)
        {
            m_object = obj;
        }

        public void SetConfiguration(ActionConfigurations configuration, bool value)
        {
            m_configurations = value ? m_configurations | configuration : m_configurations & ~configuration;
        }

        internal void CommitSuspendedSubActions()
        {
            foreach (var action in m_suspendedSubActions)
            {
                base.SaveAction(action);
            }
            m_suspendedSubActions.Clear();
        }
    }
}
