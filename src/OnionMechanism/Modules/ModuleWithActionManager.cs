/*
 * Prepares, for each run, a set of storages and an action manager, then hands control to a derived
 * class's process step. GenerateStorages builds one storage per entry of StorageInfos.Dictionary.
 * Each storage pairs a fresh container for new values, created only when the matching
 * configuration flag is set, with the previous value read from a higher layer of the
 * OnionContainer, or null if no such layer exists. GenerateManager wraps those storages with the
 * previous actions, and GenerateLayers later turns the manager's new values back into a LayerList
 * with one layer per enabled flag. The storages must be built before the manager, and the manager
 * before the layers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using Quest.Schema.Common.Interfaces.Actions.Storages;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Messaging;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Tree;
using Quest.Schema.Common.OnionMechanism.Layers;
using Quest.Shared.Processing;
using Quest.Schema.Common.OnionMechanism;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Shared;
using Quest.Schema.Common.Interfaces.Actions.Storages.Infos;


namespace Quest.Schema.Common.OnionMechanism.Modules
{
    /// <summary>
    /// Derived classes must implement the three-argument RunProcess. They must also override
    /// GetNewScriptContainer if their configuration includes AllowAddScriptLocations.
    /// </summary>
    public abstract class ModuleWithActionManager : Module
    {
        /// <summary>
        /// Holds a flags value fixed at construction. Each Allow property below reads one flag from
        /// it, and GetStorage and GenerateLayers both test those same properties, so both see the
        /// same choices.
        /// </summary>
        private readonly ModuleConfigurations m_configuration;

        public ModuleConfigurations Configuration { get { return m_configuration; } }
        /// <summary>
        /// True only when every bit of the flag is present in Configuration. For example, with
        /// AllowAddActions | AllowAddObjectMessages, this is true and AllowAddActionMessages is
        /// false.
        /// </summary>
        public bool AllowAddActions { get { return (this.Configuration & ModuleConfigurations.AllowAddActions) == ModuleConfigurations.AllowAddActions; } }
        public bool AllowAddActionMessages { get { return (this.Configuration & ModuleConfigurations.AllowAddActionMessages) == ModuleConfigurations.AllowAddActionMessages; } }
        public bool AllowAddObjectMessages { get { return (this.Configuration & ModuleConfigurations.AllowAddObjectMessages) == ModuleConfigurations.AllowAddObjectMessages; } }
        public bool AllowAddScriptLocations { get { return (this.Configuration & ModuleConfigurations.AllowAddScriptLocations) == ModuleConfigurations.AllowAddScriptLocations; } }
        public bool AllowAddSpecConditions { get { return (this.Configuration & ModuleConfigurations.AllowAddSpecConditions) == ModuleConfigurations.AllowAddSpecConditions; } }

        protected ModuleWithActionManager(ProviderPlatforms platform, ModuleConfigurations configuration) : base(platform)
        {
            this.m_configuration = configuration;
        }

        /// <summary>
        /// Storages are generated first because GenerateManager takes them as input; the manager is
        /// then passed to the derived implementation.
        /// </summary>
        protected override Quest.Schema.Common.Interfaces.OnionMechanism.LayerList RunProcess(ICallBack callback, OnionContainer container)
        {
            StorageCollection _storages = this.GenerateStorages(container);
            ActionManager _manager = this.GenerateManager(_storages, container);
            return this.RunProcess(callback, container, _manager);
        }

        protected LayerList GenerateLayers(ActionManager manager)
        {
            LayerList _result = new LayerList();
            // The actions layer exposes the manager's NewActions, which the manager was told to
            // collect through the same AllowAddActions flag.
            if (this.AllowAddActions)
                _result.Add<IActionContainer>(OnionInfos.Actions, new Quest.Schema.Common.OnionMechanism.Layers.IndependentObjectLayer<ActionContainer, IActionContainer>(this.Info, manager.NewActions));
            if (this.AllowAddActionMessages)
            {
                // The storage fetched here was built by GetStorage case 2. That case creates a
                // MessageContainer<int> only when this same flag is set, which is why the cast of
                // NewValues below matches.
                ManageStorage<int, MessageList, IMessageList, MessageList, EditableMessageList<int>> _boundActions = manager.Storages.GetStorage<int, EditableMessageList<int>, MessageList, IMessageList, MessageList>(StorageInfos.ActionMessages);
                _result.Add<IMessageContainer<int>>(OnionInfos.ActionMessages, new Quest.Schema.Common.OnionMechanism.Layers.ObjectLayer<MessageContainer<int>, IMessageContainer<int>, MessageLayerView<int>>(this.Info, (MessageContainer<int>)_boundActions.NewValues));
            }
            if (this.AllowAddObjectMessages)
            {
                // Same pattern as action messages, keyed by SearchLevels<string> paths. It relies
                // on case 3 having created a MessageContainer of that key type.
                ManageStorage<SearchLevels<string>, MessageList, IMessageList, MessageList, EditableMessageList<SearchLevels<string>>> _boundPaths = manager.Storages.GetStorage<SearchLevels<string>, EditableMessageList<SearchLevels<string>>, MessageList, IMessageList, MessageList>(StorageInfos.ObjectMessages);
                _result.Add<IMessageContainer<SearchLevels<string>>>(OnionInfos.ObjectMessages, new Quest.Schema.Common.OnionMechanism.Layers.ObjectLayer<MessageContainer<SearchLevels<string>>, IMessageContainer<SearchLevels<string>>, MessageLayerView<SearchLevels<string>>>(this.Info, (MessageContainer<SearchLevels<string>>)_boundPaths.NewValues));
            }
            if (this.AllowAddScriptLocations)
            {
                ManageStorage<int, ScriptLocation, ScriptLocation, ScriptLocation, EditableObject<ScriptLocation>> _newScripts = manager.Storages.GetStorage<int, EditableObject<ScriptLocation>, ScriptLocation, ScriptLocation, ScriptLocation>(StorageInfos.ScriptLocations);
                // The cast assumes the derived GetNewScriptContainer override returned a
                // ScriptContainer<int>, since case 1 stores whatever that override produced.
                _result.Add<IScriptContainer<int>>(OnionInfos.ScriptContainer, new Quest.Schema.Common.OnionMechanism.Layers.IndependentObjectLayer<ScriptContainer<int>, IScriptContainer<int>>(this.Info, (ScriptContainer<int>)_newScripts.NewValues));
            }
            if (this.AllowAddSpecConditions)
            {
                ManageStorage<int, Condition<Divisor>, Condition<Divisor>, Condition<Divisor>, EditableObject<Condition<Divisor>>> _newValues = manager.Storages.GetStorage<int, EditableObject<Condition<Divisor>>, Condition<Divisor>, Condition<Divisor>, Condition<Divisor>>(StorageInfos.SpecConditions);
                // The cast matches case 4, which creates an ObjectDictionaryContainer backed by a
                // SortedList<int, Condition<Divisor>> when this flag is set.
                _result.Add<IDictionaryContainer<int, Condition<Divisor>>>(OnionInfos.SpecConditions, new Quest.Schema.Common.OnionMechanism.Layers.IndependentObjectLayer<ObjectDictionaryContainer<SortedList<int, Condition<Divisor>>, int, Condition<Divisor>>, IDictionaryContainer<int, Condition<Divisor>>>(this.Info, (ObjectDictionaryContainer<SortedList<int, Condition<Divisor>>, int, Condition<Divisor>>)_newValues.NewValues));
            }
            // If no flag is set, an empty LayerList is returned.
            return _result;
        }

        protected ActionManager GenerateManager(StorageCollection storages, OnionContainer container)
        {
            // A null view means no higher layer holds actions. The manager then receives null as
            // its previous actions.
            LayerView<Quest.Schema.Common.Interfaces.Actions.IActionContainer> _foundActions = container.GetHigherLayerView(OnionInfos.Actions);
            Quest.Schema.Common.Interfaces.Actions.IActionContainer _prevActions = null;
            if (_foundActions != null)
                _prevActions = _foundActions.Value;
            return new ActionManager(this.Platform, storages, _prevActions, this.AllowAddActions);
        }

        protected abstract Quest.Schema.Common.Interfaces.OnionMechanism.LayerList RunProcess(ICallBack callback, OnionContainer container, ActionManager manager);

        /// <summary>
        /// Chooses the storage kind by info.Index. For each index, the new-values container stays
        /// null unless its flag is set, and the previous values come from the matching higher
        /// layer, or null when there is none. Indexes 1 to 4 are handled.
        /// </summary>
        protected ManageStorage GetStorage(StorageInfo info, OnionContainer container)
        {
            switch (info.Index)
            {
                // Index 2 is action messages, keyed by int and read from the
                // OnionInfos.ActionMessages layer.
                case 2:
                    ObjectDictionaryContainer<int, MessageList> _boundActions = null;
                    if (this.AllowAddActionMessages)
                        _boundActions = new MessageContainer<int>();
                    IMessageContainer<int> _prevMessages = null;
                    LayerView<Quest.Schema.Common.Interfaces.Messaging.IMessageContainer<int>> _prevMessagesLayer = container.GetHigherLayerView(OnionInfos.ActionMessages);
                    if (_prevMessagesLayer != null)
                        _prevMessages = _prevMessagesLayer.Value;
                    return new MessagesManageStorage<int>(_boundActions, _prevMessages);
                // Index 3 is object messages, keyed by SearchLevels<string> and read from the
                // OnionInfos.ObjectMessages layer.
                case 3:
                    ObjectDictionaryContainer<SearchLevels<string>, MessageList> _boundPaths = null;
                    if (this.AllowAddObjectMessages)
                        _boundPaths = new MessageContainer<SearchLevels<string>>();
                    IMessageContainer<SearchLevels<string>> _prevPaths = null;
                    LayerView<IMessageContainer<SearchLevels<string>>> _prevContainer = container.GetHigherLayerView(OnionInfos.ObjectMessages);
                    if (_prevContainer != null)
                        _prevPaths = _prevContainer.Value;
                    return new MessagesManageStorage<SearchLevels<string>>(_boundPaths, _prevPaths);
                // Index 1 is script locations. The new container comes from GetNewScriptContainer,
                // which throws unless a derived class overrides it, so enabling
                // AllowAddScriptLocations without an override fails here.
                case 1:
                    ObjectDictionaryContainer<int, ScriptLocation> _newScripts = null;
                    if (this.AllowAddScriptLocations)
                        _newScripts = this.GetNewScriptContainer(this.Options);
                    IScriptContainer<int> _prevScripts = null;
                    LayerView<Quest.Schema.Common.Interfaces.Actions.IScriptContainer<int>> _prevLayerView = container.GetHigherLayerView(OnionInfos.ScriptContainer);
                    if (_prevLayerView != null)
                        _prevScripts = _prevLayerView.Value;
                    return new ManageStorageConcrete<int, ScriptLocation>(_newScripts, _prevScripts);
                // Index 4 is special conditions, stored in a SortedList-backed dictionary so the
                // entries stay ordered by their int key.
                case 4:
                    ObjectDictionaryContainer<int, Condition<Divisor>> _newConditions = null;
                    if (this.AllowAddSpecConditions)
                        _newConditions = new ObjectDictionaryContainer<SortedList<int, Condition<Divisor>>, int, Condition<Divisor>>();
                    LayerView<IDictionaryContainer<int, Condition<Divisor>>> _prevConditionsLayer = container.GetHigherLayerView(OnionInfos.SpecConditions);
                    IDictionaryContainer<int, Condition<Divisor>> _prevConditions = null;
                    if (_prevConditionsLayer != null)
                        _prevConditions = _prevConditionsLayer.Value;
                    return new ManageStorageConcrete<int, Condition<Divisor>>(_newConditions, _prevConditions);
            }
            // Reached for any index other than 1 to 4. Because GenerateStorages asks for every
            // dictionary entry, one unhandled entry makes the whole run fail.
            throw new System.ApplicationException("Wrong logical branch.");
        }

        /// <summary>
        /// Called only from GetStorage case 1, and only when AllowAddScriptLocations is set.
        /// Overrides receive the module's Options.
        /// </summary>
        protected virtual ScriptContainer<int> GetNewScriptContainer(OptionsStorage options)
        {
            throw new System.ApplicationException("GetNewScriptContainer isn't ovverided");
        }

        private StorageCollection GenerateStorages(OnionContainer container)
        {
            // Iterates every StorageInfo in the shared dictionary, not just the enabled ones.
            // Disabled kinds still get a storage, holding a null new-values container plus any
            // previous layer value.
            StorageCollection _result = new StorageCollection(StorageInfos.Dictionary);
            foreach (var _item in StorageInfos.Dictionary.Values)
                _result.Add(_item, this.GetStorage(_item, container));
            return _result;
        }
    }
}
