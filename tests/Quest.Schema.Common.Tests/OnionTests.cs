/*
 * Tests the onion mechanism. Each module run takes an ActionManager, edits the storages the
 * module's configuration allows, and adds its generated layers to a shared OnionContainer. Later
 * modules see earlier layers as "previous" values. The container's higher-layer views merge all
 * enabled layers. The tests also check run states on success, abort and exception, and round-trip
 * a pointers object and a custom object layer through the binary formatters.
 */
using System;
using System.IO;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Layers;
using Quest.Schema.Common.Interfaces.Actions.Storages;
using Quest.Schema.Common.Interfaces.Actions.Storages.Infos;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Messaging;
using Quest.Schema.Common.Interfaces.ObjectToAction;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.OnionMechanism.StoredObjects;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.OnionMechanism.Layers;
using Quest.Schema.Common.OnionMechanism.Modules;
using Quest.Schema.Common.Tree.ObjectTree;
using Quest.Shared;
using Quest.Shared.Processing;
using Quest.Shared.Serialization;
using Xunit;

namespace Quest.Schema.Common.Tests
{
  public class OnionTests
  {
    #region Modules (the caller's part)

    private abstract class TestModule : ModuleWithActionManager
    {
      /// <summary>
      /// Hook each test replaces to act inside the run; the default does nothing, giving a run with
      /// no edits.
      /// </summary>
      public Action<ICallBack, ActionManager> Process = (callback, manager) => { };
      public ModuleStates StateWhileRunning;
      public LayerList Layers;

      protected TestModule(ModuleConfigurations configuration)
        : base(ProviderPlatforms.SqlServer, configuration)
      { }

      protected override LayerList RunProcess(ICallBack callback, OnionContainer container, ActionManager manager)
      {
        // Captured inside the run so a test can check the state seen while processing, after Run
        // has already returned.
        StateWhileRunning = State;
        Process(callback, manager);
        // The generated layers are kept so a test can change one layer's state after the run.
        return Layers = GenerateLayers(manager);
      }

      protected override ScriptContainer<int> GetNewScriptContainer(OptionsStorage options)
      {
        return new ScriptContainer<int>();
      }
    }

    private sealed class FirstModule : TestModule
    {
      public static readonly ModuleInfo ModuleInfo = new ModuleInfo("OnionTests.First", OptionGroups.Script.ObjectToAction);

      /// <summary>
      /// Only this module may add actions and spec conditions; its ModuleInfo also carries an
      /// option group, which is why HasOptions is true for it and false for SecondModule.
      /// </summary>
      public FirstModule()
        : base(ModuleConfigurations.AllowAddActions | ModuleConfigurations.AllowAddActionMessages | ModuleConfigurations.AllowAddObjectMessages
               | ModuleConfigurations.AllowAddScriptLocations | ModuleConfigurations.AllowAddSpecConditions)
      { }

      public override ModuleInfo Info { get { return ModuleInfo; } }
    }

    private sealed class SecondModule : TestModule
    {
      public static readonly ModuleInfo ModuleInfo = new ModuleInfo("OnionTests.Second");

      public SecondModule()
        : base(ModuleConfigurations.AllowAddActionMessages | ModuleConfigurations.AllowAddObjectMessages | ModuleConfigurations.AllowAddScriptLocations)
      { }

      public override ModuleInfo Info { get { return ModuleInfo; } }
    }

    [SerializableFormatter(typeof(Formatter))]
    private sealed class PointersLayer : ObjectLayer<ModelObjectPointers, ModelObjectPointers, IndependentObjectLayerView<ModelObjectPointers, ModelObjectPointers>>
    {
      public string Note;

      public PointersLayer(ModuleInfo module, ModelObjectPointers obj)
        : base(module, obj)
      { }

      private sealed class Formatter : FormatterBase<PointersLayer>
      {
        protected override void Serialize4(PointersLayer value, BinaryWriter writer)
        {
          // BinaryWriter.Write throws on a null string, so Note must be set before serializing.
          writer.Write(value.Note);
        }

        /// <summary>
        /// Module info, layer state and pointers arrive already read by the base formatter chain;
        /// this formatter adds only Note.
        /// </summary>
        protected override PointersLayer Deserialize4(ModuleInfo info, LayerStates states, ModelObjectPointers p, BinaryReader reader)
        {
          return new PointersLayer(info, p) { Note = reader.ReadString() };
        }
      }
    }

    #endregion

