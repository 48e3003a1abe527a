/*
 * A common property declaration for action generation that stores move delegates, each tied to a
 * divisor condition. When a concrete property is built for a set of divisors, it first runs the
 * base initialization and then gives the concrete property the move method that the collection
 * selects for those divisors.
 */
using System;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common
{
    internal sealed class CommonProperty<TValue, TDvsr, THolderContext, TGenerationContext> : CommonProperty<TDvsr, TValue, Property<TValue, THolderContext, TGenerationContext>, IProperty<THolderContext, TGenerationContext>, NullContext>, ICommonProperty<TDvsr, THolderContext, TGenerationContext> 
        where THolderContext : PropertyHolderContextBase 
        where TGenerationContext : GenerationContextBase
    {
        private readonly CommonContentCollection<TDvsr, MovePropertyDelegate<TValue, THolderContext, TGenerationContext>> m_methods;
        public CommonProperty()
        {
            // The collection is built here, with this property as its owner, so that both AddMove
            // overloads can fill it before any concrete object is made.
            m_methods = new CommonContentCollection<TDvsr, MovePropertyDelegate<TValue, THolderContext, TGenerationContext>>(this, true);
        }
        void ICommonProperty<TDvsr, THolderContext, TGenerationContext>.AddMove(Condition<TDvsr> condition, Delegate method)
        {
            // The delegate is passed untyped, so the cast throws InvalidCastException if its type
            // does not match the property's value type and contexts.
            m_methods.Add(condition, (MovePropertyDelegate<TValue, THolderContext, TGenerationContext>) method);
        }
        void ICommonProperty<TDvsr, THolderContext, TGenerationContext>.AddMove(Delegate method)
        {
            // With no condition given, the move is registered under this property's own Condition.
            m_methods.Add(Condition, (MovePropertyDelegate<TValue, THolderContext, TGenerationContext>)method);
        }
        protected override void CustomInitialize(Actions.Declarations.ActionGen.Types.Concrete.Property<TValue, THolderContext, TGenerationContext> concreteObj, NullContext context,
            TDvsr[] divisors)
        {
            // The base initialization runs first, and the move method is set on the concrete
            // object after it.
            base.CustomInitialize(concreteObj, context, divisors);
            concreteObj.SetMoveMethod(m_methods.GetFirstConcreteForDivisor(divisors));
        }
    }
}
