/*
 * Carries the ResourceFileExtractor given to the constructor and exposes it read-only. No member
 * here uses the TDvsr type parameter.
 */
using Quest.Shared.Resources;

namespace Quest.Schema.Common.Scripts
{
  public class ScriptContext<TDvsr>
  {
    #region Constructors

    public ScriptContext(ResourceFileExtractor extractor)
    {
      m_extractor=extractor;
    }

    #endregion

    #region Properties

    public ResourceFileExtractor Extractor { [System.Diagnostics.DebuggerStepThrough] get { return m_extractor; } }
    #endregion

    #region Data

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly ResourceFileExtractor m_extractor;
    #endregion
  }
}