    private static EditableMessageList<int> ActionMessages(ActionManager manager, int action)
    {
      // Editable message list for one action key in the action-message storage of this run.
      return manager.Storages.GetStorage<int, EditableMessageList<int>, MessageList, IMessageList, MessageList>(StorageInfos.ActionMessages).GetEditable(action);
    }

    private static ManageStorage<int, ScriptLocation, ScriptLocation, ScriptLocation, EditableObject<ScriptLocation>> Scripts(ActionManager manager)
    {
      return manager.Storages.GetStorage<int, EditableObject<ScriptLocation>, ScriptLocation, ScriptLocation, ScriptLocation>(StorageInfos.ScriptLocations);
    }

    private static ManageStorage<int, Condition<Divisor>, Condition<Divisor>, Condition<Divisor>, EditableObject<Condition<Divisor>>> SpecConditions(ActionManager manager)
    {
      return manager.Storages.GetStorage<int, EditableObject<Condition<Divisor>>, Condition<Divisor>, Condition<Divisor>, Condition<Divisor>>(StorageInfos.SpecConditions);
    }

    private static string[] Texts(IMessageContainer<int> messages, int key)
    {
      IMessageList list;
      // Returns null when the key is absent, so an assertion can tell a missing key from an empty
      // list.
      return messages.TryGetValue(key, out list) ? list.Select(m => m.Text).ToArray() : null;
    }

    [Fact]
    public void ModulesRunIntoAnOnion()
    {
      var container = new OnionContainer();
      var path = new SearchLevels<string>(0, new SearchLevel<string>("dbo.T", 1));
      var action = new CommentActionEdit(new ActionInfo(-6, "Comment"));
      var first = new FirstModule();
      Assert.True(first.HasOptions);
      Assert.Equal(ModuleStates.DefaultInitialized, first.State);
      first.Process = (callback, manager) =>
      {
        // The first module starts on an empty container, so no actions exist yet.
        Assert.Empty(manager.NewActions);
        manager.NewActions.Add(action);
        ActionMessages(manager, 1).Add(new Message("first"));
        manager.Storages.GetStorage<SearchLevels<string>, EditableMessageList<SearchLevels<string>>, MessageList, IMessageList, MessageList>(StorageInfos.ObjectMessages)
          .GetEditable(path).Add(new Message("object"));
        Scripts(manager).GetEditable(1).Value = new ScriptLocation("a.sql", 0, 10);
        SpecConditions(manager).GetEditable(4).Value = Condition<Divisor>.Full;
      };
      first.Run(container);
      Assert.Equal(ModuleStates.Completed, first.State);

      var second = new SecondModule();
      Assert.False(second.HasOptions);
      second.Process = (callback, manager) =>
      {
        // SecondModule may not add actions, so it gets no new-action list, only the actions of
        // earlier layers.
        Assert.Null(manager.NewActions);
        Assert.Same(action, manager.PreviousActions.Single());
        var previous = ActionMessages(manager, 1);
        // Previous holds the text from the lower layer; the Add below stacks a second message on
        // the same key.
        Assert.Equal("first", previous.Previous.Single().Text);
        previous.Add(new Message("second"));
        ActionMessages(manager, 2).Add(new Message("second"));
        var script = Scripts(manager).GetEditable(1);
        Assert.Equal("a.sql", script.Value.FileName);
        Scripts(manager).GetEditable(2).Value = new ScriptLocation("b.sql", 5, 1);
        var condition = SpecConditions(manager).GetEditable(4);
        Assert.Same(Condition<Divisor>.Full, condition.Value);
        // SecondModule lacks AllowAddSpecConditions, and the test expects a write to the inherited
        // condition to throw.
        Assert.Throws<InvalidOperationException>(() => condition.Value = null);
      };
      second.Run(new CallBack(), container);
      Assert.Equal(ModuleStates.Completed, second.State);
      Assert.Equal(new[] { FirstModule.ModuleInfo, SecondModule.ModuleInfo }, container.Modules.Select(m => m.Info));

      var messages = container.GetHigherLayerView(OnionInfos.ActionMessages).Value;
      Assert.Equal(2, messages.Count);
      // Merged view: key 1 holds the first module's message followed by the second's.
      Assert.Equal(new[] { "first", "second" }, Texts(messages, 1));
      Assert.Equal(new[] { "second" }, Texts(messages, 2));
      Assert.Equal(new[] { 1, 2 }, messages.Select(p => p.Key));
      IMessageList objectMessages;
      Assert.True(container.GetHigherLayerView(OnionInfos.ObjectMessages).Value
        .TryGetValue(new SearchLevels<string>(0, new SearchLevel<string>("dbo.T", 1)), out objectMessages));
      Assert.Equal("object", objectMessages.Single().Text);

      var scripts = container.GetHigherLayerView(OnionInfos.ScriptContainer).Value;
      ScriptLocation location;
      // The merged script view exposes key 2 but not key 1, although the first module set key 1.
      Assert.False(scripts.TryGetValue(1, out location));
      Assert.True(scripts.TryGetValue(2, out location));
      Assert.Equal(5, location.Position);
      Assert.Same(action, container.GetHigherLayerView(OnionInfos.Actions).Value.Single());
      Assert.Equal(1, container.GetHigherLayerView(OnionInfos.SpecConditions).Value.Count);

      second.Layers.GetLayer(OnionInfos.ActionMessages).State = LayerStates.Disabled;
      // With the second module's message layer disabled, the merged view falls back to the first
      // module's text only.
      Assert.Equal(new[] { "first" }, Texts(container.GetHigherLayerView(OnionInfos.ActionMessages).Value, 1));

      first.Options.Set(CommonOptions.Script.ObjectToAction.IncludePropertyDefaults, true);
      first.Process = (callback, manager) =>
      {
        // On a rerun the first module's own earlier action comes back as a new action.
        Assert.Same(action, manager.NewActions.Single());
        first.Process = (cb, m) => { };
        // A module that is already running rejects a nested Run with ApplicationException.
        Assert.Throws<ApplicationException>(() => first.Run(container));
      };
      first.RunAsync(container);
      Assert.Equal(ModuleStates.Running, first.StateWhileRunning);
      // The assertions expect the run to be complete when RunAsync returns.
      Assert.Equal(ModuleStates.Completed, first.State);
      // The rerun adds another module entry rather than replacing the first one.
      Assert.Equal(3, container.Modules.Count);
      // An onion info that no layer registers yields a null view.
      Assert.Null(container.GetHigherLayerView(new OnionInfo<IMessageContainer<int>>("Unused")));
    }

