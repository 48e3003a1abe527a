/*
 * Collects conversion delegates keyed by divisor conditions and gives the matching one to each
 * concrete converter property it builds. AddConvert stores a delegate either under an explicit
 * condition or under this object's own Condition. When the base class creates a concrete Property
 * for a set of divisors, CustomInitialize first runs the base setup and then sets the first
 * delegate that matches those divisors as the property's convert method.
 */
using System;

using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Common
{
    internal sealed class CommonProperty<TValue, TDvsr, THolderContext, TConvertContext> : ObjectProperties.Properties.Common.CommonProperty<TDvsr, TValue, Property<TValue, THolderContext, TConvertContext>, IProperty<THolderContext, TConvertContext>, NullContext>, ICommonProperty<TDvsr, THolderContext, TConvertContext>
        where THolderContext : PropertyHolderContextBase
    {
        /// <summary>
        /// Shared by every concrete object this instance builds; the second constructor argument is
        /// passed as true.
        /// </summary>
        private readonly CommonContentCollection<TDvsr, SavingActionPropertyPreHandling<TValue, TConvertContext>> m_methods;

        public CommonProperty()
        {
            m_methods =
                new CommonContentCollection<TDvsr, SavingActionPropertyPreHandling<TValue, TConvertContext>>(this, true);
        }

        #region ICommonCustomDecisionObject
        void ICommonProperty<TDvsr, THolderContext, TConvertContext>.AddConvert(Condition<TDvsr> condition, Delegate method)
        {
            // The untyped Delegate is cast to the typed pre-handling delegate, so a delegate of
            // another signature throws InvalidCastException here.
            m_methods.Add(condition, (SavingActionPropertyPreHandling<TValue, TConvertContext>)method);
        }

        void ICommonProperty<TDvsr, THolderContext, TConvertContext>.AddConvert(Delegate method)
        {
            // Registers the method under the condition this object was initialized with.
            m_methods.Add(Condition, (SavingActionPropertyPreHandling<TValue, TConvertContext>)method);
        } 
        #endregion

        protected override void CustomInitialize(Property<TValue, THolderContext, TConvertContext> concreteObj, NullContext context, TDvsr[] divisors)
        {
            base.CustomInitialize(concreteObj, context, divisors);
            // This must run after the base setup; a null result makes SetConvertMethod fall back
            // to the default strategy.
            concreteObj.SetConvertMethod(m_methods.GetFirstConcreteForDivisor(divisors));
        }
    }
}
