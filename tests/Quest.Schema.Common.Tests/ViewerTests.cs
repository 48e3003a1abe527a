using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Tree.Base;
using Quest.Schema.Common.Tree.ObjectTree;
using Quest.Schema.Common.Tree.Viewer;
using Quest.Schema.Common.Types.Model;
using Xunit;
using static Quest.Schema.Common.Tests.TreeTests;
using TItem = Quest.Schema.Common.Tree.Base.Item<string, Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Tree.ObjectTree.ObjectTreeContent>;
using TView = Quest.Schema.Common.Tree.Viewer.TreeView<string, Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Tree.ObjectTree.ObjectTreeContent,
  Quest.Schema.Common.Tests.ViewerTests.Content, Quest.Schema.Common.Tests.ViewerTests.Overview>;

namespace Quest.Schema.Common.Tests
{
  public class ViewerTests
  {
    // The caller's part: node contents, their controller, the name generator, a custom load and a template.
    public class Content : ViewNodeContent
    {
      public TItem Item; public SearchLevels<string> Parent; public byte Load; public object Argument; public TemplateFolder Folder; public int Count;
    }

    public class Overview : ViewNodeOverviewContent
    {
      public TItem Item; public TemplateFolder Folder;
    }

    private sealed class Controller : TreeViewContentNodeControllerBase<string, ItemType, ObjectTreeContent, Content, Overview>
    {
      public override Content GetItemContent(TItem item, SearchLevels<string> itemSearchLevels, SearchLevels<string> parent, byte customLoad)
      {
        return new Content { Item = item, Parent = parent, Load = customLoad, Argument = Argument };
      }

      public override Content GetFolderContent(TItem parentItem, TemplateFolder folder, ContentGenerationContext<string, ItemType, ObjectTreeContent> context)
      {
        return new Content { Item = parentItem, Folder = folder, Count = context.GetAllItems(parentItem, folder).Count() };
      }

      public override Overview GetItemOverviewContent(TItem item) { return new Overview { Item = item }; }

      public override Overview GetFolderOverviewContent(TItem parentItem, TemplateFolder folder, ContentGenerationContext<string, ItemType, ObjectTreeContent> context)
      {
        return new Overview { Item = parentItem, Folder = folder };
      }
    }

    private sealed class Names : NodeNameGenerator<string, ItemType, ObjectTreeContent>
    {
      public override string GenerateName(TItem item) { return item.Index.ToUpperInvariant(); }
    }

    // load 1: a synonym object not held in the tree under each schema
    private sealed class Loads : TreeViewCustomLoadController<string, ItemType, ObjectTreeContent>
    {
      private readonly ItemType m_type;
      public Loads(ItemType type) { m_type = type; }
      public override bool HasItems(TItem treeItem, byte load) { return load == 1; }
      public override IList<TItem> GetItems(TItem treeItem, byte load)
      {
        var parent = treeItem.GetSearchLevels();
        var levels = new SearchLevels<string>(parent.BeginTreeLevel, parent.Concat(new[] { new SearchLevel<string>("syn", m_type.Index) }).ToArray());
        return new TItem[] { new FakeItem<string, ItemType, ObjectTreeContent>(levels, m_type) };
      }
    }

    private static SortingSettings Sort(SortDirections items, SortDirections folders, FolderPositions position)
    {
      return new SortingSettings(items, folders, position);
    }

    private static TemplateFolder Folder(int id, string name, SortingSettings sorting, params ItemsIndex[] indexes)
    {
      return new TemplateFolder(id, name, indexes, new int[0], new TemplateFolder[0], sorting);
    }

    private static readonly TreeViewTemplate Template = new TreeViewTemplate(
      new TemplateSettings(Sort(SortDirections.Up, SortDirections.Up, FolderPositions.Before)),
      new[]
      {
        new TemplateItem(R, new[] { new ItemsIndex(Schemas.Index) }, new int[0], new[] { Folder(1, "Users", null, new ItemsIndex(Users.Index)) }),
        new TemplateItem(S, new[] { new ItemsIndex(Tables.Index, V) }, new[] { 1 },
          new[]
          {
            Folder(2, "Tables", Sort(SortDirections.None, SortDirections.None, FolderPositions.Before), new ItemsIndex(Tables.Index, T)),
            Folder(3, "Procedures", null, new ItemsIndex(Tables.Index, U)),
            Folder(4, "Owners", null, new ItemsIndex(Users.Index)),
          },
          Sort(SortDirections.Down, SortDirections.None, FolderPositions.After)),
        new TemplateItem(T, new[] { new ItemsIndex(Columns.Index) }, new int[0], new TemplateFolder[0]),
      });

    private readonly ITreeSet m_set = CreateTypeSet();
    private ItemType Type(int index) { return (ItemType)m_set[index]; }

    private static SearchLevels<string> Path(params object[] nameTypePairs)
    {
      var levels = new SearchLevels<string>(nameTypePairs.Length / 2, 2);
      for (int i = 0; i < nameTypePairs.Length; i += 2) levels.Add(new SearchLevel<string>((string)nameTypePairs[i], (int)nameTypePairs[i + 1]));
      return levels;
    }

    private Tree<string, ItemType, ObjectTreeContent> m_tree;
    private TItem m_dbo, m_a;

    private TView NewView()
    {
      m_tree = new Tree<string, ItemType, ObjectTreeContent>(Type(R), CollectionComparer<string>.Default);
      m_dbo = m_tree.Add("dbo", Type(S), m_tree, new ObjectTreeContent());
      m_tree.Add("app", Type(S), m_tree, new ObjectTreeContent());
      m_tree.Add("u1", Type(U), m_tree, new ObjectTreeContent());
      m_tree.Add("b", Type(T), m_dbo, new ObjectTreeContent());
      m_a = m_tree.Add("a", Type(T), m_dbo, new ObjectTreeContent());
      m_tree.Add("c", Type(V), m_dbo, new ObjectTreeContent());
      m_tree.Add("d", Type(V), m_dbo, new ObjectTreeContent());
      m_tree.Add("x", Type(C), m_a, new ObjectTreeContent());
      return new TView(m_tree, new Controller(), new Loads(Type(T)), new Names());
    }

