using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Types
{
    /// <summary>
    /// The type descriptors of a platform by main index.
    /// </summary>
    public sealed class TypeInfoDictionary : Dictionary<int, TypeInfo>
    {
        public TypeInfoDictionary(IEnumerable<TypeInfo> infos)
        {
            foreach (TypeInfo info in infos)
            {
                Add(info.Index, info);
            }
        }
    }
}
