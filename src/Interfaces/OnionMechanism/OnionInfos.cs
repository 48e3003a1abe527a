/*
 * Declares the shared layer kinds as static OnionInfo<T> instances, each fixing a name and the
 * value type its views give. LayerList keys layers by these objects, and OnionInfo does not
 * override equality. A layer is therefore found only through the very instance it was added with,
 * not through a new OnionInfo with the same name.
 */
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Interfaces.OnionMechanism
{
    /// <summary>
    /// Kinds of layers of the common modules
    /// </summary>
    public static class OnionInfos
    {
        public static readonly OnionInfo<IActionContainer> Actions = new OnionInfo<IActionContainer>("Actions");

        public static readonly OnionInfo<IMessageContainer<int>> ActionMessages = new OnionInfo<IMessageContainer<int>>("ActionMessages");

        public static readonly OnionInfo<IMessageContainer<SearchLevels<string>>> ObjectMessages = new OnionInfo<IMessageContainer<SearchLevels<string>>>("ObjectMessages");

        public static readonly OnionInfo<IScriptContainer<int>> ScriptContainer = new OnionInfo<IScriptContainer<int>>("ScriptContainer");

        public static readonly OnionInfo<IDictionaryContainer<int, Condition<Divisor>>> SpecConditions = new OnionInfo<IDictionaryContainer<int, Condition<Divisor>>>("SpecConditions");
    }
}
