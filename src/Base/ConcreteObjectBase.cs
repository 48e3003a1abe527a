/*
 * Base for concrete objects that carry an index. The index is set only through the explicit
 * IConcreteObjectBase.Initialize, which stores it and then calls the AfterInitialize hook.
 * CommonObjectBase.GetConcreteObject makes that call. ToString shows the index.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Types;

namespace Quest.Schema.Common.Base
{
    /// <summary>
    /// Base class for concrete item type object
    /// </summary>
    /// <typeparam name="TIndex">Type of object index</typeparam>
    public abstract class ConcreteObjectBase<TIndex> : IConcreteObjectBase<TIndex>
    {
        #region Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TIndex m_index;
        #endregion

        #region Public Members
        public TIndex Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }
        #endregion

        #region IConcreteObjectBase Interface
        /// <summary>
        /// Explicit, so the index is settable only through an IConcreteObjectBase reference.
        /// </summary>
        void IConcreteObjectBase<TIndex>.Initialize(TIndex index)
        {
            m_index = index;
            AfterInitialize();
        }
        #endregion

        #region Protected Methods
        protected virtual void AfterInitialize()
        {
        }
        #endregion

        #region Overriden
        public override string ToString()
        {
            // If TIndex is a reference type and Initialize has not run, Index is null and this
            // call throws.
            return Index.ToString();
        }
        #endregion
    }
}
