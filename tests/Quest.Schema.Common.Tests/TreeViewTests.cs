/*
 * Exercises the generic tree view over a small object tree. Each test builds a Tree from
 * CreateTypeSet and wraps it in a TreeView with the test Controller, Names and, in the first test,
 * Loads. It calls Initialize with a template and then checks what GetItems, GetContent,
 * GetOverviewContent, GetNode and GetTypeIndexes return. The template decides which folders and
 * items appear under each node and how they sort, the controller turns items and folders into
 * Content and Overview objects, Names lower-cases item names, and Loads adds one fake child.
 * Initialize runs before any node is queried.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Tree.Base;
using Quest.Schema.Common.Tree.ObjectTree;
using Quest.Schema.Common.Tree.Viewer;
using Quest.Schema.Common.Types.Model;
using Xunit;
using static Quest.Schema.Common.Tests.TreeTests;
using TItem = Quest.Schema.Common.Tree.Base.Item<string, Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Tree.ObjectTree.ObjectTreeContent>;

namespace Quest.Schema.Common.Tests
{
  public class TreeViewTests
  {
    // The caller's part: node contents, content controller, name generator, custom loads and the template.
    public sealed class Content : ViewNodeContent
    {
      /// <summary>
      /// Receives the parent levels handed to GetItemContent; the first test expects the very same
      /// object as the parent node's Levels.
      /// </summary>
      public SearchLevels<string> Parent;
      /// <summary>
      /// -1 marks content not built for a folder; GetFolderContent replaces it with the folder's
      /// item count.
      /// </summary>
      public int FolderItems = -1;
      /// <summary>
      /// Copied from the controller's Argument; the first test expects the value set through the
      /// view's ContentArgument to arrive here.
      /// </summary>
      public object Argument;
    }

    public sealed class Overview : ViewNodeOverviewContent
    {
      public string Text;
    }

    private sealed class Controller : TreeViewContentNodeControllerBase<string, ItemType, ObjectTreeContent, Content, Overview>
    {
      /// <summary>
      /// The item's own levels and the custom load number are ignored; only the parent levels and
      /// the current Argument are kept.
      /// </summary>
      public override Content GetItemContent(TItem item, SearchLevels<string> itemSearchLevels, SearchLevels<string> parent, byte customLoad)
      {
        return new Content { Parent = parent, Argument = Argument };
      }

      public override Content GetFolderContent(TItem parentItem, TemplateFolder folder, ContentGenerationContext<string, ItemType, ObjectTreeContent> context)
      {
        // Counts the items the context finds for this folder under parentItem; for Schemas under
        // the root this is 1, the dbo schema.
        return new Content { FolderItems = context.GetAllItems(parentItem, folder).Count() };
      }

      public override Overview GetItemOverviewContent(TItem item)
      {
        return new Overview { Text = item.Index };
      }

      public override Overview GetFolderOverviewContent(TItem parentItem, TemplateFolder folder, ContentGenerationContext<string, ItemType, ObjectTreeContent> context)
      {
        // Gives texts such as "Views of dbo", which the first test checks for the Views folder.
        return new Overview { Text = folder.Name + " of " + parentItem.Index };
      }
    }

    private sealed class Names : NodeNameGenerator<string, ItemType, ObjectTreeContent>
    {
      /// <summary>
      /// Lower-casing makes the tree item A show as a, which the name and sort assertions compare.
      /// </summary>
      public override string GenerateName(TItem item) { return item.Index.ToLowerInvariant(); }
    }

    // load 1: objects known by name only (not in the tree)
    private sealed class Loads : TreeViewCustomLoadController<string, ItemType, ObjectTreeContent>
    {
      public ItemType Type;

      /// <summary>
      /// Only custom load 1 has items; any other load number reports none.
      /// </summary>
      public override bool HasItems(TItem treeItem, byte load) { return load == 1; }

      public override IList<TItem> GetItems(TItem treeItem, byte load)
      {
        // Appends one level named Ghost with type T to the item's own levels, so the fake child
        // sits one level below treeItem.
        var levels = new SearchLevels<string>(2, treeItem.GetSearchLevels().Concat(new[] { new SearchLevel<string>("Ghost", T) }).ToArray());
        // One FakeItem per call, of the Type set by the test; the view lists it as ghost, marked
        // IsFake with CustomLoad 1.
        return new TItem[] { new FakeItem<string, ItemType, ObjectTreeContent>(levels, Type) };
      }
    }

    /// <summary>
    /// Three template items for R, S and T; the root has four folders, one per ItemsIndex, and the
    /// Unknown folder points at index 99, which the first test never sees listed. The S item lists
    /// T items of Tables directly, asks for custom load 1, puts V items of Tables in a Views folder
    /// and sorts items down with folders after; R and T use the template-wide items up, folders up,
    /// folders before.
    /// </summary>
    private static TreeViewTemplate CreateTemplate()
    {
      var none = new int[0];
      var noFolders = new TemplateFolder[0];
      var root = new TemplateItem(R, new ItemsIndex[0], none, new[]
      {
        new TemplateFolder(1, "Users", new[] { new ItemsIndex(Users.Index) }, none, noFolders),
        new TemplateFolder(2, "Schemas", new[] { new ItemsIndex(Schemas.Index) }, none, noFolders),
        new TemplateFolder(3, "Columns", new[] { new ItemsIndex(Columns.Index) }, none, noFolders),
        new TemplateFolder(4, "Unknown", new[] { new ItemsIndex(99) }, none, noFolders),
      });
      var schema = new TemplateItem(S, new[] { new ItemsIndex(Tables.Index, T) }, new[] { 1 },
        new[] { new TemplateFolder(5, "Views", new[] { new ItemsIndex(Tables.Index, V) }, none, noFolders) },
        new SortingSettings(SortDirections.Down, SortDirections.None, FolderPositions.After));
      var table = new TemplateItem(T, new[] { new ItemsIndex(Columns.Index) }, none, noFolders);
      return new TreeViewTemplate(new TemplateSettings(new SortingSettings(SortDirections.Up, SortDirections.Up, FolderPositions.Before)),
        new[] { root, schema, table });
    }

    [Fact]
    public void TreeViewNavigatesTheTreeThroughTheTemplate()
    {
      var set = CreateTypeSet();
      var tree = new Tree<string, ItemType, ObjectTreeContent>((ItemType)set[R], CollectionComparer<string>.Default);
      var dbo = tree.Add("dbo", (ItemType)set[S], tree, new ObjectTreeContent());
      tree.Add("u1", (ItemType)set[U], tree, new ObjectTreeContent());
      // A gets the child c1 so its node reports HasChildren, while b stays a leaf.
      var a = tree.Add("A", (ItemType)set[T], dbo, new ObjectTreeContent());
      tree.Add("b", (ItemType)set[T], dbo, new ObjectTreeContent());
      tree.Add("V1", (ItemType)set[V], dbo, new ObjectTreeContent());
      tree.Add("c1", (ItemType)set[C], a, new ObjectTreeContent());

      var controller = new Controller();
      var view = new TreeView<string, ItemType, ObjectTreeContent, Content, Overview>(tree, controller, new Loads { Type = (ItemType)set[T] }, new Names());
      int changes = 0;
      // Subscribed before Initialize so the single TemplateChanged it raises is counted.
      view.TemplateChanged += (s, e) => changes++;
      view.Initialize(CreateTemplate());
      Assert.Equal(1, changes);
      Assert.True(view.IsInitialized);

      var root = view.GetNode(1);
      Assert.True(root.HasChildren);
      // Names come from GetContent given the parent node, which also reaches Content.Parent.
      Func<TreeViewNode<string>, TreeViewNode<string>, string> name = (n, p) => view.GetContent(n, p).Name;

      // folders sorted up; the empty one hidden, the one of a group no type belongs to never shown
      var folders = view.GetItems(root, false).ToList();
      // Folders sort up by name; Columns is hidden because c1 sits under A, not directly under the
      // root.
      Assert.Equal(new[] { "Schemas", "Users" }, folders.Select(f => name(f, root)));
      Assert.True(folders.All(f => f.IsFolder && f.HasChildren));
      // The Schemas folder counts the single item dbo.
      Assert.Equal(1, view.GetContent(folders[0], root).FolderItems);
      // Showing empty folders brings Columns back, still without children, while Unknown stays
      // out.
      view.ShowEmptyFolders = true;
      Assert.Equal(new[] { "Columns", "Schemas", "Users" }, view.GetItems(root, false).Select(f => name(f, root)));
      Assert.False(view.GetItems(root, false).First().HasChildren);

      // items of a schema sorted down with the custom load, its folders after them
      var dboNode = view.GetItems(folders[0], false).Single();
      Assert.Equal(dbo.GetSearchLevels(), dboNode.Levels);
      var children = view.GetItems(dboNode, false).ToList();
      // Items sort down by name, ghost > b > a, and the Views folder follows them as
      // FolderPositions.After asks.
      Assert.Equal(new[] { "ghost", "b", "a", "Views" }, children.Select(n => name(n, dboNode)));
      Assert.True(children[0].IsFake);
      Assert.Equal(1, children[0].CustomLoad);
      Assert.True(children[2].HasChildren);
      Assert.False(children[1].HasChildren);
      // Passing dboNode as parent hands its Levels object on unchanged; without a parent the name
      // is still produced.
      Assert.Same(dboNode.Levels, view.GetContent(children[2], dboNode).Parent);
      Assert.Equal("a", view.GetContent(children[2]).Name);
      Assert.Equal(new[] { "V1" }, view.GetItems(children[3], false).Select(n => n.Levels.LastLevel.Index));

      // recursion flattens folders, not items, and skips fake nodes
      Assert.Equal(new[] { "dbo", "u1" }, view.GetItems(root, true).Select(n => n.Levels.LastLevel.Index));
      // Under dbo the fake ghost is dropped, b stays before A in the down order, and the Views
      // folder is flattened into V1.
      Assert.Equal(new[] { "b", "A", "V1" }, view.GetItems(dboNode, true).Select(n => n.Levels.LastLevel.Index));
      // Filtering by a Tables and V index returns only V1.
      Assert.Equal(new[] { "V1" }, view.GetItems(dboNode, new ItemsIndex(Tables.Index, V)).Select(n => n.Levels.LastLevel.Index));
      // With recursion the Views folder adds V; without it only the directly listed type T
      // remains.
      Assert.Equal(new[] { T, V }, view.GetTypeIndexes(dboNode, true));
      Assert.Equal(new[] { T }, view.GetTypeIndexes(dboNode, false));

      Assert.Equal("A", view.GetOverviewContent(view.GetNode(a.GetSearchLevels())).Text);
      Assert.Equal("Views of dbo", view.GetOverviewContent(children[3]).Text);
      // The fake node has no overview, so null comes back.
      Assert.Null(view.GetOverviewContent(children[0]));
      TreeViewNode<string> node;
      Assert.True(view.TryGetNode(a.GetSearchLevels(), out node));
      Assert.False(view.TryGetNode(new SearchLevels<string>(2, new SearchLevel<string>("none", S)), out node));
      Assert.Throws<ArgumentException>(() => view.GetNode(5));

      // The clone shares the template instance; setting ContentArgument on it reaches content the
      // clone builds.
      var clone = view.Clone();
      Assert.Same(view.Template, clone.Template);
      clone.ContentArgument = 7;
      Assert.Equal(7, clone.GetContent(dboNode).Argument);
      Assert.Equal(new[] { "dbo", "u1" }, clone.GetItems(clone.GetNode(1), true).Select(n => n.Levels.LastLevel.Index));
    }

    [Fact]
    public void TreeViewPutsFoldersBeforeUnsortedItems()
    {
      var set = CreateTypeSet();
      var tree = new Tree<string, ItemType, ObjectTreeContent>((ItemType)set[R], CollectionComparer<string>.Default);
      var dbo = tree.Add("dbo", (ItemType)set[S], tree, new ObjectTreeContent());
      tree.Add("b", (ItemType)set[T], dbo, new ObjectTreeContent());
      tree.Add("A", (ItemType)set[T], dbo, new ObjectTreeContent());
      var v1 = tree.Add("V1", (ItemType)set[V], dbo, new ObjectTreeContent());
      var none = new int[0];
      // Item sorting None keeps insertion order and FolderPositions.Before overrides the
      // template-wide After.
      var schema = new TemplateItem(S, new[] { new ItemsIndex(Tables.Index, T) }, none,
        new[] { new TemplateFolder(5, "Views", new[] { new ItemsIndex(Tables.Index, V) }, none, new TemplateFolder[0]) },
        new SortingSettings(SortDirections.None, SortDirections.Up, FolderPositions.Before));
      // Built without a custom load controller, so no fake child appears.
      var view = new TreeView<string, ItemType, ObjectTreeContent, Content, Overview>(tree, new Controller(), new Names());
      view.Initialize(new TreeViewTemplate(new TemplateSettings(new SortingSettings(SortDirections.Up, SortDirections.Up, FolderPositions.After)), new[] { schema }));

      var dboNode = view.GetNode(dbo.GetSearchLevels());
      // Views comes first, then b and a in the order they were added.
      Assert.Equal(new[] { "Views", "b", "a" }, view.GetItems(dboNode, false).Select(n => view.GetContent(n).Name));

      // a type without a template item: no children, nothing listed
      var v1Node = view.GetNode(v1.GetSearchLevels());
      Assert.False(v1Node.HasChildren);
      Assert.Empty(view.GetItems(v1Node, false));
      Assert.Empty(view.GetTypeIndexes(v1Node, true));
      // GetNode throws ArgumentException for a path where TryGetNode returns false.
      Assert.Throws<ArgumentException>(() => view.GetNode(new SearchLevels<string>(2, new SearchLevel<string>("none", S))));
    }
  }
}
