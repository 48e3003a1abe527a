/*
 * Identifies a script by an integer index plus a display name. Equality and hashing use only the
 * index, so infos with the same index and different names are interchangeable as dictionary keys.
 */
using System;
using System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Scripts
{
  /// <summary>
  /// Index of a script (e.g. a search script) declared in a set generator.
  /// Two infos with the same index are equal.
  /// </summary>
  [DebuggerDisplay("{Index}: {Name}")]
  public sealed class ScriptInfo : IEquatable<ScriptInfo>
  {
    #region Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int m_index;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string m_name;
    #endregion

    public ScriptInfo(int index, string name)
    {
      m_index = index;
      m_name = name;
    }

    #region Properties
    public int Index
    {
      [DebuggerStepThrough]
      get { return m_index; }
    }

    public string Name
    {
      [DebuggerStepThrough]
      get { return m_name; }
    }
    #endregion

    #region Equality
    public bool Equals(ScriptInfo other)
    {
      return !ReferenceEquals(other, null) && other.m_index == m_index;
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as ScriptInfo);
    }

    public override int GetHashCode()
    {
      // The index itself serves as the hash, which agrees with Equals: equal indexes give equal
      // hashes.
      return m_index;
    }

    public override string ToString()
    {
      // ToString shows the name, so two equal infos can print differently.
      return m_name;
    }
    #endregion
  }
}
