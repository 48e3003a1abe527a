/*
 * Holds the inputs of one search as fixed values: the options, the search names, the search body
 * text and the object types the search is restricted to. Search scripts read these through the
 * properties to decide whether to take part and what to match. The arrays and the options object
 * are kept by reference, so a caller that changes them after construction changes what the
 * instance reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Searching;

namespace Quest.Schema.Common.Interfaces.ObjectSearch
{
  /// <summary>
  /// Search criteria ready to be checked against the search scripts.
  /// </summary>
  public sealed class CompiledSearchInstance
  {
    #region Nested types
    /// <summary>
    /// Options of a compiled search.
    /// </summary>
    public sealed class SearchInstanceOptions
    {
      /// <summary>
      /// SearchOptions is a flag set, so several places can be combined; for example, 1 | 4 looks
      /// in names and declarations.
      /// </summary>
      public SearchOptions SearchTextOption { get; set; }
      public SearchOptions Option { get; set; }
      public bool IncludeSystem { get; set; }
      public DateTime? CreationDateFrom { get; set; }
      public DateTime? CreationDateTo { get; set; }
      public DateTime? LastModifiedDateFrom { get; set; }
      public DateTime? LastModifiedDateTo { get; set; }

      public bool HasCreationDateCriteria
      {
        // True when either end of the creation range is set, so a range with only a lower bound
        // still counts as a criterion.
        get { return CreationDateFrom.HasValue || CreationDateTo.HasValue; }
      }

      public bool HasLastModifiedDateCriteria
      {
        get { return LastModifiedDateFrom.HasValue || LastModifiedDateTo.HasValue; }
      }
    }
    #endregion

    #region Fields
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly SearchInstanceOptions m_options;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string[] m_searchNames;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string m_searchBody;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly SearchObjType[] m_objFilter;
    #endregion

    /// <summary>
    /// With params, a caller that lists no types gets an empty array here, not null.
    /// </summary>
    public CompiledSearchInstance(SearchInstanceOptions options, string[] searchNames, string searchBody, params SearchObjType[] objFilter)
    {
      m_options = options;
      m_searchNames = searchNames;
      m_searchBody = searchBody;
      m_objFilter = objFilter;
    }

    #region Properties
    public SearchInstanceOptions Options
    {
      [DebuggerStepThrough]
      get { return m_options; }
    }

    public string[] SearchNames
    {
      [DebuggerStepThrough]
      get { return m_searchNames; }
    }

    public string SearchBody
    {
      [DebuggerStepThrough]
      get { return m_searchBody; }
    }

    public IEnumerable<SearchObjType> ObjFilter
    {
      [DebuggerStepThrough]
      get { return m_objFilter; }
    }
    #endregion
  }
}
