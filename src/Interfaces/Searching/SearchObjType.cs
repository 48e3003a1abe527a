namespace Quest.Schema.Common.Interfaces.Searching
{
  /// <summary>
  /// An object type (model type index, possibly with extension bits) the search is restricted to.
  /// </summary>
  public struct SearchObjType
  {
    private readonly int m_type;

    public SearchObjType(int type)
    {
      m_type = type;
    }

    public int Type
    {
      [System.Diagnostics.DebuggerStepThrough]
      get { return m_type; }
    }
  }
}
