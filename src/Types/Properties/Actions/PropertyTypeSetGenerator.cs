/*
 * A property set generator for one action, identified by a required ActionInfo that it exposes as
 * its index. Its three setter getters all return GetCommonObject(info) for the given TypeInfo.
 * That result is offered through the context-defaults, context-enabled and default setter
 * interfaces. Two of the getters are explicit interface implementations, so they can only be
 * reached through those interfaces.
 */
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties.Actions;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;

namespace Quest.Schema.Common.Types.Properties.Actions
{
  public class PropertyTypeSetGenerator<TDvsr, THolderContext> :
    Common.PropertySetGenerator<TDvsr, CommonMainType<TDvsr, THolderContext>,
      Common.CommonItemType<TDvsr,
        Common.ItemType<IProperty<THolderContext>, PropertyDeclarationCollection<IProperty<THolderContext>, THolderContext>>,
        ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>, IProperty<THolderContext>,
        PropertyDeclarationCollection<IProperty<THolderContext>, THolderContext>, NullContext>,
      Common.ItemType<IProperty<THolderContext>, PropertyDeclarationCollection<IProperty<THolderContext>, THolderContext>>,
      ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>, IProperty<THolderContext>,
      PropertyDeclarationCollection<IProperty<THolderContext>, THolderContext>, NullContext>,
    Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextDefaults.IPropertyTypeSetGeneratorWithItemTypes<TDvsr>,
    Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod.IPropertySetGeneratorWithContextEnabled<TDvsr, THolderContext>,
    IObjectWithIndex<ActionInfo>,
    Quest.Schema.Common.Types.Interfaces.Properties.Strategy.Default.IPropertyTypeSetGeneratorDefaultSetter<TDvsr>
    where TDvsr : Divisor
    where THolderContext:PropertyHolderContextBase
  {
    #region Constructors

    /// <summary>
    /// The capacity goes to the base together with NullContext.Value as its context. A null index
    /// throws ArgumentNullException, but only after the base constructor has already run.
    /// </summary>
    public PropertyTypeSetGenerator(ActionInfo index, int capacity)
      : base(capacity, NullContext.Value)
    {
      if (ReferenceEquals(index, null))
        throw new System.ArgumentNullException("index");
      m_index=index;
    }

    /// <summary>
    /// Delegates with a capacity of zero, so the null check on index still applies.
    /// </summary>
    public PropertyTypeSetGenerator(ActionInfo index)
      : this(index, 0)
    {}

    #endregion

    #region Setter getters

    /// <summary>
    /// Explicit implementation, reachable only through IPropertyTypeSetGeneratorWithItemTypes. It
    /// shares its name with the public GetMainTypeSetter below but returns the context-defaults
    /// setter interface.
    /// </summary>
    Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextDefaults.IPropertyContextDefaultsSetter<TDvsr>
      Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextDefaults.IPropertyTypeSetGeneratorWithItemTypes<TDvsr>.GetMainTypeSetter(
      TypeInfo info)
    {
      return GetCommonObject(info);
    }

    /// <summary>
    /// Explicit implementation for IPropertySetGeneratorWithContextEnabled, returning the
    /// GetCommonObject result typed as the context-enabled setter.
    /// </summary>
    Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod.IPropertyContextEnabledSetter<TDvsr, THolderContext>
      Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod.IPropertySetGeneratorWithContextEnabled<TDvsr,
        THolderContext>.GetSetter(TypeInfo info)
    {
      return GetCommonObject(info);
    }

    /// <summary>
    /// The public method called when the generator is used through its class type; it returns
    /// GetCommonObject typed as the default setter.
    /// </summary>
    public Quest.Schema.Common.Types.Interfaces.Properties.Strategy.Default.IPropertyCommonMainTypeDefaultSetter<TDvsr> GetMainTypeSetter(
      TypeInfo info)
    {
      return GetCommonObject(info);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Set once in the constructor and never null, because the constructor rejects null.
    /// </summary>
    public ActionInfo Index { [System.Diagnostics.DebuggerStepThrough] get { return m_index; } }

    #endregion

    #region Data

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ActionInfo m_index;
    #endregion
  }
}