    private static string[] Names_(TView view, IEnumerable<TreeViewNode<string>> nodes)
    {
      return nodes.Select(n => view.GetContent(n).Name).ToArray();
    }

    [Fact]
    public void TreeViewNavigatesTheTreeThroughTheTemplate()
    {
      var view = NewView();
      int changed = 0;
      view.TemplateChanged += (s, e) => changed++;
      view.Initialize(Template);
      Assert.Equal(1, changed);
      Assert.True(view.IsInitialized);

      // the tree's own node (empty path) finds its template item
      var root = view.GetNode(1);
      Assert.True(root.HasChildren);
      var rootItems = view.GetItems(root, false).ToList();
      Assert.Equal(new[] { "Users", "APP", "DBO" }, Names_(view, rootItems));
      Assert.Equal(new[] { "U1", "APP", "DBO" }, Names_(view, view.GetItems(root, true)));

      var dbo = view.GetNode(Path("dbo", S));
      Assert.Equal(m_dbo.GetSearchLevels(), dbo.Levels);
      m_tree.SetCurrent(m_dbo);
      Assert.Equal(dbo.Levels, view.GetNode(2).Levels);
      var dboItems = view.GetItems(dbo, false).ToList();
      Assert.Equal(new[] { "SYN", "D", "C", "Tables" }, Names_(view, dboItems));
      Assert.Equal(new[] { "D", "C", "B", "A" }, Names_(view, view.GetItems(dbo, true)));
      Assert.Equal(new[] { "A", "B" }, Names_(view, view.GetItems(dbo, new ItemsIndex(Tables.Index, T))).OrderBy(n => n));
      Assert.Equal(new[] { V }, view.GetTypeIndexes(dbo, false));
      Assert.Contains(T, view.GetTypeIndexes(dbo, true));

      // a custom-loaded object is a fake node: no tree item, its load, a generated name
      var syn = dboItems[0];
      Assert.True(syn.IsFake);
      var synContent = view.GetContent(syn, dbo);
      Assert.Null(synContent.Item);
      Assert.Equal(1, synContent.Load);
      Assert.Same(dbo.Levels, synContent.Parent);
      Assert.Null(view.GetOverviewContent(syn));

      // a folder node: its content is named after the folder and sees the folder's items
      var tables = dboItems[3];
      Assert.True(tables.IsFolder && tables.HasChildren);
      var tablesContent = view.GetContent(tables, dbo);
      Assert.Equal(2, tablesContent.Count);
      Assert.Same(m_dbo, tablesContent.Item);
      Assert.Equal("Tables", view.GetOverviewContent(tables).Folder.Name);

      var tableNodes = view.GetItems(tables, false).ToList();
      Assert.Equal(new[] { "B", "A" }, Names_(view, tableNodes));
      Assert.False(tableNodes[0].HasChildren);
      Assert.True(tableNodes[1].HasChildren);
      view.ContentArgument = 42;
      var aContent = view.GetContent(tableNodes[1], tables);
      Assert.Same(m_a, aContent.Item);
      Assert.Equal("A", aContent.Name);
      Assert.Equal(42, aContent.Argument);
      Assert.Equal(dbo.Levels, aContent.Parent);
      Assert.Same(m_a, view.GetOverviewContent(tableNodes[1]).Item);
      Assert.Equal(new[] { "X" }, Names_(view, view.GetItems(tableNodes[1], false)));

      TreeViewNode<string> node;
      Assert.True(view.TryGetNode(Path("dbo", S, "a", T), out node));
      Assert.Equal(tableNodes[1].Levels, node.Levels);
      Assert.False(view.TryGetNode(Path("dbo", S, "zz", T), out node));
      Assert.Null(node);
      Assert.Throws<ArgumentException>(() => view.GetNode(Path("dbo", S, "zz", T)));
      Assert.Throws<ArgumentException>(() => view.GetNode(3));

      var clone = view.Clone();
      Assert.Same(Template, clone.Template);
      Assert.Equal(new[] { "SYN", "D", "C", "Tables" }, clone.GetItems(dbo, false).Select(n => clone.GetContent(n, dbo).Name));
    }

    [Fact]
    public void TreeViewListsFoldersByTheirRules()
    {
      var view = NewView();
      view.Initialize(Template);
      var app = view.GetNode(Path("app", S));
      var dbo = view.GetNode(Path("dbo", S));

      // empty folders are hidden unless asked for; a folder of types the set lacks never shows
      Assert.Equal(new[] { "SYN" }, Names_(view, view.GetItems(app, false)));
      view.ShowEmptyFolders = true;
      var appItems = view.GetItems(app, false).ToList();
      Assert.Equal(new[] { "SYN", "Tables", "Owners" }, Names_(view, appItems));
      Assert.False(appItems[1].HasChildren);
      Assert.Equal(0, view.GetContent(appItems[1]).Count);
      Assert.Equal(new[] { "SYN", "D", "C", "Tables", "Owners" }, Names_(view, view.GetItems(dbo, false)));

      // a node whose type has no template item lists nothing
      var c = view.GetNode(Path("dbo", S, "c", V));
      Assert.False(c.HasChildren);
      Assert.Empty(view.GetItems(c, false));
      Assert.Empty(view.GetTypeIndexes(c, true));
    }
  }
}
