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
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Model;
using Quest.Schema.Common.Model.ScriptGenerators;
using Quest.Shared;
using Xunit;

namespace Quest.Schema.Common.Tests
{
  public class ModelTests
  {
    // The caller's part: a platform service, loaded models of objects with their scripts and dependencies, a pair and a multi-pair model.
    private const ProviderPlatforms Platform = ProviderPlatforms.SybaseASE;
    private const int TableType = 1, ColumnType = 2, ViewType = 3;
    private static readonly Divisor V15 = new Divisor(Platform, new Version(15, 0));
    private static readonly Divisor V16 = new Divisor(Platform, new Version(16, 0));

    public sealed class Localizer : ISearchLevelsLocalizer
    {
      public string GetName(SearchLevels<string> levels) { return string.Join(".", levels.Select(l => l.Index)); }
    }

    public sealed class AseSchemaService : SchemaService
    {
      public override ISearchLevelsLocalizer SearchLevelsNameResolver { get { return new Localizer(); } }

      public override string GetObjectScript(IPropertyHolder holder, Divisor divisor)
      {
        return ((Obj)holder).Script + " -- " + divisor.Version;
      }
    }

    static ModelTests()
    {
      GlobalServices.Register(Platform, new AseSchemaService());
    }

    public static SearchLevels<string> P(params object[] path)
    {
      var levels = new SearchLevels<string>(path.Length / 2, 1);
      for (int i = 0; i < path.Length; i += 2) levels.Add(new SearchLevel<string>((string)path[i], (int)path[i + 1]));
      return levels;
    }

    public sealed class Obj : IModelObject
    {
      public readonly SearchLevels<string> Levels;
      public readonly string Script;
      public readonly List<Obj> Children = new List<Obj>();
      public readonly List<Dependency> UsedBy = new List<Dependency>(), Uses = new List<Dependency>();

      public Obj(SearchLevels<string> levels, string script) { Levels = levels; Script = script; }

      public string Name { get { return Levels.LastLevel.Index; } }
      public int TypeIndex { get { return Levels.LastLevelTypeIndex; } }
      public IPropertyHolder Parent { get { return null; } }
      public int ParentTypeIndex { get { return 0; } }
      public bool IsBroken { get { return false; } }
      public bool IsFake { get { return false; } }
      public IPropertyCollection Properties { get { return null; } }
      public SearchLevels<string> ResolveLevels(SearchLevels levels) { return (SearchLevels<string>)levels; }
      public SearchLevels<string> ResolveLevelsToStrong(SearchLevels levels) { return (SearchLevels<string>)levels; }
      public SearchLevels<string> GetSearchLevels() { return Levels; }
      public SearchLevels<string> GetStrongSearchLevels() { return Levels; }
      public IEnumerable<IPropertyHolder> GetChildren() { return Children; }
      public IEnumerable<IPropertyHolder> GetChildren(params int[] filters) { return Children.Where(c => filters.Contains(c.TypeIndex)); }
      public IEnumerable<Dependency> GetUsedByDepends() { return UsedBy; }
      public IEnumerable<Dependency> GetUsesDepends() { return Uses; }
    }

    public sealed class Model : ISingleModel
    {
      public readonly Dictionary<SearchLevels<string>, Obj> Objects = new Dictionary<SearchLevels<string>, Obj>();
      public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> View;

      public Model(Divisor divisor, string name) { Divisor = divisor; FriendlyName = new FriendlyName(name); }

      public Divisor Divisor { get; private set; }
      public FriendlyName FriendlyName { get; private set; }

      public Obj Add(string script, params object[] path)
      {
        var obj = new Obj(P(path), script);
        Objects.Add(obj.Levels, obj);
        Obj parent;
        if (obj.Levels.Count > 1 && Objects.TryGetValue(obj.Levels.GetParentLevels(), out parent)) parent.Children.Add(obj);
        return obj;
      }

      public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver) { return View; }
      public IModelObject GetObject(SearchLevels<string> levels) { Obj obj; return Objects.TryGetValue(levels, out obj) ? obj : null; }
      public bool IsChild(SearchLevels<string> levels) { return levels.Count > 1; }
    }

