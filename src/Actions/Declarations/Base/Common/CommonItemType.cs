/*
 * Builds item-type declarations that add a set of children strategies, each keyed by a condition,
 * to the common property setup inherited from the generic base. Strategies are registered through
 * SetChildrenStrategy, either under the declaration's own Condition or under an explicit one, and
 * all go into one content collection. When a concrete ItemType is initialized for a set of
 * divisors, the base initialization runs first. Then the single strategy that
 * GetFirstConcreteForDivisor picks for those divisors is handed to the concrete object.
 */
namespace Quest.Schema.Common.Actions.Declarations.Base.Common
{
  using Base.Concrete;
  using ObjectProperties.Collection.Common;
  using ObjectProperties.Properties.BaseForModelAndActions;
  using ObjectProperties.Properties.Common;
  using Quest.Schema.Common.Interfaces.ObjectProperties;
  using Quest.Schema.Common.Types.Properties.Common;
  using Quest.Schema.Common.Types.WithItemTypes;
  using System;
  using Types;
  using Declarations.Base.Common;
  using Quest.Schema.Common.Interfaces.Declarations;
  using Quest.Schema.Common.Interfaces.Declarations.Base;

  public class CommonItemType<TDvsr, TICProperty, TIProperty, THolderContext, TChildrenStrategy> : CommonItemType<TDvsr, ItemType<TIProperty, THolderContext, TChildrenStrategy>, TICProperty, TIProperty, PropertyDeclarationCollection<TIProperty, THolderContext>, BaseActionContext>
    where TICProperty : ICommonProperty<TDvsr, TIProperty, BaseActionContext>
    where TIProperty : IPropertyDeclaration<THolderContext>
    where THolderContext : PropertyHolderContextBase
  {
    private readonly CommonContentCollection<TDvsr, TChildrenStrategy> m_childrenStrategies;

    public CommonItemType()
    {
      m_childrenStrategies = new CommonContentCollection<TDvsr, TChildrenStrategy>(this, true);
    }

    /// <summary>
    /// Registers the strategy under this declaration's own Condition. A null strategy throws
    /// ArgumentNullException before anything is stored.
    /// </summary>
    internal void SetChildrenStrategy(TChildrenStrategy childrenStrategy)
    {
      if (ReferenceEquals(childrenStrategy, null))
      {
        throw new ArgumentNullException(nameof(childrenStrategy));
      }

      m_childrenStrategies.Add(Condition, childrenStrategy);
    }

    internal void SetChildrenStrategy(Condition<TDvsr> condition, TChildrenStrategy childrenStrategy)
    {
      if (ReferenceEquals(childrenStrategy, null))
      {
        throw new ArgumentNullException(nameof(childrenStrategy));
      }

      m_childrenStrategies.Add(condition, childrenStrategy);
    }

    /// <summary>
    /// The base setup runs first. Only after it returns is the one resolved strategy passed to
    /// InitializeChildrenStrategy on the concrete object.
    /// </summary>
    protected override void CustomInitialize(ItemType<TIProperty, THolderContext, TChildrenStrategy> concreteObj, ItemTypeContext<IPropertyMainType<TIProperty>, BaseActionContext> context, TDvsr[] divisors)
    {
      base.CustomInitialize(concreteObj, context, divisors);

      concreteObj.InitializeChildrenStrategy(m_childrenStrategies.GetFirstConcreteForDivisor(divisors));
    }
  }
}
