/*
 * Describes an action's place in the action hierarchy and is itself a main-type item type. The
 * constructor sets defaults: Orphended hierarchy, append-last parent placement and the Default
 * add-action strategy. The internal configuration methods then override them. A None value passed
 * to a setter leaves the current value unchanged, and a null strategy falls back to Default.
 * Callers read these settings through IHierarchyDescriptor.
 */
#region using decl

using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.WithItemTypes;

#endregion

namespace Quest.Schema.Common.Actions.Declarations.ActionHierarchy.Concrete
{
    public sealed class ItemType : Types.WithItemTypes.ItemType<IMainType>, IHierarchyDescriptor
    {
        #region construction

        /// <summary>
        /// Defaults hold until a configurator calls the internal setters, so an unconfigured item
        /// is treated as orphaned.
        /// </summary>
        public ItemType()
        {
            m_hierarchyType = ActionHierarchyTypes.Orphended;
            m_allowAddActionStrategy = Interfaces.Actions.Hierarchy.AllowAddAction.Strategies.Default;
            m_statementParentAddType = StatementParentAddTypes.AppendLast;
        }

        #endregion
        #region private fields declaration

        private AllowAddActionDelegate m_allowAddActionStrategy;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ActionHierarchyTypes m_hierarchyType;


        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private StatementParentAddTypes m_statementParentAddType;

        #endregion

        #region Implementation of IHierarchyDescriptor

        public StatementParentAddTypes StatementParentAddType
        {
            [DebuggerStepThrough]
            get { return m_statementParentAddType; }
        }

        public ActionHierarchyTypes HierarchyType
        {
            [DebuggerStepThrough]
            get { return m_hierarchyType; }
        }

        /// <summary>
        /// Reuses the base item-type Index, so the DDL object type index and the item type's own
        /// index are always the same number.
        /// </summary>
        public int DDLObjectTypeIndex
        {
            [DebuggerStepThrough]
            get { return Index; }
        }

        /// <summary>
        /// Delegates the decision to the configured strategy, passing both the action info and the
        /// other descriptor through unchanged.
        /// </summary>
        public bool AllowAddAction(ActionInfo info, IHierarchyDescriptor descriptor)
        {
            return m_allowAddActionStrategy(info, descriptor);
        }

        #endregion

        #region internal configuration methods for configurator

        /// <summary>
        /// None acts as "no change": after the default Orphended, SetHierarchyType(None) still
        /// leaves Orphended in place.
        /// </summary>
        internal void SetHierarchyType(ActionHierarchyTypes type)
        {
            if (type != ActionHierarchyTypes.None)
            {
                m_hierarchyType = type;
            }
        }

        /// <summary>
        /// As with the hierarchy type, None keeps the current value, which starts as AppendLast.
        /// </summary>
        internal void SetStatementParentAddType(StatementParentAddTypes type)
        {
            if (type != StatementParentAddTypes.None)
            {
                m_statementParentAddType = type;
            }
        }


        /// <summary>
        /// Passing null restores the Default strategy rather than storing null, so AllowAddAction
        /// can always invoke the delegate.
        /// </summary>
        internal void SetAllowAddActionStrategy(AllowAddActionDelegate strategy)
        {
            m_allowAddActionStrategy = strategy ?? Interfaces.Actions.Hierarchy.AllowAddAction.Strategies.Default;
        }

        #endregion




    }
}
