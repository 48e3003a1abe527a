/*
 * Base for a declaration that holds a condition over divisors and an index, and acts as a factory
 * for concrete objects carrying that index. Initialize must run first: it requires a non-null
 * condition, stores both values, then calls the OnAfterInitialize hook. Each GetConcreteObject
 * call creates a fresh TConcreteObject through its parameterless constructor. It passes this Index
 * to the new object's own Initialize, then lets subclasses finish setup in CustomInitialize using
 * the caller's context and divisors. Subclasses can override NeedContext and SetContext; by
 * default no context is needed and SetContext throws.
 */
using System;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;

namespace Quest.Schema.Common.Base
{
    public abstract class CommonObjectBase<TDvsr, TIndex, TConcreteObject, TContext> :
        ICommonObjectBase<TDvsr, TIndex, TConcreteObject, TContext>,
        ICommonObject<TDvsr>
        where TConcreteObject : IConcreteObjectBase<TIndex>, new()
    {
        #region Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Condition<TDvsr> m_condition;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TIndex m_index;
        #endregion

        #region ICommonObjectBase<TDvsr, TIndex, TConcreteObject, TContext> Interface
        public Condition<TDvsr> Condition
        {
            [DebuggerStepThrough]
            get { return m_condition; }
        }

        public TIndex Index
        {
            [DebuggerStepThrough]
            get { return m_index; }
        }

        protected internal virtual bool NeedContext
        {
            [DebuggerStepThrough]
            get { return false; }
        }

        /// <summary>
        /// The index is not checked, and nothing stops a second call. A second call overwrites both
        /// values and runs the hook again.
        /// </summary>
        public void Initialize(Condition<TDvsr> condition, TIndex index)
        {
            if (ReferenceEquals(condition, null))
            {
                throw new ArgumentNullException("condition");
            }
            m_condition = condition;
            m_index = index;
            OnAfterInitialize();
        }

        /// <summary>
        /// Before Initialize has run, the new object receives default(TIndex) as its index.
        /// </summary>
        public TConcreteObject GetConcreteObject(TContext context, TDvsr[] divisors)
        {
            var res = new TConcreteObject();
            res.Initialize(Index);
            // Runs after the concrete object's own Initialize, so overrides see its index already
            // set and its AfterInitialize already done.
            CustomInitialize(res, context, divisors);
            return res;
        }
        #endregion

        #region Protected members
        protected virtual void CustomInitialize(TConcreteObject concreteObj, TContext context, TDvsr[] divisors)
        {
            
        }
        #endregion

        #region Object Overrides
        public override string ToString()
        {
            return String.Format("Index:{0} Condition:{1}", Index, Condition);
        }
        #endregion

        #region Custom Messages
        protected virtual void OnAfterInitialize()
        {
        }
        #endregion

        #region Internal messages
        /// <summary>
        /// Pairs with NeedContext. The base reports that no context is needed and rejects one here.
        /// A subclass that takes a context overrides this method.
        /// </summary>
        protected internal virtual void SetContext(TContext context)
        {
            throw new NotImplementedException("Wrong call of CommonObjectBase.SetContext");
        }
        #endregion
    }
}