    [Fact]
    public void AbortedOrFailedRunsAddNoLayers()
    {
      var container = new OnionContainer();
      var module = new SecondModule();
      var callback = new CallBack();
      module.Process = (cb, manager) => ((CallBack)cb).Abort();
      module.Run(callback, container);
      // Abort inside the process ends the callback and marks the module Canceled.
      Assert.Equal(ModuleStates.Canceled, module.State);
      Assert.True(callback.IsEnded);

      module.Process = (cb, manager) => { throw new FormatException("bad"); };
      // The failure is wrapped, with the original exception kept as InnerException.
      var exception = Assert.Throws<CallStackSaverException>(() => module.Run(container));
      Assert.IsType<FormatException>(exception.InnerException);
      Assert.Equal(ModuleStates.ExceptionOccurred, module.State);
      // Neither the aborted run nor the failed run added a module to the container.
      Assert.Empty(container.Modules);

      module.Process = (cb, manager) => { };
      module.Run(container);
      Assert.Equal(ModuleStates.Completed, module.State);
      // A run that adds no messages still yields an empty view, not null.
      Assert.Equal(0, container.GetHigherLayerView(OnionInfos.ActionMessages).Value.Count);
    }

    private static T RoundTrip<T>(T value)
    {
      var formatter = Formatters.GetFormatter<T>();
      using (var stream = new MemoryStream())
      {
        formatter.SerializeTo(value, new BinaryWriter(stream));
        // The stream is rewound so the reader starts at the first written byte.
        stream.Position = 0;
        return formatter.DeserializeFrom(new BinaryReader(stream));
      }
    }

    [Fact]
    public void ModelObjectPointersGoThroughTheirFormatter()
    {
      // long.MaxValue checks that the full range of the dependency pointer survives the round
      // trip.
      var pointers = new ModelObjectPointers(1, 2, 3).ChangeAboveDependPointer(long.MaxValue);
      var read = RoundTrip(pointers);

      Assert.Equal(pointers, read);
    }

    [Fact]
    public void ObjectLayerGoesThroughItsFormatterChain()
    {
      var layer = new PointersLayer(FirstModule.ModuleInfo, new ModelObjectPointers(7, 8, 9)) { Note = "note", State = LayerStates.Disabled };

      var read = RoundTrip(layer);

      Assert.Same(FirstModule.ModuleInfo, read.Module);
      Assert.Equal(LayerStates.Disabled, read.State);
      Assert.Equal("note", read.Note);
      // The layer's object, read back through its view, equals the original pointers.
      Assert.Equal(layer.Obj, read.GetView(null).Value);
    }
  }
}
