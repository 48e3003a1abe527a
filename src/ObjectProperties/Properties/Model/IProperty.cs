/*
 * Model-side property declaration. IsHolderProperty is a flag, and GetHolderValue returns an
 * untyped IPropertyValue for a holder, the untyped counterpart of GetHolderValueDelegate.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;

namespace Quest.Schema.Common.ObjectProperties.Properties.Model
{
    public interface IProperty<THolderContext> : IPropertyDeclaration<THolderContext>
         where THolderContext :  PropertyHolderContextBase
    {
        bool IsHolderProperty { get; }
        IPropertyValue GetHolderValue(IPropertyHolder holder);
    }

}
