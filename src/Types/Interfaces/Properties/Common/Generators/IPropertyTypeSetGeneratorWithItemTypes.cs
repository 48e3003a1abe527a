/*
 * Adds to IPropertyTypeSetGenerator a way to get the item-type-aware property container for a main
 * type's TypeInfo.
 */
using Quest.Schema.Common.Types.Common;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Setters;
using TypeInfo = Quest.Schema.Common.Interfaces.Types.TypeInfo;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators
{
	public interface IPropertyTypeSetGeneratorWithItemTypes<TDvsr> :
		IPropertyTypeSetGenerator<TDvsr>
	{
		IPropertyCommonContainerWithItemTypes<TDvsr> GetMainTypeSetter(TypeInfo info);
	}
}
