/*
 * Collects, per condition, everything needed to run one object search script, and turns it into a
 * configured SearchObjScript. Callers register a file name, select/from/where script extensions,
 * include checkers and result extractors. Each kind goes into its own content collection keyed by
 * condition, and overloads without a condition use the declaration's own Condition. The many
 * AddScriptPart and AddExtractor overloads funnel into one storing method per kind. During
 * CustomInitialize the collections are resolved against the divisors: single-valued ones through
 * GetFirstConcreteForDivisor, list-valued ones through GetConcreteForDivisor. The results are then
 * pushed onto the concrete object.
 */
namespace Quest.Schema.Common.ObjectSearch.Declarations
{
  using Base;
  using Interfaces.Declarations;
  using Interfaces.Declarations.Base;
  using Interfaces.ObjectSearch;
  using Scripts;
  using System;
  using Scripts.ScriptFormatter;
  using Strategies;

  public sealed class CommonSearchObjScript<TDvsr> : CommonObjectBase<TDvsr, Interfaces.Scripts.ScriptInfo, SearchObjScript, ScriptContext<TDvsr>>
  {
    private readonly CommonContentCollection<TDvsr, String> m_files;
    private readonly CommonContentCollection<TDvsr, ScriptPartHolder> m_selectExtensions;
    private readonly CommonContentCollection<TDvsr, ScriptPartHolder> m_fromExtensions;
    private readonly CommonContentCollection<TDvsr, ScriptPartHolder> m_whereExtensions;
    private readonly CommonContentCollection<TDvsr, Func<CompiledSearchInstance, Boolean>> m_includeCheckers;
    private readonly CommonContentCollection<TDvsr, ExtractResultDelegate> m_extractors;

    public CommonSearchObjScript()
    {
      m_files = new CommonContentCollection<TDvsr, String>(this, true);
      m_selectExtensions = new CommonContentCollection<TDvsr, ScriptPartHolder>(this, false);
      m_fromExtensions = new CommonContentCollection<TDvsr, ScriptPartHolder>(this, false);
      m_whereExtensions = new CommonContentCollection<TDvsr, ScriptPartHolder>(this, false);
      m_includeCheckers = new CommonContentCollection<TDvsr, Func<CompiledSearchInstance, Boolean>>(this, false);
      m_extractors = new CommonContentCollection<TDvsr, ExtractResultDelegate>(this, true);
    }

    public void SetFileName(Condition<TDvsr> condition, String file)
    {
      m_files.Add(condition, file);
    }

    public void AddScriptPart(ScriptParts part, Func<CompiledSearchInstance, Boolean> checker, Func<CompiledSearchInstance, String> script)
    {
      AddScriptPart(part, Condition, checker, script);
    }

    /// <summary>
    /// Wraps the script function in a StringFuncScriptPartHolder, so the text is computed from the
    /// search instance each time the holder's GetPart runs.
    /// </summary>
    public void AddScriptPart(ScriptParts part, Condition<TDvsr> condition, Func<CompiledSearchInstance, Boolean> checker, Func<CompiledSearchInstance, String> script)
    {
      AddScriptPart(part, condition, new StringFuncScriptPartHolder(checker, script));
    }

    public void AddScriptPart(ScriptParts part, Func<CompiledSearchInstance, Boolean> checker, String script)
    {
      AddScriptPart(part, Condition, checker, script);
    }

    /// <summary>
    /// A fixed string goes into a StringScriptPartHolder, whose constructor rejects a null checker
    /// and a null or empty script.
    /// </summary>
    public void AddScriptPart(ScriptParts part, Condition<TDvsr> condition, Func<CompiledSearchInstance, Boolean> checker, String script)
    {
      AddScriptPart(part, condition, new StringScriptPartHolder(checker, script));
    }

    public void AddScriptPart(ScriptParts part, ScriptPartHolder extension)
    {
      AddScriptPart(part, Condition, extension);
    }

    /// <summary>
    /// Picks the collection that matches the script part. Any ScriptParts value other than Select,
    /// From or Where throws ApplicationException, and then nothing is stored.
    /// </summary>
    public void AddScriptPart(ScriptParts part, Condition<TDvsr> condition, ScriptPartHolder extension)
    {
      CommonContentCollection<TDvsr, ScriptPartHolder> collection;
      switch (part)
      {
        case ScriptParts.Select:
          collection = m_selectExtensions;
          break;
        case ScriptParts.From:
          collection = m_fromExtensions;
          break;
        case ScriptParts.Where:
          collection = m_whereExtensions;
          break;
        default:
          throw new System.ApplicationException("Wrong logical branch.");
      }

      collection.Add(condition, extension);
    }

    public void AddChecker(Func<CompiledSearchInstance, Boolean> checker)
    {
      AddChecker(Condition, checker);
    }

    public void AddChecker(Condition<TDvsr> condition, Func<CompiledSearchInstance, Boolean> checker)
    {
      m_includeCheckers.Add(condition, checker);
    }

    public void AddExtractor(Byte parentTreeLevel, params ExtractLevelDelegate[] extractors)
    {
      AddExtractor(Condition, parentTreeLevel, extractors);
    }

    /// <summary>
    /// Builds one combined extractor from the parent tree level and the per-level delegates through
    /// ResultExtractors.GetPartly, then stores it like any other extractor.
    /// </summary>
    public void AddExtractor(Condition<TDvsr> condition, Byte parentTreeLevel, params ExtractLevelDelegate[] extractors)
    {
      AddExtractor(condition, ResultExtractors.GetPartly(parentTreeLevel, extractors));
    }

    public void AddExtractor(ExtractResultDelegate extractor)
    {
      AddExtractor(Condition, extractor);
    }

    public void AddExtractor(Condition<TDvsr> condition, ExtractResultDelegate extractor)
    {
      m_extractors.Add(condition, extractor);
    }

    /// <summary>
    /// Each setter on the concrete object validates its input: a null or empty file name, a null
    /// extractor, or a null or empty checker list all throw. So the registered declarations must
    /// yield a file name, an extractor and at least one checker for these divisors. The three
    /// extension lists, by contrast, may come back null and are then replaced by empty lists.
    /// </summary>
    protected override void CustomInitialize(SearchObjScript concreteObj, ScriptContext<TDvsr> context, TDvsr[] divisors)
    {
      base.CustomInitialize(concreteObj, context, divisors);

      // The resource extractor comes from the context, not from this declaration, and is what
      // later reads the script file.
      concreteObj.SetScriptExtractor(context.Extractor);

      concreteObj.SetFileName(m_files.GetFirstConcreteForDivisor(divisors));

      concreteObj.SetSelectExtensions(m_selectExtensions.GetConcreteForDivisor(divisors));
      concreteObj.SetFromExtensions(m_fromExtensions.GetConcreteForDivisor(divisors));
      concreteObj.SetWhereExtensions(m_whereExtensions.GetConcreteForDivisor(divisors));

      concreteObj.SetIncludeCheckers(m_includeCheckers.GetConcreteForDivisor(divisors));

      concreteObj.SetLevelsExtractor(m_extractors.GetFirstConcreteForDivisor(divisors));
    }
  }
}