    public sealed class PairObj : IPairModelObject
    {
      private readonly IEnumerable<IPairModelObject> m_children;
      private readonly SearchLevels<string> m_levels;

      public PairObj(SearchLevels<string> levels, IPropertyHolder source, IPropertyHolder target, IEnumerable<IPairModelObject> children)
      {
        m_levels = levels; Source = source; Target = target; m_children = children;
      }

      public IPropertyHolder Source { get; private set; }
      public IPropertyHolder Target { get; private set; }
      public SearchLevels<string> GetSearchLevels() { return m_levels; }

      public IEnumerable<IPairModelObject> GetChildren(params int[] types)
      {
        return m_children.Where(c => types.Contains(c.GetSearchLevels().LastLevelTypeIndex));
      }
    }

    // The pair objects of two models: every path either side has.
    private static PairObj Pair(ISingleModel source, ISingleModel target, SearchLevels<string> levels)
    {
      IPropertyHolder src = source.GetObject(levels), tgt = target.GetObject(levels);
      return src == null && tgt == null ? null : new PairObj(levels, src, tgt, null);
    }

    private static PairObj Root(Model source, Model target)
    {
      var paths = source.Objects.Keys.Union(target.Objects.Keys);
      return new PairObj(new SearchLevels<string>(0, 1), null, null, paths.Select(p => Pair(source, target, p)).ToList());
    }

    public sealed class PairModel : ISinglePairModel
    {
      public ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> View;

      public PairModel(Model source, Model target) { Source = source; Target = target; }

