/*
 * Registers ChildrenWorker<TGenerationContext> values per item type. It inherits plain and
 * conditional SetValue and adds shortcuts for three kinds of worker: Extra, Required and
 * RequiredStub. Each kind has four overloads: with or without a Condition<TDvsr>, and ordering
 * either by a sortByName flag or by a caller-supplied sort function. Every overload ends with
 * params item type extension masks, so callers may leave them out.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Types;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.MainInterfaces
{
	public interface IChildrenWorkerSetter<TDvsr, TGenerationContext> :
		ISetterWithItemTypes<TDvsr, ChildrenWorker<TGenerationContext>>,
		ISetterWithItemTypes<ChildrenWorker<TGenerationContext>>
	{
		/// <summary>
		/// These first six overloads take a bool sortByName to control ordering, together with an
		/// int value that is passed through unchanged.
		/// </summary>
		void ExtraWorker(int value, bool sortByName, params int[] itemTypeExtensionMasks);
		void ExtraWorker(Condition<TDvsr> condition, int value, bool sortByName, params int[] itemTypeExtensionMasks);
		void RequiredWorker(int value, bool sortByName, params int[] itemTypeExtensionMasks);
		void RequiredWorker(Condition<TDvsr> condition, int value, bool sortByName, params int[] itemTypeExtensionMasks);
		void RequiredStubWorker(int value, bool sortByName, params int[] itemTypeExtensionMasks);
		void RequiredStubWorker(Condition<TDvsr> condition, int value, bool sortByName, params int[] itemTypeExtensionMasks);

		/// <summary>
		/// These overloads take a function from IEnumerable&lt;IPropertyHolder&gt; to
		/// IEnumerable&lt;IPropertyHolder&gt; in place of the sortByName flag, so the caller
		/// decides the order of the sequence.
		/// </summary>
		void ExtraWorker(int value, Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod, params int[] itemTypeExtensionMasks);
		void ExtraWorker(Condition<TDvsr> condition, int value, Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod, params int[] itemTypeExtensionMasks);
		void RequiredWorker(int value, Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod, params int[] itemTypeExtensionMasks);
		void RequiredWorker(Condition<TDvsr> condition, int value, Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod, params int[] itemTypeExtensionMasks);
		void RequiredStubWorker(int value, Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod, params int[] itemTypeExtensionMasks);
		void RequiredStubWorker(Condition<TDvsr> condition, int value, Func<IEnumerable<IPropertyHolder>, IEnumerable<IPropertyHolder>> sortMethod, params int[] itemTypeExtensionMasks);
	}
}
