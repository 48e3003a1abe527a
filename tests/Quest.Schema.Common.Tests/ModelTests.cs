/*
 * Tests the comparison view managers, the object script generators, dependency folding and direct
 * links over small in-memory models. Objects are keyed by search-level paths built with P from
 * name and type index pairs. Model, PairModel and MultiModel turn their paths into a tree, wrap it
 * in a TreeView whose controller computes each node's content from its path, and compare object
 * scripts to get a status. The static constructor first registers the platform's schema and viewer
 * services, which the managers use to resolve names, scripts and the default dependencies
 * template. The tests then check node names, statuses, selection counts and scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Model;
using Quest.Schema.Common.Model.ScriptGenerators;
using Quest.Schema.Common.Tree.Base;
using Quest.Schema.Common.Tree.ObjectTree;
using Quest.Schema.Common.Tree.Viewer;
using Quest.Schema.Common.Types.Model;
using Quest.Shared;
using Xunit;
using static Quest.Schema.Common.Tests.TreeTests;
using TItem = Quest.Schema.Common.Tree.Base.Item<string, Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Tree.ObjectTree.ObjectTreeContent>;

namespace Quest.Schema.Common.Tests
{
  public class ModelTests
  {
    // The caller's part: platform services, loaded models (objects with scripts and dependencies, trees and views
    // with their content controllers), a pair and a multi-pair model comparing them.
    private const ProviderPlatforms Platform = ProviderPlatforms.SybaseASE;
    /// <summary>
    /// Source models use V15 and targets V16; because scripts end with " -- " and the version, a
    /// test can tell which divisor a script was made for.
    /// </summary>
    private static readonly Divisor V15 = new Divisor(Platform, new Version(15, 0));
    private static readonly Divisor V16 = new Divisor(Platform, new Version(16, 0));
    /// <summary>
    /// Gives the ItemType of a type index when tree items are added.
    /// </summary>
    private static readonly ITreeSet Set = CreateTypeSet();
    /// <summary>
    /// Assigned to the managers as their view template, and at one point as the dependencies
    /// template.
    /// </summary>
    private static readonly TreeViewTemplate Template = new TreeViewTemplate(
      new TemplateSettings(new SortingSettings(SortDirections.Up, SortDirections.Up, FolderPositions.Before)), new[]
      {
        new TemplateItem(S, new[] { new ItemsIndex(Tables.Index) }, new int[0], new TemplateFolder[0]),
      });
    /// <summary>
    /// Same settings as Template, but its item's index also carries T; it is registered as the
    /// platform's default, which is why a dependencies view gets it while none is set.
    /// </summary>
    private static readonly TreeViewTemplate Depends = new TreeViewTemplate(Template.DefaultSettings, new[]
      {
        new TemplateItem(S, new[] { new ItemsIndex(Tables.Index, T) }, new int[0], new TemplateFolder[0]),
      });

    public sealed class Localizer : ISearchLevelsLocalizer
    {
      /// <summary>
      /// Joins the indexes of all levels with dots, so the path dbo, A gives "dbo.A"; every node
      /// name the tests assert comes from here.
      /// </summary>
      public string GetName(SearchLevels<string> levels) => string.Join(".", levels.Select(l => l.Index));
    }

    public sealed class AseSchemaService : SchemaService
    {
      public override ISearchLevelsLocalizer SearchLevelsNameResolver => new Localizer();

      /// <summary>
      /// Appends the divisor's version to the object's own script, so A at V15 gives "create table
      /// A -- 15.0".
      /// </summary>
      public override string GetObjectScript(IPropertyHolder holder, Divisor divisor)
      {
        return ((Obj)holder).Script + " -- " + divisor.Version;
      }
    }

    static ModelTests()
    {
      // Runs once, before the class is first used, so every test sees both services registered.
      GlobalServices.Register(Platform, new AseSchemaService());
      GlobalServices.Register(Platform, new SchemaViewerService(new DefaultTreeViewTemplates(Depends)));
    }

    /// <summary>
    /// Reads alternating name and type index arguments into one level per pair: P("dbo", S, "A", T)
    /// has two levels, the last named "A" with type T.
    /// </summary>
    public static SearchLevels<string> P(params object[] path)
    {
      var levels = new SearchLevels<string>(path.Length / 2, 2);
      for (int i = 0; i < path.Length; i += 2) levels.Add(new SearchLevel<string>((string)path[i], (int)path[i + 1]));
      return levels;
    }

    /// <summary>
    /// A path one level below the "dbo" level, the depth the tests query as tree level 2.
    /// </summary>
    private static SearchLevels<string> D(string name, int type)
    {
      return P("dbo", S, name, type);
    }

    /// <summary>
    /// A strict descendant at any depth: the path is longer and starts with the parent's levels, so
    /// dbo.A.c1 is under dbo, but dbo is not under itself.
    /// </summary>
    private static bool IsUnder(SearchLevels<string> path, SearchLevels<string> parent)
    {
      return path.Count > parent.Count && path.Take(parent.Count).SequenceEqual(parent);
    }

    // A tree of the paths; the first schema is the current item of level 2.
    private static Tree<string, ItemType, ObjectTreeContent> BuildTree(IEnumerable<SearchLevels<string>> paths)
    {
      var tree = new Tree<string, ItemType, ObjectTreeContent>((ItemType)Set[R], CollectionComparer<string>.Default);
      // Distinct drops the repeats that unions can bring, and ordering by length adds every parent
      // before its children, so FindObjectInTree can find the parent.
      foreach (var path in paths.Distinct().OrderBy(p => p.Count))
      {
        var parent = path.Count == 1 ? tree : tree.FindObjectInTree(path.GetParentLevels());
        var item = tree.Add(path.LastLevel.Index, (ItemType)Set[path.LastLevelTypeIndex], parent, new ObjectTreeContent());
        // Only the first single-level path becomes the current item for tree level 2, which is the
        // node the tests later get with GetNode(2).
        if (path.Count == 1 && !tree.CheckCurrentForTreeLevel(2)) tree.SetCurrent(item);
      }
      return tree;
    }

    private sealed class Names : NodeNameGenerator<string, ItemType, ObjectTreeContent>
    {
      private readonly ISearchLevelsLocalizer m_localizer;
      public Names(ISearchLevelsLocalizer localizer) { m_localizer = localizer; }
      /// <summary>
      /// Names a node by localizing its item's search levels.
      /// </summary>
      public override string GenerateName(TItem item) => m_localizer.GetName(item.GetSearchLevels());
    }

    // Contents of a view: TContent from the path of the item (folders are not used by these templates).
    private sealed class Controller<TContent, TOverview> : TreeViewContentNodeControllerBase<string, ItemType, ObjectTreeContent, TContent, TOverview>
      where TContent : ViewNodeContent where TOverview : ViewNodeOverviewContent
    {
      private readonly Func<SearchLevels<string>, object, TContent> m_content;
      private readonly Func<SearchLevels<string>, TOverview> m_overview;

      public Controller(Func<SearchLevels<string>, object, TContent> content, Func<SearchLevels<string>, TOverview> overview)
      {
        m_content = content; m_overview = overview;
      }

      /// <summary>
      /// Item content comes from the item's path and the view's Argument, through which MultiModel
      /// receives the real index of the shown target; folder content uses the parent item's path.
      /// </summary>
      public override TContent GetItemContent(TItem item, SearchLevels<string> itemSearchLevels, SearchLevels<string> parent, byte customLoad) => m_content(itemSearchLevels, Argument);
      public override TContent GetFolderContent(TItem parentItem, TemplateFolder folder, ContentGenerationContext<string, ItemType, ObjectTreeContent> context) => m_content(parentItem.GetSearchLevels(), Argument);
      public override TOverview GetItemOverviewContent(TItem item) => m_overview(item.GetSearchLevels());
      /// <summary>
      /// Folder overviews get a null path, because these templates use no folders.
      /// </summary>
      public override TOverview GetFolderOverviewContent(TItem parentItem, TemplateFolder folder, ContentGenerationContext<string, ItemType, ObjectTreeContent> context) => m_overview(null);
    }

    private static ITreeView<string, TContent, TOverview> View<TContent, TOverview>(IEnumerable<SearchLevels<string>> paths, ISearchLevelsLocalizer localizer,
      Func<SearchLevels<string>, object, TContent> content, Func<SearchLevels<string>, TOverview> overview)
      where TContent : ViewNodeContent where TOverview : ViewNodeOverviewContent
    {
      return new TreeView<string, ItemType, ObjectTreeContent, TContent, TOverview>(BuildTree(paths), new Controller<TContent, TOverview>(content, overview), new Names(localizer));
    }

    public sealed class Obj : IModelObject
    {
      public readonly SearchLevels<string> Levels;
      public readonly string Script;
      /// <summary>
      /// Filled by Model.Add when the parent path is already present; the dependency lists are
      /// filled directly by the dependency test.
      /// </summary>
      public readonly List<Obj> Children = new List<Obj>();
      public readonly List<Dependency> UsedBy = new List<Dependency>(), Uses = new List<Dependency>();

      public Obj(SearchLevels<string> levels, string script) { Levels = levels; Script = script; }

      public string Name => Levels.LastLevel.Index;
      public int TypeIndex => Levels.LastLevelTypeIndex;
      /// <summary>
      /// These objects report no parent, no properties and no broken or fake state, and resolving
      /// levels only casts them to the string form.
      /// </summary>
      public IPropertyHolder Parent => null;
      public int ParentTypeIndex => 0;
      public bool IsBroken => false;
      public bool IsFake => false;
      public IPropertyCollection Properties => null;
      public SearchLevels<string> ResolveLevels(SearchLevels levels) => (SearchLevels<string>)levels;
      public SearchLevels<string> ResolveLevelsToStrong(SearchLevels levels) => (SearchLevels<string>)levels;
      public SearchLevels<string> GetSearchLevels() => Levels;
      public IEnumerable<IPropertyHolder> GetChildren() => Children;
      /// <summary>
      /// Keeps the children whose type index is one of the filters.
      /// </summary>
      public IEnumerable<IPropertyHolder> GetChildren(params int[] filters) => Children.Where(c => filters.Contains(c.TypeIndex));
      public IEnumerable<Dependency> GetUsedByDepends() => UsedBy;
      public IEnumerable<Dependency> GetUsesDepends() => Uses;
    }

    public sealed class Model : ISingleModel
    {
      /// <summary>
      /// Keyed by path, so lookups with newly built D(...) paths depend on the equality of
      /// SearchLevels.
      /// </summary>
      public readonly Dictionary<SearchLevels<string>, Obj> Objects = new Dictionary<SearchLevels<string>, Obj>();

      public Model(Divisor divisor, string name) { Divisor = divisor; FriendlyName = new FriendlyName(name); }

      public Divisor Divisor { get; private set; }
      public FriendlyName FriendlyName { get; private set; }

      /// <summary>
      /// Dictionary.Add throws ArgumentException for a path already present, and the child link is
      /// made only if the parent was added first, so models are built top-down.
      /// </summary>
      public Obj Add(string script, params object[] path)
      {
        var obj = new Obj(P(path), script);
        Objects.Add(obj.Levels, obj);
        Obj parent;
        if (obj.Levels.Count > 1 && Objects.TryGetValue(obj.Levels.GetParentLevels(), out parent)) parent.Children.Add(obj);
        return obj;
      }

      public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver)
      {
        // Node content depends only on the type index; the overview wraps the object at the path,
        // or null where there is none.
        return View(Objects.Keys, nameResolver, (p, a) => new ModelTreeViewNodeContent(p.LastLevelTypeIndex), p => new ModelTreeViewNodeOverviewContent(GetObject(p)));
      }

      public IModelObject GetObject(SearchLevels<string> levels) { Obj obj; return Objects.TryGetValue(levels, out obj) ? obj : null; }
      /// <summary>
      /// Only paths ending in type C count as children.
      /// </summary>
      public bool IsChild(SearchLevels<string> levels) => levels.LastLevelTypeIndex == C;
    }

    public sealed class PairObj : IPairModelObject
    {
      /// <summary>
      /// Every compared path, handed on to each child so that it can find its own children.
      /// </summary>
      private readonly IEnumerable<SearchLevels<string>> m_paths;
      private readonly SearchLevels<string> m_levels;
      private readonly ISingleModel m_source, m_target;

      public PairObj(ISingleModel source, ISingleModel target, SearchLevels<string> levels, IEnumerable<SearchLevels<string>> paths)
      {
        m_source = source; m_target = target; m_levels = levels; m_paths = paths;
      }

      /// <summary>
      /// Looked up on each access; null when that side lacks the path.
      /// </summary>
      public IPropertyHolder Source => m_source.GetObject(m_levels);
      public IPropertyHolder Target => m_target.GetObject(m_levels);
      public SearchLevels<string> GetSearchLevels() => m_levels;

      public IEnumerable<IPairModelObject> GetChildren(params int[] types)
      {
        // Yields descendants at any depth, not only direct ones, whose last type index is among
        // the types, and shares the same models and paths with them.
        return m_paths.Where(p => IsUnder(p, m_levels) && types.Contains(p.LastLevelTypeIndex)).Select(p => new PairObj(m_source, m_target, p, m_paths));
      }
    }

    /// <summary>
    /// Neither side has the path gives None, only the target gives Deleted, only the source gives
    /// New, and both give Equal or Updated by exact script match; "create table A" against "create
    /// table A2" is Updated.
    /// </summary>
    private static CompareStatuses Compare(ISingleModel source, ISingleModel target, SearchLevels<string> levels)
    {
      Obj src = (Obj)source.GetObject(levels), tgt = (Obj)target.GetObject(levels);
      if (src == null) return tgt == null ? CompareStatuses.None : CompareStatuses.Deleted;
      return tgt == null ? CompareStatuses.New : src.Script == tgt.Script ? CompareStatuses.Equal : CompareStatuses.Updated;
    }

    // Deleted objects are not synchronized unless the user asks.
    public sealed class PairModel : ISinglePairModel
    {
      /// <summary>
      /// The union of both key sets with duplicates removed, source paths first.
      /// </summary>
      private readonly SearchLevels<string>[] m_paths;

      public PairModel(Model source, Model target)
      {
        Source = source; Target = target;
        m_paths = source.Objects.Keys.Union(target.Objects.Keys).ToArray();
      }

      public ISingleModel Source { get; private set; }
      public ISingleModel Target { get; private set; }

      public ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver)
      {
        return View(m_paths, nameResolver, (p, a) =>
        {
          var status = Compare(Source, Target, p);
          // Deleted nodes get SyncStatuses.Empty and cannot be checked; every other status gets
          // Sync and is checkable.
          return new PairModelTreeViewNodeContent(status, status == CompareStatuses.Deleted ? SyncStatuses.Empty : SyncStatuses.Sync, status != CompareStatuses.Deleted);
        }, p => new PairModelTreeViewNodeOverviewContent(Source.GetObject(p), Target.GetObject(p)));
      }

      /// <summary>
      /// Level 2 maps to the first path with one level (dbo here); First throws
      /// InvalidOperationException if there is none.
      /// </summary>
      public IPairModelObject GetObject(byte treeLevel) => new PairObj(Source, Target, m_paths.First(p => p.Count == treeLevel - 1), m_paths);
      /// <summary>
      /// Returns null for a path that neither side has.
      /// </summary>
      public IPairModelObject FindObject(SearchLevels<string> levels) => m_paths.Contains(levels) ? new PairObj(Source, Target, levels, m_paths) : null;
    }

    // Targets that failed to load (null) have no valid index. A node's status is the one of all targets (Unknown if they disagree);
    // its sync status is the one of the shown target (the view's content argument).
    public sealed class MultiModel : IMultiPairModel
    {
      /// <summary>
      /// A target that failed to load is null here and keeps its position, so real indexes stay
      /// stable.
      /// </summary>
      public readonly Model[] Targets;
      private readonly SearchLevels<string>[] m_paths;

      public MultiModel(Model source, params Model[] targets)
      {
        Source = source; Targets = targets;
        // Null targets are skipped so that Union is never called on them; the paths are the
        // source's keys plus every loaded target's keys.
        m_paths = targets.Where(t => t != null).Aggregate((IEnumerable<SearchLevels<string>>)source.Objects.Keys, (all, t) => all.Union(t.Objects.Keys)).ToArray();
      }

      /// <summary>
      /// Recomputed on each access; for targets (prod, null, test) it gives [0, 2].
      /// </summary>
      private int[] Valid => Enumerable.Range(0, Targets.Length).Where(i => Targets[i] != null).ToArray();

      public ISingleModel Source { get; private set; }
      public ISingleModel GetTarget(int realTargetIndex) => Targets[realTargetIndex];

      public ITreeView<string, MultiPairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver)
      {
        return View(m_paths, nameResolver, (p, a) =>
        {
          // Statuses are taken over the valid targets only, while the content argument indexes
          // Targets directly as a real index.
          var statuses = Valid.Select(i => Compare(Source, Targets[i], p)).ToArray();
          var shown = Compare(Source, Targets[(int)a], p);
          // The shown target alone drives syncing: New gives Synchronized, Deleted gives
          // NotSynchronized and any other status gives N_A; only Synchronized nodes are checkable.
          var sync = shown == CompareStatuses.New ? SyncStatuses.Synchronized : shown == CompareStatuses.Deleted ? SyncStatuses.NotSynchronized : SyncStatuses.N_A;
          // One status when all valid targets agree, otherwise Unknown: V is Equal against prod
          // and New against test, so it is Unknown, while Y is Updated against both.
          return new MultiPairModelTreeViewNodeContent(statuses.Distinct().Count() == 1 ? statuses[0] : CompareStatuses.Unknown, sync, sync == SyncStatuses.Synchronized, statuses);
        }, p => new PairModelTreeViewNodeOverviewContent(Source.GetObject(p), null));
      }

      /// <summary>
      /// Maps a valid index to a real one, giving -1 when out of range; 1 maps to 2 when the target
      /// at 1 is null.
      /// </summary>
      public int GetRealTargetIndex(int validTargetIndex) => validTargetIndex >= 0 && validTargetIndex < Valid.Length ? Valid[validTargetIndex] : -1;
      public StorageDescriptor GetValidTargetDescriptor(int validTargetIndex) => GetValidTargetDescriptors()[validTargetIndex];
      /// <summary>
      /// Each descriptor carries the real index and the target's name, giving "0:prod" and
      /// "2:test".
      /// </summary>
      public StorageDescriptor[] GetValidTargetDescriptors() => Valid.Select(i => new StorageDescriptor(new StorageIndex(i), Targets[i].FriendlyName)).ToArray();
      /// <summary>
      /// Pairs the source with the first valid target.
      /// </summary>
      public IPairModelObject GetObject(byte treeLevel) => new PairObj(Source, Targets[Valid[0]], m_paths.First(p => p.Count == treeLevel - 1), m_paths);
    }

    /// <summary>
    /// The "dev" model at V15 with the paths dbo, dbo.A, dbo.A.c1 and dbo.V.
    /// </summary>
    private static Model Source()
    {
      var m = new Model(V15, "dev");
      m.Add("create schema", "dbo", S);
      m.Add("create table A", "dbo", S, "A", T);
      m.Add("c1 int", "dbo", S, "A", T, "c1", C);
      m.Add("create view V", "dbo", S, "V", V);
      return m;
    }

    /// <summary>
    /// A V16 model with only dbo and dbo.A, whose script each test chooses, so that A compares as
    /// Equal or Updated.
    /// </summary>
    private static Model Target(string name, string tableScript)
    {
      var m = new Model(V16, name);
      m.Add("create schema", "dbo", S);
      m.Add(tableScript, "dbo", S, "A", T);
      return m;
    }

    private static string Row<TContent>(SelectedRowObject<TContent> row) where TContent : PairModelTreeViewNodeContent
    {
      return row.Content.Name + ":" + row.Content.Status + ":" + row.Content.SyncStatus;
    }

    private static string Count(PairObjectCounter counter)
    {
      // Reads as sync/no-sync/selected, for example "1/0/1".
      return counter.Sync + "/" + counter.NoSync + "/" + counter.Selected;
    }

    [Fact]
    public void SinglePairViewManagerShowsTheComparison()
    {
      // Against "prod", A is Updated (A2), B is New, E is Equal, V is Updated (V2) and W is
      // Deleted.
      var source = Source();
      source.Add("create table B", "dbo", S, "B", T);
      source.Add("create table E", "dbo", S, "E", T);
      var target = Target("prod", "create table A2");
      target.Add("create table E", "dbo", S, "E", T);
      target.Add("create view W", "dbo", S, "W", V);
      target.Add("create view V2", "dbo", S, "V", V);
      var mgr = new SinglePairModelViewManager(new PairModel(source, target), Platform);
      mgr.Template = Template;
      Assert.Same(Template, mgr.Template);
      Assert.Equal(Platform, mgr.Platform);
      Assert.Equal("dev>prod", mgr.SourceFriendlyName + ">" + mgr.TargetFriendlyName);

      var view = mgr.GetTreeView();
      Assert.Equal(new[] { "dbo.A", "dbo.B", "dbo.E", "dbo.V", "dbo.W" }, view.GetItems(view.GetNode(2), true).Select(n => view.GetContent(n).Name));
      Assert.Equal(new[] { "dbo.A:Updated:Synchronized", "dbo.B:New:Synchronized", "dbo.E:Equal:Synchronized", "dbo.V:Updated:Synchronized", "dbo.W:Deleted:NotSynchronized" },
        mgr.GetObjects(2).Select(Row));

      var selected = mgr.GetAllSelectedObjects(2);
      // Four are selected: every node except W, the Deleted one that PairModel marks as not
      // checkable.
      Assert.Equal(4, selected.Count);
      Assert.True(selected.Contains(D("B", T)) && !selected.Contains(D("W", V)));
      // The listed type indexes are left out. With V excluded, only B counts under New and only A
      // under Updated, each synchronized and selected, giving 1/0/1; W and V drop out, and Equal
      // has no entry.
      var overview = mgr.GetOverview(new[] { V }, 2);
      Assert.Equal(new[] { CompareStatuses.None, CompareStatuses.New, CompareStatuses.Deleted, CompareStatuses.Updated }, overview.Keys);
      Assert.Equal(new[] { "0/0/0", "1/0/1", "0/0/0", "1/0/1" }, overview.Values.Select(Count));
      var onlyB = new SelectedObjectCollection();
      onlyB.Add(new SelectedObject(D("B", T)));
      // With only B selected and nothing excluded, New is B (1/0/1), Deleted is W (0/1/0) and
      // Updated is A and V, both synchronized but unselected (2/0/0).
      Assert.Equal(new[] { "0/0/0", "1/0/1", "0/1/0", "2/0/0" }, mgr.GetOverview(onlyB, new int[0], 2).Values.Select(Count));

      TreeViewNode<string> node;
      Assert.True(mgr.TryGetNode(D("W", V), out node));
      // W has a node but cannot be checked; a null node returns false rather than throwing, and an
      // unknown path finds no node.
      Assert.False(mgr.CanCheckNode(node));
      Assert.True(mgr.TryGetNode(D("A", T), out node) && mgr.CanCheckNode(node));
      Assert.False(mgr.CanCheckNode(null));
      Assert.False(mgr.TryGetNode(D("X", T), out node));
      // The children of type T at tree level 2, in the order the paths were added.
      Assert.Equal(new[] { D("A", T), D("B", T), D("E", T) }, mgr.GetChildren(2, T));

      string src, tgt;
      mgr.GetObjectScripts(D("A", T), out src, out tgt);
      // Each side is scripted at its own model's divisor, 15.0 for the source and 16.0 for the
      // target; a side without the object adds nothing to the text.
      Assert.Equal("create table A -- 15.0|create table A2 -- 16.0", src + "|" + tgt);
      mgr.GetObjectScripts(D("W", V), out src, out tgt);
      Assert.Equal("|create view W -- 16.0", src + "|" + tgt);
      Assert.Throws<ArgumentNullException>(() => mgr.GetObjectScripts(null, out src, out tgt));

      // the views of each side; the dependencies views get the platform's default template unless one is set
      Assert.False(mgr.GetSourceView().IsInitialized);
      var depends = mgr.GetSourceDependenciesView(Platform);
      Assert.Same(Depends, depends.Template);
      // The source's dependencies view lists dbo.A, dbo.B and dbo.E at level 2, and not dbo.V.
      Assert.Equal(new[] { "dbo.A", "dbo.B", "dbo.E" }, depends.GetItems(depends.GetNode(2), false).Select(n => depends.GetContent(n).Name));
      // Once a dependencies template is set, it replaces the registered default.
      mgr.DependenciesTemplate = Template;
      var targetView = mgr.GetTargetDependenciesView(Platform);
      Assert.Same(Template, targetView.Template);
      Assert.Equal(new[] { "dbo.A", "dbo.E", "dbo.V", "dbo.W" }, targetView.GetItems(targetView.GetNode(2), true).Select(n => targetView.GetContent(n).Name));
    }

    [Fact]
    public void MultiPairViewManagerShowsOneTargetAtATime()
    {
      // Against prod, A and V are Equal, W is None, and X and Y are Updated. Against test, A is
      // Equal, V and X are New, W is Deleted and Y is Updated. The null target in the middle takes
      // no part.
      var source = Source();
      var t0 = Target("prod", "create table A");
      t0.Add("create view V", "dbo", S, "V", V);
      var t2 = Target("test", "create table A");
      t2.Add("create view W", "dbo", S, "W", V);
      source.Add("create table X", "dbo", S, "X", T);
      t0.Add("create table X0", "dbo", S, "X", T);
      source.Add("create table Y", "dbo", S, "Y", T);
      t0.Add("create table Y0", "dbo", S, "Y", T);
      t2.Add("create table Y2", "dbo", S, "Y", T);
      IMultiPairModelViewManager mgr = new MultiPairModelViewManager(new MultiModel(source, t0, null, t2), Platform);
      mgr.Template = Template;
      Assert.Equal(new[] { "0:prod", "2:test" }, mgr.GetTargetDescriptors().Select(d => d.Index + ":" + d.FriendlyName));
      Assert.Equal(0, mgr.TargetIndex);
      Assert.Equal("dev>prod", mgr.SourceFriendlyName + ">" + mgr.TargetFriendlyName);

      // With prod shown, no status is New or Deleted, so every sync status is N_A.
      Assert.Equal(new[] { "dbo.A:Equal:N_A", "dbo.V:Unknown:N_A", "dbo.W:Unknown:N_A", "dbo.X:Unknown:N_A", "dbo.Y:Updated:N_A" }, mgr.GetObjects(2).Select(Row));
      Assert.Equal(new[] { "0/1/0", "0/0/0", "0/0/0", "0/3/0" }, mgr.GetOverview(new int[0], 2).Values.Select(Count));
      var multi = mgr.GetMultiOverview(null, new int[0], 2);
      // Keys are the real indexes 0 and 2, skipping the null target; with no selection every count
      // is 0/0/0.
      Assert.Equal(new[] { new StorageIndex(0), new StorageIndex(2) }, multi.Keys);
      Assert.True(multi.Values.All(o => o.Values.All(c => Count(c) == "0/0/0")));
      string src, tgt;
      mgr.GetObjectScripts(D("A", T), out src, out tgt);
      Assert.Equal("create table A -- 15.0|create table A -- 16.0", src + "|" + tgt);

      // the second valid target is the third one: the view, the scripts and the name follow it
      mgr.TargetIndex = 1;
      Assert.Equal("test", mgr.TargetFriendlyName.Name);
      // Against test, V and X are New and become Synchronized, and W is Deleted and becomes
      // NotSynchronized; the combined status column does not change.
      Assert.Equal(new[] { "dbo.A:Equal:N_A", "dbo.V:Unknown:Synchronized", "dbo.W:Unknown:NotSynchronized", "dbo.X:Unknown:Synchronized", "dbo.Y:Updated:N_A" }, mgr.GetObjects(2).Select(Row));
      Assert.Equal(new[] { "0/1/0", "0/0/0", "0/0/0", "2/1/2" }, mgr.GetOverview(new int[0], 2).Values.Select(Count));
      // The selection now holds test's checked nodes, V and X, which count as New 2/0/2 under
      // target 2, with W as Deleted 0/1/0.
      multi = mgr.GetMultiOverview(mgr.GetAllSelectedObjects(2), new int[0], 2);
      Assert.Equal("1/0/1", Count(multi[new StorageIndex(0)][CompareStatuses.Equal]));
      Assert.Equal("2/0/2", Count(multi[new StorageIndex(2)][CompareStatuses.New]));
      Assert.Equal("0/1/0", Count(multi[new StorageIndex(2)][CompareStatuses.Deleted]));
      mgr.GetObjectScripts(D("W", V), out src, out tgt);
      Assert.Equal("|create view W -- 16.0", src + "|" + tgt);
      TreeViewNode<string> node;
      Assert.True(mgr.TryGetNode(D("V", V), out node) && mgr.CanCheckNode(node));
      Assert.Equal("dbo.V", mgr.GetTreeView().GetContent(node).Name);
      // An index past the valid targets leaves no target object, so the target script is null.
      mgr.TargetIndex = 5;
      mgr.GetObjectScripts(D("A", T), out src, out tgt);
      Assert.Null(tgt);
    }

    [Fact]
    public void ObjectScriptGeneratorsScriptTheObjectOfTheirSide()
    {
      Model source = Source();
      // Scripts at the model's own divisor, V15; a path not in the model gives null.
      Assert.Equal("create table A -- 15.0", new ModelObjectScriptGenerator(source).GetScript(D("A", T)));
      Assert.Null(new ModelObjectScriptGenerator(source).GetScript(D("X", T)));

      // the pair generators script their side for the divisor given (the view managers give each side's own)
      var pair = new PairModel(source, Target("prod", "create table A2"));
      // The divisor given wins: the V16 target's A is scripted as "-- 15.0".
      Assert.Equal("create table A2 -- 15.0", new SinglePairTargetModelObjectScriptGenerator(pair, V15).GetScript(D("A", T)));
      Assert.Null(new SinglePairSourceModelObjectScriptGenerator(pair, V15).GetScript(D("X", T)));
    }

    [Fact]
    public void DependenciesAreFoldedIntoStandaloneObjects()
    {
      var m = Source();
      m.Add("create view S", "dbo", S, "S", V);
      Obj a = m.Objects[D("A", T)], c1 = m.Objects[P("dbo", S, "A", T, "c1", C)];
      // In each Dependency the first path is the side that is used and the second is the user; c1
      // is a child of A.
      Dependency viewUsesA = new Dependency(a.Levels, D("V", V)), viewUsesC1 = new Dependency(c1.Levels, D("V", V));
      Dependency procUsesC1 = new Dependency(c1.Levels, D("S", V)), aUsesC1 = new Dependency(c1.Levels, a.Levels);
      Dependency c1UsesType = new Dependency(P("dbo", S, "Ty", T, "u", C), c1.Levels);
      a.UsedBy.Add(viewUsesA);
      c1.UsedBy.AddRange(new[] { viewUsesC1, procUsesC1, aUsesC1 });
      c1.Uses.Add(c1UsesType);

      // With Childrens, the ends that lie on c1 fold up to A: viewUsesC1 merges with viewUsesA
      // into one entry for V, procUsesC1 becomes the entry for S, and c1UsesType's source folds
      // from Ty.u to Ty. aUsesC1 has A at both ends and yields no entry, so three remain.
      var all = new CommonDependencyManager(m).GetDependencies(a.Levels, DependencyModifiers.UsedBy | DependencyModifiers.Uses | DependencyModifiers.Childrens).ToList();
      Assert.Equal(3, all.Count);
      var view = all.Single(d => d.Target.Equals(D("V", V)));
      Assert.Equal(a.Levels, view.Source);
      Assert.Equal(new[] { viewUsesA, viewUsesC1 }, view.Dependencies);
      Assert.Equal(new[] { procUsesC1 }, all.Single(d => d.Target.Equals(D("S", V))).Dependencies);
      var uses = all.Single(d => d.Target.Equals(a.Levels));
      Assert.Equal(D("Ty", T), uses.Source);
      Assert.Equal(new[] { c1UsesType }, uses.Dependencies);

      // Without Childrens, only A's own dependency is returned.
      var own = new CommonDependencyManager(m).GetDependencies(a.Levels, DependencyModifiers.UsedBy).Single();
      Assert.Equal(new[] { viewUsesA }, own.Dependencies);
    }

    [Fact]
    public void DirectLinksGiveItemsAndNegativeLinksForMissedPaths()
    {
      var links = new DirectLinkCollection<string>();
      // Items get indexes from 0 upwards; missed paths get indexes from -1 downwards, and a
      // repeated missed path returns its first index (-1 again).
      Assert.Equal(0, links.Add("A"));
      Assert.Equal(1, links.Add("B"));
      Assert.Equal(-1, links.AddMissed(D("X", T)));
      Assert.Equal(-2, links.AddMissed(D("Y", T)));
      Assert.Equal(-1, links.AddMissed(D("X", T)));
      Assert.Equal("B", links.Get(1));
      Assert.Equal(D("Y", T), links.GetMissed(-2));
      // A negative index gives no item, and an unknown negative index gives no missed path.
      Assert.Null(links.Get(-1));
      Assert.Null(links.GetMissed(-3));
      // Removing slot 0 clears it without shifting the others, so 1 still gives "B".
      links.Remove(0);
      Assert.Null(links.Get(0));
      Assert.Equal("B", links.Get(1));
    }
  }
}