      public ISingleModel Source { get; private set; }
      public ISingleModel Target { get; private set; }
      public ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver) { return View; }
      public IPairModelObject GetObject(byte treeLevel) { return Root((Model)Source, (Model)Target); }
      public IPairModelObject FindObject(SearchLevels<string> levels) { return Pair(Source, Target, levels); }
    }

    // Targets that failed to load (null) have no valid index.
    public sealed class MultiModel : IMultiPairModel
    {
      public readonly Model[] Targets;
      public ITreeView<string, MultiPairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> View;

      public MultiModel(Model source, params Model[] targets) { Source = source; Targets = targets; }

      private int[] Valid { get { return Enumerable.Range(0, Targets.Length).Where(i => Targets[i] != null).ToArray(); } }

      public ISingleModel Source { get; private set; }
      public ISingleModel GetTarget(int realTargetIndex) { return Targets[realTargetIndex]; }
      public ITreeView<string, MultiPairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> GetTreeView(ISearchLevelsLocalizer nameResolver) { return View; }
      public int GetRealTargetIndex(int validTargetIndex) { return validTargetIndex >= 0 && validTargetIndex < Valid.Length ? Valid[validTargetIndex] : -1; }
      public StorageDescriptor GetValidTargetDescriptor(int validTargetIndex) { return GetValidTargetDescriptors()[validTargetIndex]; }
      public StorageDescriptor[] GetValidTargetDescriptors() { return Valid.Select(i => new StorageDescriptor(new StorageIndex(i), Targets[i].FriendlyName)).ToArray(); }
      public IPairModelObject GetObject(byte treeLevel) { return Root((Model)Source, Targets.First(t => t != null)); }
    }

    private static Model Source()
    {
      var m = new Model(V15, "dev");
      m.Add("create table A", "A", TableType);
      m.Add("c1 int", "A", TableType, "c1", ColumnType);
      m.Add("create view V", "V", ViewType);
      return m;
    }

    private static Model Target(string name, string tableScript)
    {
      var m = new Model(V16, name);
      m.Add(tableScript, "A", TableType);
      return m;
    }

    [Fact]
    public void ObjectScriptGeneratorsScriptTheObjectOfTheirSide()
    {
      Model source = Source(), target = Target("prod", "create table A2");
      Assert.Equal("create table A -- 15.0", new ModelObjectScriptGenerator(source).GetScript(P("A", TableType)));
      Assert.Null(new ModelObjectScriptGenerator(source).GetScript(P("X", TableType)));

      var pair = new PairModel(source, target);
      Assert.Equal("create view V -- 15.0", new SinglePairSourceModelObjectScriptGenerator(pair, V15).GetScript(P("V", ViewType)));
      Assert.Null(new SinglePairTargetModelObjectScriptGenerator(pair, V16).GetScript(P("V", ViewType)));
      Assert.Equal("create table A2 -- 15.0", new SinglePairTargetModelObjectScriptGenerator(pair, V15).GetScript(P("A", TableType)));
      Assert.Null(new SinglePairSourceModelObjectScriptGenerator(pair, V15).GetScript(P("X", TableType)));
    }

    [Fact]
    public void MultiPairScriptGeneratorsScriptTheSourceAndTheChosenTarget()
    {
      var multi = new MultiModel(Source(), Target("prod", "create table A0"), null, Target("test", "create table A2"));
      var target = new MultiPairTargetModelObjectScriptGenerator(multi, null);
      Assert.Null(target.GetScript(P("A", TableType)));
      target.TargetIndex = 2;
      Assert.Equal("create table A2 -- 16.0", target.GetScript(P("A", TableType)));
      Assert.Equal("create table A -- 15.0", new MultiPairSourceModelObjectScriptGenerator(multi, V15).GetScript(P("A", TableType)));
      Assert.Equal("create table A -- 16.0", new MultiPairSourceModelObjectScriptGenerator(multi, V16).GetScript(P("A", TableType)));
    }

    [Fact]
    public void DependenciesAreFoldedIntoStandaloneObjects()
    {
      var m = Source();
      m.Add("create proc S", "S", ViewType);
      Obj a = m.Objects[P("A", TableType)], c1 = m.Objects[P("A", TableType, "c1", ColumnType)];
      Dependency viewUsesA = new Dependency(a.Levels, P("V", ViewType)), viewUsesC1 = new Dependency(c1.Levels, P("V", ViewType));
      Dependency procUsesC1 = new Dependency(c1.Levels, P("S", ViewType)), aUsesC1 = new Dependency(c1.Levels, a.Levels);
      Dependency c1UsesType = new Dependency(P("T", 4, "u", 5), c1.Levels);
      a.UsedBy.Add(viewUsesA);
      c1.UsedBy.AddRange(new[] { viewUsesC1, procUsesC1, aUsesC1 });
      c1.Uses.Add(c1UsesType);

      var all = new CommonDependencyManager(m).GetDependencies(a.Levels, DependencyModifiers.UsedBy | DependencyModifiers.Uses | DependencyModifiers.Childrens).ToList();
      Assert.Equal(3, all.Count);
      var view = all.Single(d => d.Target.Equals(P("V", ViewType)));
      Assert.Equal(a.Levels, view.Source);
      Assert.Equal(new[] { viewUsesA, viewUsesC1 }, view.Dependencies);
      Assert.Equal(new[] { procUsesC1 }, all.Single(d => d.Target.Equals(P("S", ViewType))).Dependencies);
      var uses = all.Single(d => d.Target.Equals(a.Levels));
      Assert.Equal(P("T", 4), uses.Source);
      Assert.Equal(new[] { c1UsesType }, uses.Dependencies);

      var own = new CommonDependencyManager(m).GetDependencies(a.Levels, DependencyModifiers.UsedBy).Single();
      Assert.Equal(new[] { viewUsesA }, own.Dependencies);
      Assert.Empty(new CommonDependencyManager(m).GetDependencies(a.Levels, DependencyModifiers.Uses));
    }

    [Fact]
    public void DirectLinksGiveItemsAndNegativeLinksForMissedPaths()
    {
      var links = new DirectLinkCollection<string>();
      Assert.Equal(0, links.Add("A"));
      Assert.Equal(1, links.Add("B"));
      Assert.Equal(-1, links.AddMissed(P("X", TableType)));
      Assert.Equal(-2, links.AddMissed(P("Y", TableType)));
      Assert.Equal(-1, links.AddMissed(P("X", TableType)));
      Assert.Equal("B", links.Get(1));
      Assert.Equal(P("Y", TableType), links.GetMissed(-2));
      Assert.Null(links.Get(-1));
      Assert.Null(links.GetMissed(-3));
      links.Remove(0);
      Assert.Null(links.Get(0));
      Assert.Equal("B", links.Get(1));
    }
  }
}
