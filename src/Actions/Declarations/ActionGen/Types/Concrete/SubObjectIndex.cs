/*
 * Names one source of child action objects: a nonzero index paired with one of two origins, either
 * the holder's own children or an extra children strategy. Instances are immutable and can only be
 * built through the Holder and ExtraStrategy factories. These route through a private constructor
 * that rejects index 0 and any origin other than those two. FromHolder and FromExtraChildren are
 * derived from the stored origin, so exactly one of them is true.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete
{
    /// <summary>
    /// Describes declaration of child action object
    /// </summary>
    public sealed class SubObjectIndex
    {
        #region Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly SubObjectIndexTypes m_type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int m_index;
        #endregion

        #region Public Static Section
        public static SubObjectIndex Holder(int index)
        {
            return new SubObjectIndex(index, SubObjectIndexTypes.FromHolderChildren);
        }
        public static SubObjectIndex ExtraStrategy(int index)
        {
            return new SubObjectIndex(index, SubObjectIndexTypes.FromExtraChildrenStrategy);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Only zero is rejected; negative indexes are accepted as they are.
        /// </summary>
        private SubObjectIndex(int index, SubObjectIndexTypes type)
        {
            if(index == 0)
            {
                throw new ArgumentException("Search children index is undefined", "index");
            }

            // Any origin other than the two listed cases falls to default and throws. The position
            // of default in the switch does not change this.
            switch(type)
            {
                default:
                    throw new ArgumentException("Search children index type is undefined or contains conflict value", "type");
                case SubObjectIndexTypes.FromHolderChildren:
                case SubObjectIndexTypes.FromExtraChildrenStrategy:
                    m_type = type;
                    m_index = index;
                    break;
            }
        }
        #endregion

        #region Public Properties
        public SubObjectIndexTypes Type
        {
            [DebuggerStepThrough]
            get
            {
                return m_type;
            }
        }
        [DebuggerDisplay("{Quest.Schema.SybaseSA.Interfaces.Types.MSTypeInfos.GetRawName(Index)}")]
        public int Index
        {
            [DebuggerStepThrough]
            get
            {
                return m_index;
            }
        }
        /// <summary>
        /// Because the constructor accepts only the two origins, this is true exactly when
        /// FromExtraChildren is false.
        /// </summary>
        public bool FromHolder
        {
            [DebuggerStepThrough]
            get
            {
                return m_type == SubObjectIndexTypes.FromHolderChildren;
            }
        }
        public bool FromExtraChildren
        {
            [DebuggerStepThrough]
            get
            {
                return m_type == SubObjectIndexTypes.FromExtraChildrenStrategy;
            }
        }
        #endregion
    }

}
