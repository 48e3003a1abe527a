/*
 * Abstract base for type definitions. It exposes the TypeInfo held as Index by ConcreteObjectBase
 * as Info, maps IType.Index to that info's numeric index, and uses the info's name as its text
 * form. It also keeps the owning type set, which is attached after construction through
 * SetTypeSet.
 */
using System.Diagnostics;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Types.Common
{
    [DocName("{Info}")]
    [DocImage("{Info}", "TypeInfoAnchor")]
    public abstract class MainType : ConcreteObjectBase<TypeInfo>, IMainType, IType
    {
        #region Public members
        #region ToString

        /// <summary>
        /// Return string Name from info
        /// </summary>
        public override string ToString()
        {
            return Info.Name;
        }

        #endregion

        #region Set

        /// <summary>
        /// Stays null until SetTypeSet is called.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ITypeSet m_set;

        [DocIgnore]
        public ITypeSet Set { [DebuggerStepThrough] get { return m_set; } }

        #endregion

        #region Info

        /// <summary>
        /// Index on the base class holds the whole TypeInfo; this property only renames it.
        /// </summary>
        [DocIgnore]
        public TypeInfo Info { [DebuggerStepThrough] get { return Index; } }

        /// <summary>
        /// Explicit implementation: seen through IType, Index is the integer from Info, not the
        /// TypeInfo object.
        /// </summary>
        int IType.Index
        {
            [DebuggerStepThrough]
            get { return Info.Index; }
        }

        #endregion

        #endregion

        #region Internal

        internal void SetTypeSet(ITypeSet value)
        {
            m_set = value;
        }

        #endregion
    }
}
