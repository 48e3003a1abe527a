/*
 * Base for generators that produce TypeSet instances, fixing the key type to TypeInfo and passing
 * capacity and context on to SetGeneratorBase. The constructor without a capacity passes 0. The
 * explicit interface method forwards to the typed GetSet, so callers holding only
 * ITypeSetGenerator receive the set as ITypeSet.
 */
using System;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.Common;
using Quest.Schema.Common.Types.Interfaces.Types;

namespace Quest.Schema.Common.Types
{
	/// <summary>
	/// Базовый класс для всех генераторов,производящих банки
	/// </summary>
	public abstract class TypeSetGenerator<TDvsr, TSet, TCommonObject, TObject, TContext> :
		SetGeneratorBase<TDvsr, TSet, TypeInfo, TCommonObject, TObject, TContext>,
		ITypeSetGenerator<TDvsr>
		where TDvsr : Divisor
		where TSet : TypeSet<TObject>, new()
		where TCommonObject : CommonMainType<TDvsr, TObject, TContext>, new()
		where TObject : MainType, new()
	{
		protected TypeSetGenerator(TContext context)
			: this(0, context)
		{ }

		protected TypeSetGenerator(Int32 capacity, TContext context)
			: base(capacity,context)
		{ }

		ITypeSet ITypeSetGenerator<TDvsr>.GetSet(TDvsr divisor)
		{
			// Calls the inherited typed GetSet; TSet derives from TypeSet, so it converts to
			// ITypeSet.
			return GetSet(divisor);
		}
	}
}
