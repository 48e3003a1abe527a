/*
 * Concrete converter-side property declaration. ConvertProperty takes an untyped IPropertyValue,
 * the owning action and the context, and returns SavingActionPropertyStatuses, unlike the typed
 * delegate form.
 */
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete
{
    public interface IProperty<THolderContext, TConvertContext> : IPropertyDeclaration<THolderContext>
       where THolderContext : PropertyHolderContextBase
    {
        SavingActionPropertyStatuses ConvertProperty(IPropertyValue value, ActionOwner owner, TConvertContext context);
    }
}
