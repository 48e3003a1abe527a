/*
 * Setters whose values are limited by int masks on item types. The base form takes a value and
 * masks, and the derived form adds a Condition<TDivisor>. IViewEditTypeHolder groups a TypeInfo
 * and an int Index with lists of tree groups, supported groups and custom loads.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.Common;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;

namespace Quest.Schema.Common.Types
{
	public interface ISetterWithItemTypes<TValue>
	{
		 void SetValue(TValue value, params int[] itemTypeMasks);
	}

	public interface ISetterWithItemTypes<TDivisor, TValue> : ISetterWithItemTypes<TValue>
    {
        void SetValue(Quest.Schema.Common.Interfaces.Declarations.Condition<TDivisor> condition, TValue value, params int[] itemTypeExtensionMasks);
    }

	public interface IViewEditTypeHolder
	{
        IList<Quest.Schema.Common.Interfaces.Tree.Groups.GroupInfo> TreeGroups { get; }
		Quest.Schema.Common.Interfaces.Types.TypeInfo Info { get; }
		int Index { get; }
		IList<Quest.Schema.Common.Interfaces.Tree.Groups.SupportedGroup> SupportedGroups { get; }
		IList<Quest.Schema.Common.Interfaces.Viewer.Template.Editor.ViewSupportedLoad> CustomLoads { get; }
	}
}
