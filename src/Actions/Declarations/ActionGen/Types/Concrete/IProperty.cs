/*
 * Generation-side concrete property declaration. FillProperty takes a DDLPropActionEdit together
 * with the source holder, its ItemType and the generation context, and returns nothing.
 */
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete
{
    public interface IProperty<THolderContext, TGenerationContext> : IPropertyDeclaration<THolderContext>
        where THolderContext : PropertyHolderContextBase
        where TGenerationContext : GenerationContextBase
    {
        void FillProperty(DDLPropActionEdit edit, IPropertyHolder obj, ItemType<THolderContext, TGenerationContext> type, 
			TGenerationContext context);
    }
}
