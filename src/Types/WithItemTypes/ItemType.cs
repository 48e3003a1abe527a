/*
 * A concrete object indexed by an int and linked to the main type that contains it. SetMainType
 * stores the link, and Set is read through it. Until SetMainType runs, Set fails whenever
 * TIMainType is a reference type. The class is partial, and a protected debugger proxy shows Info,
 * Set and MainType.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Shared.Diagnostics.Documentation.Attributes;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Base;

namespace Quest.Schema.Common.Types.WithItemTypes
{
    [DocCompleteSummary]
    [DebuggerTypeProxy(typeof(ItemType<>.DebugView))]
    public partial class ItemType<TIMainType> : ConcreteObjectBase<int>, IType where TIMainType : IMainType
    {
        #region Fields
        private TIMainType m_mainType;
        #endregion

        #region IBasicItemType Interface
        /// <summary>
        /// Not stored here; it is read from the main type on each access.
        /// </summary>
        public ITypeSet Set
        {
            [DebuggerStepThrough]
            get { return MainType.Set; }
        }
        #endregion

        protected TIMainType MainType
        {
            [DebuggerStepThrough]
            get { return m_mainType; }
        }

        /// <summary>
        /// No null check, and later calls overwrite the link.
        /// </summary>
        [DebuggerStepThrough]
        internal void SetMainType(TIMainType value)
        {
            m_mainType = value;
        }

        #region Internal Types
        /// <summary>
        /// Protected, so derived item types can reuse it. The debugger constructs it through the
        /// DebuggerTypeProxy attribute.
        /// </summary>
        protected sealed class DebugView
        {
            private readonly ItemType<TIMainType> m_obj;
            public DebugView(ItemType<TIMainType> obj) 
            {
                m_obj = obj;
            }

            public TypeInfo Info
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.Info;
                }
            }
            public ITypeSet Set
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.Set;
                }
            }
            public TIMainType MainType
            {
                [DebuggerStepThrough]
                get
                {
                    return m_obj.MainType;
                }
            }

            /// <summary>
            /// Uses the object's own ToString, which shows the Index unless a subclass overrides
            /// it.
            /// </summary>
            public override string ToString()
            {
                return m_obj.ToString();
            }
        }
        #endregion
    }
}
