/*
 * Gives a typed property a non-generic face: its name, value type and info are all read from the
 * typed PropertyInfo that the concrete-object base holds as Index. The explicit non-generic
 * Initialize casts its argument down and forwards it to the typed Initialize, so callers that only
 * know PropertyInfo can still set up a Property<TValue>. A nested debug view shows the same three
 * values in the debugger.
 */
namespace Quest.Schema.Common.ObjectProperties.Properties.Common
{
  using Base;
  using Quest.Shared.Diagnostics.Documentation.Attributes;
  using Interfaces.ObjectProperties;
  using System;
  using System.Diagnostics;

  /// <summary>
  /// Provides basic functionality to get and change property value
  /// </summary>
  [DocCompleteSummary()]
  [DebuggerTypeProxy(typeof(Property<>.DebugView))]
  public abstract class Property<TValue> : ConcreteObjectBase<PropertyInfo<TValue>>, IProperty, Base.IConcreteObjectBase<PropertyInfo>
  {
    /// <summary>
    /// Basic info about the property e.g. name, enum, index and value type.
    /// </summary>
    public PropertyInfo Info
    {
      [DebuggerStepThrough]
      get
      {
        return Index;
      }
    }

    /// <summary>
    /// Name of the property
    /// </summary>
    public String Name
    {
      [DebuggerStepThrough]
      get
      {
        return Index.Name;
      }
    }

    /// <summary>
    /// Type of the property value
    /// </summary>
    public Type ValueType
    {
      [DebuggerStepThrough]
      get
      {
        return Index.ValueType;
      }
    }


    /// <summary>
    /// Yields the name followed by the value type. For example, a property named Count holding
    /// Int32 values gives "Count Type:System.Int32".
    /// </summary>
    public override String ToString()
    {
      return String.Format("{0} Type:{1}", Name, ValueType);
    }

    #region IConcreteObjectBase<PropertyInfo> Members

    /// <summary>
    /// The cast throws InvalidCastException when the supplied info is not a
    /// PropertyInfo&lt;TValue&gt; for this same TValue.
    /// </summary>
    void Base.IConcreteObjectBase<PropertyInfo>.Initialize(PropertyInfo index)
    {
      ((Base.IConcreteObjectBase<PropertyInfo<TValue>>)this).Initialize((PropertyInfo<TValue>)index);
    }
    #endregion

    #region Nested type: DebugView
    protected sealed class DebugView
    {
      private readonly Property<TValue> m_obj;

      public DebugView(Property<TValue> obj)
      {
        m_obj = obj;
      }

      [DocIgnore()]
      public PropertyInfo Info
      {
        [DebuggerStepThrough]
        get
        {
          return m_obj.Index;
        }
      }

      [DocIgnore()]
      public String Name
      {
        [DebuggerStepThrough]
        get
        {
          return m_obj.Index.Name;
        }
      }

      [DocIgnore()]
      public Type ValueType
      {
        [DebuggerStepThrough]
        get
        {
          return m_obj.Index.ValueType;
        }
      }

    }
    #endregion
  }
}
