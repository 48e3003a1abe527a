/*
 * Picks, for a set of divisors, the action-generation strategies an item type uses, from values
 * declared under conditions. Each strategy kind has its own conditional collection, filled through
 * the explicit ISetter methods. Values set without a condition take this type's Condition as it is
 * at that moment. When a concrete item type is initialized, CustomInitialize runs the base
 * initialization and then hands it the name, post-handling and generate-action strategy that
 * apply, plus every children worker that applies.
 */
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common
{
	public sealed class CommonItemType<TDvsr, THolderContext, TGenerationContext>
		: Quest.Schema.Common.Types.Properties.Common.CommonItemType<TDvsr, Concrete.ItemType<THolderContext, TGenerationContext>, ICommonProperty<TDvsr, THolderContext, TGenerationContext>, IProperty<THolderContext, TGenerationContext>, PropertyDeclarationCollection<IProperty<THolderContext, TGenerationContext>, THolderContext>, NullContext>,
		ISetter<TDvsr, ActionObjNameDelegate<TGenerationContext>>,
		ISetter<TDvsr, PostActionHandlingDelegate<TGenerationContext>>,
		ISetter<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>>,
		ISetter<TDvsr, ChildrenWorker<TGenerationContext>>
		where THolderContext : PropertyHolderContextBase
		where TGenerationContext : GenerationContextBase
	{
		/// <summary>
		/// The three strategy collections are "single": for given divisors, the last-added value
		/// whose condition holds wins.
		/// </summary>
		private readonly CommonContentCollection<TDvsr, ActionObjNameDelegate<TGenerationContext>> m_nameStrategies;
		private readonly CommonContentCollection<TDvsr, PostActionHandlingDelegate<TGenerationContext>> m_postHandlingStrategies;
		private readonly CommonContentCollection<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>> m_generateActionStrategies;
		/// <summary>
		/// Not single: every worker whose condition holds is kept, in add order, with equal workers
		/// given only once.
		/// </summary>
		private readonly CommonContentCollection<TDvsr, ChildrenWorker<TGenerationContext>> m_childrenWorkers;

		public CommonItemType()
		{
			// Passing this as owner makes an unconditional Add read this type's Condition when Add
			// is called, not when the collection is built.
			m_nameStrategies = new CommonContentCollection<TDvsr, ActionObjNameDelegate<TGenerationContext>>(this, true);
			m_postHandlingStrategies = new CommonContentCollection<TDvsr, PostActionHandlingDelegate<TGenerationContext>>(this, true);
			m_generateActionStrategies = new CommonContentCollection<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>>(this, true);
			m_childrenWorkers = new CommonContentCollection<TDvsr, ChildrenWorker<TGenerationContext>>(this, false);
		}

		#region ISetter Members
		void ISetter<TDvsr, ActionObjNameDelegate<TGenerationContext>>.SetValue(ActionObjNameDelegate<TGenerationContext> value)
		{
			m_nameStrategies.Add(value);
		}

		/// <summary>
		/// A null condition makes the collection throw ArgumentNullException; this holds for every
		/// conditional SetValue below.
		/// </summary>
		void ISetter<TDvsr, ActionObjNameDelegate<TGenerationContext>>.SetValue(Condition<TDvsr> condition, ActionObjNameDelegate<TGenerationContext> value)
		{
			m_nameStrategies.Add(condition, value);
		}

		void ISetter<TDvsr, PostActionHandlingDelegate<TGenerationContext>>.SetValue(PostActionHandlingDelegate<TGenerationContext> value)
		{
			m_postHandlingStrategies.Add(value);
		}

		void ISetter<TDvsr, PostActionHandlingDelegate<TGenerationContext>>.SetValue(Condition<TDvsr> condition, PostActionHandlingDelegate<TGenerationContext> value)
		{
			m_postHandlingStrategies.Add(condition, value);
		}

		void ISetter<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>>.SetValue(GenerateActionDelegate<THolderContext, TGenerationContext> value)
		{
			m_generateActionStrategies.Add(value);
		}

		void ISetter<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>>.SetValue(Condition<TDvsr> condition, GenerateActionDelegate<THolderContext, TGenerationContext> value)
		{
			m_generateActionStrategies.Add(condition, value);
		}

		void ISetter<TDvsr, ChildrenWorker<TGenerationContext>>.SetValue(ChildrenWorker<TGenerationContext> value)
		{
			m_childrenWorkers.Add(value);
		}

		void ISetter<TDvsr, ChildrenWorker<TGenerationContext>>.SetValue(Condition<TDvsr> condition, ChildrenWorker<TGenerationContext> value)
		{
			m_childrenWorkers.Add(condition, value);
		}
		#endregion

		/// <summary>
		/// The strategies are chosen only after the base initialization has run.
		/// </summary>
		protected override void CustomInitialize(Concrete.ItemType<THolderContext, TGenerationContext> concreteObj, Quest.Schema.Common.Types.WithItemTypes.ItemTypeContext<IPropertyMainType<IProperty<THolderContext, TGenerationContext>>, NullContext> context, TDvsr[] divisors)
		{
			base.CustomInitialize(concreteObj, context, divisors);
			// Say A was set under Condition.Full and then B under a condition of d1. For [d1] the
			// backward scan meets B first and returns it; for [d2] B fails, so A is returned. If
			// no condition holds, the concrete object gets null.
			concreteObj.SetNameStrategy(m_nameStrategies.GetFirstConcreteForDivisor(divisors));
			concreteObj.SetPostHandling(m_postHandlingStrategies.GetFirstConcreteForDivisor(divisors));
			concreteObj.SetGenerateActionStrategy(m_generateActionStrategies.GetFirstConcreteForDivisor(divisors));
			// Every matching worker goes to the concrete object as a list, which is empty if none
			// match.
			concreteObj.SetChildrenWorkers(m_childrenWorkers.GetConcreteForDivisor(divisors));
		}
	}
}
