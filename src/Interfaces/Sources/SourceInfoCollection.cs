using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Sources
{
    /// <summary>
    /// Sources to load models from
    /// </summary>
    public class SourceInfoCollection : List<SourceInfo>
    {
    }
}
