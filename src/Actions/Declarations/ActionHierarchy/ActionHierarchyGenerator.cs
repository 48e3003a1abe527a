/*
 * Type-set generator for action hierarchies that exposes its per-type common objects through
 * several explicit interface implementations. Each setter and the main-type lookup return the
 * GetCommonObject result for a TypeInfo, so all of them reach the same object for a given index. A
 * set request for a divisor is forwarded to the base GetSet. Adding a common object replaces the
 * incoming condition with the full condition from the platform's DivisorService.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Actions.Declarations.ActionHierarchy.Common;
using Quest.Schema.Common.Actions.Declarations.ActionHierarchy.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types.WithItemTypes;

namespace Quest.Schema.Common.Actions.Declarations.ActionHierarchy
{
	public sealed class ActionHierarchyGenerator<TDvsr>
		: TypeSetGenerator<TDvsr, TypedActionHierarchy<TDvsr, ActionContent>, CommonMainType<TDvsr>, MainType<ItemType,IMainType>, NullContext >,
		  ISetGenerator<TDvsr, ISet<Int32, IHierarchyDescriptor>>,
		  ISetGeneratorWithItemTypesFiller<TDvsr, TypeInfo, AllowAddActionDelegate>,
		  ISetGeneratorWithItemTypesFiller<TDvsr, TypeInfo, ActionHierarchyTypes>,
		  ITypeSetGeneratorItemTypeSetter<TDvsr>,
		  ICommonObjectContainer<TDvsr, TypeInfo>
		where TDvsr : Divisor
	{
		/// <summary>
		/// The base is given the NullContext singleton, so no generation context is carried.
		/// </summary>
		public ActionHierarchyGenerator()
			: base(NullContext.Value)
		{ }

		ISetterWithItemTypes<TDvsr, AllowAddActionDelegate> ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, AllowAddActionDelegate>>.GetSetter(TypeInfo index)
		{
			return GetCommonObject(index);
		}

		ISetterWithItemTypes<TDvsr, ActionHierarchyTypes> ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<TDvsr, ActionHierarchyTypes>>.GetSetter(TypeInfo index)
		{
			return GetCommonObject(index);
		}
		
		ISet<Int32, IHierarchyDescriptor> ISetGenerator<TDvsr, ISet<Int32, IHierarchyDescriptor>>.GetSet(TDvsr divisor)
		{
			return GetSet(divisor);
		}

		void ICommonObjectContainer<TDvsr, TypeInfo>.AddCommonObject(Condition<TDvsr> condition, TypeInfo index)
		{
			// The condition argument is discarded: every added object gets the full condition for
			// TDvsr from the DivisorService of the index's platform.
			AddCommonObject(GlobalServices.Get<DivisorService>(index.Platform).GetFullCondition<TDvsr>(), index);
		}

		IItemTypeCommonContainer<TDvsr> ITypeSetGeneratorItemTypeSetter<TDvsr>.GetMainType(TypeInfo info)
		{
			return GetCommonObject(info);
		}
	}
}
