using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;

namespace Quest.Schema.Common.Interfaces.Actions
{
    /// <summary>
    /// Script locations by key
    /// </summary>
    public interface IScriptContainer<TKey> : IDictionaryContainer<TKey, ScriptLocation>
    {
    }

    /// <summary>
    /// Script locations added by a module
    /// </summary>
    [Serializable]
    public class ScriptContainer<TKey> : ObjectDictionaryContainer<Dictionary<TKey, ScriptLocation>, TKey, ScriptLocation>, IScriptContainer<TKey>
    {
    }
}
