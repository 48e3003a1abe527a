using Quest.Schema.Common.Interfaces.Options;

namespace Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators
{
	public partial interface IPropertyTypeSetGenerator<TDvsr> : ISetGeneratorWithOptions
	{
	}        
}
