/*
 * Common main type for action generation that attaches generation delegates, object-name
 * delegates, post-handling delegates, move methods and children workers to item types or
 * properties selected by extension masks. Each setter pairs an unconditioned overload with a
 * conditioned one. The unconditioned overload selects targets with the inherited Condition and
 * stores the value without a condition, while the conditioned overload uses the given condition
 * both to select and to store. The children-worker methods build a ChildrenTypeIndexWorker of the
 * Extra, Required or StubRequired kind and route it through the ChildrenWorker setter, so every
 * worker reaches item types by the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.MainInterfaces;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Properties.Common;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common
{
	public sealed class CommonMainType<TDvsr, THolderContext, TGenerationContext>
		: CommonMainType
		<
			TDvsr,
			CommonItemType<TDvsr, THolderContext, TGenerationContext>,
			Concrete.ItemType<THolderContext, TGenerationContext>,
			ICommonProperty<TDvsr, THolderContext, TGenerationContext>,
			IProperty<THolderContext, TGenerationContext>,
			PropertyDeclarationCollection<IProperty<THolderContext, TGenerationContext>, THolderContext>,
			NullContext
		>,
		IMovePropertyMethodSetter<TDvsr, THolderContext, TGenerationContext>,
		ISetterWithItemTypes<TDvsr, ActionObjNameDelegate<TGenerationContext>>,
		IChildrenWorkerSetter<TDvsr, TGenerationContext>,
		ISetterWithItemTypes<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>>,
		ISetterWithItemTypes<TDvsr, PostActionHandlingDelegate<TGenerationContext>>
		where THolderContext : PropertyHolderContextBase
		where TGenerationContext : GenerationContextBase
	{
		/// <summary>
		/// Overrides the base factory so that every common property created is a CommonProperty
		/// bound to this main type's divisor, holder and generation context types, for whichever
		/// value type is requested.
		/// </summary>
		protected override ICommonProperty<TDvsr, THolderContext, TGenerationContext> ProtectedGenerateCommonProperty<TValue>()
		{
			return new CommonProperty<TValue, TDvsr, THolderContext, TGenerationContext>();
		}

		/// <summary>
		/// Adds the move method to every property that GetProperties returns for the info and
		/// masks, filtered by the inherited Condition; the move itself is stored without a
		/// condition. Calling with no masks passes an empty array.
		/// </summary>
		void IMovePropertyMethodSetter<TDvsr, THolderContext, TGenerationContext>.SetValue<TValue>(
			PropertyInfo<TValue> info, 
			MovePropertyDelegate<TValue, THolderContext, TGenerationContext> method, 
			params int[] itemTypeExtensionMasks)
		{
			// Each property yielded is typed for TValue, so AddMove receives a move delegate that
			// matches that property's value type.
			foreach (var prop in GetProperties(Condition, info, itemTypeExtensionMasks))
			{
				prop.AddMove(method);
			}
		}

		/// <summary>
		/// The caller's condition is used twice: once to pick the properties and again when each
		/// move is stored with AddMove.
		/// </summary>
		void IMovePropertyMethodSetter<TDvsr, THolderContext, TGenerationContext>.SetValue<TValue>(
			Condition<TDvsr> condition,
			PropertyInfo<TValue> info, 
			MovePropertyDelegate<TValue, THolderContext, TGenerationContext> method, 
			params int[] itemTypeExtensionMasks)
		{
			foreach (var prop in GetProperties(condition, info, itemTypeExtensionMasks))
			{
				prop.AddMove(condition, method);
			}
		}

		/// <summary>
		/// Sets the object-name delegate on every item type matched by the masks. The foreach casts
		/// each matched item type to its ISetter, which throws InvalidCastException if a matched
		/// item type does not implement that setter.
		/// </summary>
		public void SetValue(
			ActionObjNameDelegate<TGenerationContext> value, 
			params int[] itemTypeMasks)
		{
			// Condition here is the inherited member, not a parameter; it only narrows which item
			// types receive the value.
			foreach (ISetter<TDvsr, ActionObjNameDelegate<TGenerationContext>> prop in GetItemTypesByMask(Condition, itemTypeMasks))
			{
				prop.SetValue(value);
			}
		}

		#region ISetterWithItemTypes<TDvsr,ActionObjNameDelegate<TGenerationContext>> Members
		/// <summary>
		/// Conditioned form: the condition filters the item types and is also stored with the value
		/// on each one.
		/// </summary>
		void ISetterWithItemTypes<TDvsr, ActionObjNameDelegate<TGenerationContext>>.SetValue(
			Condition<TDvsr> condition,
			ActionObjNameDelegate<TGenerationContext> value, 
			params int[] itemTypeExtensionMasks)
		{
			foreach (ISetter<TDvsr, ActionObjNameDelegate<TGenerationContext>> prop in GetItemTypesByMask(condition, itemTypeExtensionMasks))
			{
				prop.SetValue(condition, value);
			}
		}
		#endregion

		/// <summary>
		/// Same fan-out as the name setter, applied to the post-action-handling delegate.
		/// </summary>
		public void SetValue(PostActionHandlingDelegate<TGenerationContext> value, params int[] itemTypeMasks)
		{
			foreach (ISetter<TDvsr, PostActionHandlingDelegate<TGenerationContext>> prop in GetItemTypesByMask(Condition, itemTypeMasks))
			{
				prop.SetValue(value);
			}
		}

		#region ISetterWithItemTypes<TDvsr,PostActionHandlingDelegate<TGenerationContext>> Members
		void ISetterWithItemTypes<TDvsr, PostActionHandlingDelegate<TGenerationContext>>.SetValue(
			Condition<TDvsr> condition, 
			PostActionHandlingDelegate<TGenerationContext> value, 
			params int[] itemTypeExtensionMasks)
		{
			foreach (ISetter<TDvsr, PostActionHandlingDelegate<TGenerationContext>> prop in GetItemTypesByMask(condition, itemTypeExtensionMasks))
			{
				prop.SetValue(condition, value);
			}
		}
		#endregion

		/// <summary>
		/// Same fan-out for the action generation delegate, with the inherited Condition selecting
		/// the item types.
		/// </summary>
		public void SetValue(GenerateActionDelegate<THolderContext, TGenerationContext> value, params int[] itemTypeMasks)
		{
			foreach (ISetter<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>> prop in GetItemTypesByMask(Condition, itemTypeMasks))
			{
				prop.SetValue(value);
			}
		}

		#region ISetterWithItemTypes<TDvsr,GenerateActionDelegate<THolderContext, TGenerationContext>> Members
		void ISetterWithItemTypes<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>>.SetValue(
			Condition<TDvsr> condition, 
			GenerateActionDelegate<THolderContext, TGenerationContext> value, 
			params int[] itemTypeExtensionMasks)
		{
			foreach (ISetter<TDvsr, GenerateActionDelegate<THolderContext, TGenerationContext>> prop in GetItemTypesByMask(condition, itemTypeExtensionMasks))
			{
				prop.SetValue(condition, value);
			}
		}
		#endregion

		#region ISetterWithItemTypes<TDvsr,ChildrenWorker<TGenerationContext>> Members

		/// <summary>
		/// Unconditioned entry point that every non-conditioned worker method below reaches through
		/// a cast, because an explicit interface implementation can only be called through the
		/// interface type.
		/// </summary>
		void ISetterWithItemTypes<ChildrenWorker<TGenerationContext>>.SetValue(
			ChildrenWorker<TGenerationContext> value, 
			params int[] itemTypeMasks)
		{
			foreach (ISetter<TDvsr, ChildrenWorker<TGenerationContext>> prop in GetItemTypesByMask(Condition, itemTypeMasks))
			{
				prop.SetValue(value);
			}
		}

		/// <summary>
		/// Conditioned entry point for workers; the conditioned worker methods reach it through the
		/// same kind of cast.
		/// </summary>
		void ISetterWithItemTypes<TDvsr, ChildrenWorker<TGenerationContext>>.SetValue(
			Condition<TDvsr> condition, 
			ChildrenWorker<TGenerationContext> value, 
			params int[] itemTypeExtensionMasks)
		{
			foreach (ISetter<TDvsr, ChildrenWorker<TGenerationContext>> prop in GetItemTypesByMask(condition, itemTypeExtensionMasks))
			{
				prop.SetValue(condition, value);
			}
		}
		#endregion

		/// <summary>
		/// One cached delegate for ordering by name, shared by every worker created with sortByName
		/// set, instead of converting the method group on each call.
		/// </summary>
		private static readonly Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> SortByName = SortByNameMethod;

		private static IEnumerable<IPropertyHolder> SortByNameMethod(IEnumerable<IPropertyHolder> value)
		{
			// OrderBy is deferred and stable: holders named "b", "a", "b" come out as "a", "b",
			// "b", with the two "b" holders in their input order, and the sorting happens only
			// when the result is enumerated.
			return value.OrderBy(holder => holder.Name);
		}

		/// <summary>
		/// With sortByName false the worker gets a null sort method, and with true it gets
		/// SortByName; the index value and the masks go unchanged into the worker and the setter.
		/// </summary>
		void IChildrenWorkerSetter<TDvsr, TGenerationContext>.ExtraWorker(
			int value, 
			bool sortByName,
			params int[] itemTypeExtensionMasks)
		{
            // The worker is built once, and the same instance goes to every matched item type.
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.Extra, sortByName ? SortByName : null);
			((ISetterWithItemTypes<ChildrenWorker<TGenerationContext>>)this).SetValue(worker, itemTypeExtensionMasks);
		}

		/// <summary>
		/// Same as the unconditioned form, except that the condition is passed on to select item
		/// types and to be stored with the worker.
		/// </summary>
		void IChildrenWorkerSetter<TDvsr, TGenerationContext>.ExtraWorker(
			Condition<TDvsr> condition,
			int value, 
			bool sortByName,
			params int[] itemTypeExtensionMasks)
		{
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.Extra, sortByName ? SortByName : null);
			((ISetterWithItemTypes<TDvsr, ChildrenWorker<TGenerationContext>>)this).SetValue(condition, worker, itemTypeExtensionMasks);
		}

        /// <summary>
        /// Required-kind worker; it differs from ExtraWorker only in the ChildrenTypes value given
        /// to the worker.
        /// </summary>
        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.RequiredWorker(
            int value, 
            bool sortByName,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.Required, sortByName ? SortByName : null);
            ((ISetterWithItemTypes<ChildrenWorker<TGenerationContext>>)this).SetValue(worker, itemTypeExtensionMasks);
        }

        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.RequiredWorker(
            Condition<TDvsr> condition,
            int value, 
            bool sortByName,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.Required, sortByName ? SortByName : null);
            ((ISetterWithItemTypes<TDvsr, ChildrenWorker<TGenerationContext>>)this).SetValue(condition, worker, itemTypeExtensionMasks);
        }

        /// <summary>
        /// StubRequired-kind worker, built and routed the same way.
        /// </summary>
        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.RequiredStubWorker(
            int value, 
            bool sortByName,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.StubRequired, sortByName ? SortByName : null);
            ((ISetterWithItemTypes<ChildrenWorker<TGenerationContext>>)this).SetValue(worker, itemTypeExtensionMasks);
        }

        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.RequiredStubWorker(
            Condition<TDvsr> condition,
            int value, 
            bool sortByName,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.StubRequired, sortByName ? SortByName : null);
            ((ISetterWithItemTypes<TDvsr, ChildrenWorker<TGenerationContext>>)this).SetValue(condition, worker, itemTypeExtensionMasks);
        }

        /// <summary>
        /// The overloads from here on take a caller-supplied sort function instead of a flag;
        /// passing null gives the same worker as sortByName false.
        /// </summary>
        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.ExtraWorker(
            int value,
            Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.Extra, sortMethod);
            ((ISetterWithItemTypes<ChildrenWorker<TGenerationContext>>)this).SetValue(worker, itemTypeExtensionMasks);
        }

        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.ExtraWorker(
            Condition<TDvsr> condition,
            int value,
            Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.Extra, sortMethod);
            ((ISetterWithItemTypes<TDvsr, ChildrenWorker<TGenerationContext>>)this).SetValue(condition, worker, itemTypeExtensionMasks);
        }

        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.RequiredWorker(
            int value,
            Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.Required, sortMethod);
            ((ISetterWithItemTypes<ChildrenWorker<TGenerationContext>>)this).SetValue(worker, itemTypeExtensionMasks);
        }

        /// <summary>
        /// Conditioned Required worker with a custom sort; the condition selects the item types and
        /// is stored with the worker.
        /// </summary>
        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.RequiredWorker(
            Condition<TDvsr> condition,
            int value,
            Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.Required, sortMethod);
            ((ISetterWithItemTypes<TDvsr, ChildrenWorker<TGenerationContext>>)this).SetValue(condition, worker, itemTypeExtensionMasks);
        }

        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.RequiredStubWorker(
            int value,
            Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.StubRequired, sortMethod);
            ((ISetterWithItemTypes<ChildrenWorker<TGenerationContext>>)this).SetValue(worker, itemTypeExtensionMasks);
        }

        /// <summary>
        /// Conditioned StubRequired worker with a custom sort, routed through the conditioned
        /// ChildrenWorker setter.
        /// </summary>
        void IChildrenWorkerSetter<TDvsr, TGenerationContext>.RequiredStubWorker(
            Condition<TDvsr> condition,
            int value,
            Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod,
            params int[] itemTypeExtensionMasks)
        {
            var worker = new Actions.Declarations.ActionGen.HandlingChildren.ChildrenTypeIndexWorker<TGenerationContext>(
                value, ChildrenTypes.StubRequired, sortMethod);
            ((ISetterWithItemTypes<TDvsr, ChildrenWorker<TGenerationContext>>)this).SetValue(condition, worker, itemTypeExtensionMasks);
        }
    }
}
