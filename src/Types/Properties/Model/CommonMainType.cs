/*
 * Main type for model properties. The base class asks it to create the property object for each
 * value type, and it always answers with a CommonProperty. Through the holder-value interface,
 * callers attach a getter delegate to every property that fits a PropertyInfo and an extension
 * mask, either under this type's own Condition or under a given condition. A debugger proxy shows
 * the type index, the types and the extension properties.
 */
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Properties.Model;
using Quest.Schema.Common.Types.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties;
using Quest.Shared.Diagnostics.Documentation.Attributes;

namespace Quest.Schema.Common.Types.Properties.Model
{
  [DebuggerTypeProxy(typeof(CommonMainType<,>.DebugView))]
  public sealed class CommonMainType<TDvsr, THolderContext> :
    CommonMainTypeBase<TDvsr, ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>,
      IProperty<THolderContext>, THolderContext, NullContext>,
    Quest.Schema.Common.Types.Interfaces.Properties.Strategy.GetHolderPropertyMethod.IPropertyCommonMainTypeWithItemTypes<TDvsr>
    where THolderContext : PropertyHolderContextBase
  {
    /// <summary>
    /// Called for each value type TValue, this gives a new CommonProperty bound to the same divisor
    /// and holder context.
    /// </summary>
    protected override ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>
      ProtectedGenerateCommonProperty<TValue>()
    {
      return new CommonProperty<TDvsr, TValue, THolderContext>();
    }

    void Quest.Schema.Common.Types.Interfaces.Properties.Strategy.GetHolderPropertyMethod.IPropertyCommonMainTypeWithItemTypes<TDvsr>.SetGetHolderValueMethod<
      TValue>(PropertyInfo<TValue> info, GetHolderValueDelegate<TValue> value, params int[] extensionMask)
    {
      // This overload selects properties with the type's own Condition, and the getter is added
      // without a condition.
      foreach (var curProp in GetProperties(Condition, info, extensionMask))
      {
        ((ICommonProperty<TDvsr, TValue, THolderContext>)curProp).AddGetHolderValueMethod(value);
      }
    }

    void Quest.Schema.Common.Types.Interfaces.Properties.Strategy.GetHolderPropertyMethod.IPropertyCommonMainTypeWithItemTypes<TDvsr>.SetGetHolderValueMethod<
      TValue>(Quest.Schema.Common.Interfaces.Declarations.Condition<TDvsr> condition,
      PropertyInfo<TValue> info, GetHolderValueDelegate<TValue> value, params int[] extensionMask)
    {
      // The given condition is used both to select properties and to register the getter on each
      // of them.
      foreach (var curProp in GetProperties(condition, info, extensionMask))
      {
        ((ICommonProperty<TDvsr, TValue, THolderContext>)curProp).AddGetHolderValueMethod(condition, value);
      }
    }

    #region Nested Types

    /// <summary>
    /// Passes most of its display to the base type's DebugView and adds the type index.
    /// </summary>
    private sealed class DebugView
    {
      public DebugView(CommonMainType<TDvsr, THolderContext> obj)
      {
        m_obj = obj;
        m_view = new CommonMainTypeBase<TDvsr, ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>,
          IProperty<THolderContext>, THolderContext, NullContext>.DebugView(m_obj);
      }

      /// <summary>
      /// DocIgnore keeps this member out of the documentation.
      /// </summary>
      [DocIgnore]
      public TypeInfo Info { [DebuggerStepThrough] get { return m_obj.Index; } }

      public object Types { [DebuggerStepThrough] get { return m_view.Types; } }

      public object ExtensionProperties { [DebuggerStepThrough] get { return m_view.ExtensionProperties; } }

      private readonly CommonMainType<TDvsr, THolderContext> m_obj;
      private readonly CommonMainTypeBase<TDvsr, ICommonPropertyBase<TDvsr, IProperty<THolderContext>, THolderContext, NullContext>,
        IProperty<THolderContext>, THolderContext, NullContext>.DebugView m_view;
    }

    #endregion
  }
}
