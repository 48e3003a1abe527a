/*
 * Supplies optional pieces of search script text. Each holder pairs a checker, which IsNeed asks
 * whether the piece applies to a compiled search instance, with a source of text that GetPart
 * returns. StringScriptPartHolder returns the same string each time, while
 * StringFuncScriptPartHolder calls a function with the instance on each call. Both constructors
 * reject null arguments with ArgumentNullException.
 */
namespace Quest.Schema.Common.ObjectSearch.Declarations
{
  using Interfaces.ObjectSearch;
  using System;

  public abstract class ScriptPartHolder
  {
    public abstract String GetPart(CompiledSearchInstance instance);
    public abstract Boolean IsNeed(CompiledSearchInstance instance);
  }

  public class StringScriptPartHolder : ScriptPartHolder
  {
    private readonly Func<CompiledSearchInstance, Boolean> m_checker;
    private readonly String m_script;

    public StringScriptPartHolder(Func<CompiledSearchInstance, Boolean> checker, String script)
    {
      if (ReferenceEquals(checker, null))
      {
        throw new ArgumentNullException(nameof(checker));
      }
      // An empty script is rejected just like a null one, and both raise ArgumentNullException.
      if (String.IsNullOrEmpty(script))
      {
        throw new ArgumentNullException(nameof(script));
      }

      m_checker = checker;
      m_script = script;
    }

    public override Boolean IsNeed(CompiledSearchInstance instance)
    {
      return m_checker(instance);
    }

    /// <summary>
    /// The instance is ignored, so every call returns the same text.
    /// </summary>
    public override String GetPart(CompiledSearchInstance instance)
    {
      return m_script;
    }
  }

  public class StringFuncScriptPartHolder : ScriptPartHolder
  {
    private readonly Func<CompiledSearchInstance, Boolean> m_checker;
    private readonly Func<CompiledSearchInstance, String> m_scriptFunc;

    public StringFuncScriptPartHolder(Func<CompiledSearchInstance, Boolean> checker, Func<CompiledSearchInstance, String> scriptFunc)
    {
      if (ReferenceEquals(checker, null))
      {
        throw new ArgumentNullException(nameof(checker));
      }
      if (ReferenceEquals(scriptFunc, null))
      {
        throw new ArgumentNullException(nameof(scriptFunc));
      }

      m_checker = checker;
      m_scriptFunc = scriptFunc;
    }

    public override Boolean IsNeed(CompiledSearchInstance instance)
    {
      return m_checker(instance);
    }

    public override String GetPart(CompiledSearchInstance instance)
    {
      return m_scriptFunc(instance);
    }
  }
}
