/*
 * Runs one object search as a SQL script that is assembled at search time. The set methods store
 * the script file name, the resource reader, the select/from/where extensions, the include
 * checkers and the result extractor. Search builds the script via GetScript, runs it through the
 * context, and hands the returned data to the result extractor. IncludeToSearch separately reports
 * whether every checker accepts a given instance.
 */
namespace Quest.Schema.Common.ObjectSearch.Declarations
{
  using Base;
  using Interfaces.ObjectSearch;
  using Quest.Shared;
  using Quest.Shared.Collections;
  using Quest.Shared.Resources;
  using Scripts.ScriptFormatter;
  using Scripts.ScriptFormatter.Parts;
  using Strategies;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public sealed class SearchObjScript : ConcreteObjectBase<Interfaces.Scripts.ScriptInfo>, IObjectSearcher
  {
    /// <summary>
    /// Appended to the stored file name to form the resource name, so a file name of "Items" is
    /// read as "Items.sql".
    /// </summary>
    private const string Extension = ".sql";

    private IList<ScriptPartHolder> m_selectExtensions;
    private IList<ScriptPartHolder> m_fromExtensions;
    private IList<ScriptPartHolder> m_whereExtensions;

    private ResourceFileExtractor m_scriptExtractor;
    private ExtractResultDelegate m_resultExtractor;

    private List<Func<CompiledSearchInstance, Boolean>> m_checkers;
    private String m_fileName;

    #region set methods
    internal void SetFileName(String fileName)
    {
      if (String.IsNullOrEmpty(fileName))
      {
        throw new ArgumentNullException(nameof(fileName));
      }

      m_fileName = fileName;
    }

    internal void SetScriptExtractor(ResourceFileExtractor scriptExtractor)
    {
      if (ReferenceEquals(scriptExtractor, null))
      {
        throw new ArgumentNullException(nameof(scriptExtractor));
      }

      m_scriptExtractor = scriptExtractor;
    }

    /// <summary>
    /// A null list becomes the shared empty NullList, so FillPart can iterate without a null check.
    /// </summary>
    internal void SetSelectExtensions(List<ScriptPartHolder> extensions)
    {
      m_selectExtensions = extensions ?? NullList<ScriptPartHolder>.Instance;
    }

    internal void SetFromExtensions(List<ScriptPartHolder> extensions)
    {
      m_fromExtensions = extensions ?? NullList<ScriptPartHolder>.Instance;
    }

    internal void SetWhereExtensions(List<ScriptPartHolder> extensions)
    {
      m_whereExtensions = extensions ?? NullList<ScriptPartHolder>.Instance;
    }

    public void SetIncludeCheckers(List<Func<CompiledSearchInstance, Boolean>> checkers)
    {
      if (ReferenceEquals(checkers, null))
      {
        throw new ArgumentNullException(nameof(checkers));
      }
      // An empty list is refused, so a searcher set up through this method always has at least one
      // checker for IncludeToSearch to consult.
      if (checkers.Count == 0)
      {
        throw new ArgumentException("Collection is empty", nameof(checkers));
      }

      m_checkers = checkers;
    }

    internal void SetLevelsExtractor(ExtractResultDelegate resultExtractor)
    {
      if (ReferenceEquals(resultExtractor, null))
      {
        throw new ArgumentNullException(nameof(resultExtractor));
      }

      m_resultExtractor = resultExtractor;
    }
    #endregion
    /// <summary>
    /// Reads the script from resources again on every call and splits it into parts. It then
    /// appends the select, from and where extensions in that order before rendering the whole
    /// script.
    /// </summary>
    internal String GetScript(CompiledSearchInstance instance)
    {
      String script = m_scriptExtractor.ReadFileFromRes(m_fileName + Extension);
      var scriptParts = new ScriptPartsFormatter<String>();
      scriptParts.ReadFromString(script);

      FillPart(instance, scriptParts.SelectPart, m_selectExtensions);
      FillPart(instance, scriptParts.FromPart, m_fromExtensions);
      FillPart(instance, scriptParts.Where, m_whereExtensions);

      return scriptParts.GetScript();
    }

    /// <summary>
    /// Only holders whose IsNeed returns true for the instance are asked for text, in list order.
    /// Null or empty text is skipped, so no blank sub-part is added.
    /// </summary>
    private static void FillPart(CompiledSearchInstance instance, ScriptPart<String> part, IEnumerable<ScriptPartHolder> holders)
    {
      String addition;

      foreach (ScriptPartHolder holder in holders.Where(_ => _.IsNeed(instance)))
      {
        addition = holder.GetPart(instance);
        if (String.IsNullOrEmpty(addition))
        {
          continue;
        }
        part.AddSubPart(addition);
      }
    }


    #region IObjectSearcher Members
    /// <summary>
    /// Returns false at the first checker that rejects the instance, and later checkers are not
    /// called. A true result needs every checker to accept.
    /// </summary>
    public Boolean IncludeToSearch(CompiledSearchInstance instance)
    {
      foreach (Func<CompiledSearchInstance, Boolean> checker in m_checkers)
      {
        if (!checker(instance))
        {
          return false;
        }
      }

      return true;
    }
    #endregion

    #region IObjectSearcher Members

    public List<Interfaces.Searching.SearchResult> Search(SearchObjectContext context, CompiledSearchInstance instance)
    {
      String script = GetScript(instance);
      var data = context.RunQuery(script);
      return m_resultExtractor(context, data);
    }
    #endregion
  }
}
