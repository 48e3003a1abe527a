/*
 * Bridges the typed CommonObjectBase to the untyped ICommonObjectBase interface through explicit
 * implementations. Initialize downcasts the PropertyInfo to PropertyInfo<TValue>. Index and
 * GetConcreteObject forward to the base members, and the concrete TProperty is returned as
 * TIProperty through the generic constraint.
 */
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;

namespace Quest.Schema.Common.ObjectProperties.Properties.Common
{
    public abstract class CommonProperty<TDvsr, TValue, TProperty, TIProperty, TContext> : CommonObjectBase<TDvsr, PropertyInfo<TValue>, TProperty, TContext>, ICommonProperty<TDvsr, TIProperty, TContext>, ICommonObjectBase<TDvsr, PropertyInfo, TIProperty, TContext>
        where TProperty : Property<TValue>, TIProperty, new()
        where TIProperty : IProperty
    {
        protected CommonProperty()
        {
        }

        #region ICommonObjectBase
        void ICommonObjectBase<TDvsr, PropertyInfo, TIProperty, TContext>.Initialize(Condition<TDvsr> condition, PropertyInfo info)
        {
            // Throws InvalidCastException if the info was declared for a different value type.
            Initialize(condition, (PropertyInfo<TValue>)info);
        }

        PropertyInfo ICommonObjectBase<TDvsr, PropertyInfo, TIProperty, TContext>.Index
        {
            get { return Index; }
        }

        TIProperty ICommonObjectBase<TDvsr, PropertyInfo, TIProperty, TContext>.GetConcreteObject(TContext context, TDvsr[] divisors)
        {
            // TProperty converts to TIProperty implicitly because of the TProperty : TIProperty
            // constraint.
            return GetConcreteObject(context, divisors);
        }
        #endregion
    }
}
