using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Model;

namespace Quest.Schema.Common.Interfaces.Sources
{
    /// <summary>
    /// Models already loaded, by their source
    /// </summary>
    public class SourceModelCollection : Dictionary<SourceInfo, ISingleModel>
    {
    }
}
