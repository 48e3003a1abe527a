/*
 * Builds a tree type set of six main types and exercises Tree and its items. Declare registers
 * each type with item types 0 and 1, an optional group and the groups it supports; CreateTypeSet
 * chains them into root, schema, table or view, and column, user and index groups. The tests add
 * items by parent or path and find them by name, type, alias, multi-index and multi-type paths.
 * They then query group collections and check removal, type changes with their side effects, items
 * under a detached parent, and fake items and holders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Tree.Search.MultiIndexes;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties.Properties;
using Quest.Schema.Common.Tree.Base;
using Quest.Schema.Common.Tree.ObjectTree;
using Quest.Schema.Common.Types.Interfaces.Tree;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types.Model;
using Quest.Shared;
using Xunit;
using TItem = Quest.Schema.Common.Tree.Base.Item<string, Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Tree.ObjectTree.ObjectTreeContent>;

namespace Quest.Schema.Common.Tests
{
  public class TreeTests
  {
    // The caller's part: a tree-model type set. Main type indexes are bits 14..30; each has item types of extension 0 and 1,
    // and a schema's tables group is split by the strong type, then by extension bit 1.
    public const int R = 1 << 14, S = 1 << 15, T = 1 << 16, V = 1 << 17, C = 1 << 18, U = 1 << 19;
    /// <summary>
    /// Group indexes 1 to 5; Columns is the only group built with the second argument.
    /// </summary>
    public static readonly GroupInfo Schemas = new GroupInfo(1), Tables = new GroupInfo(2), Columns = new GroupInfo(3, true),
      Users = new GroupInfo(4), Indexes = new GroupInfo(5);

    /// <summary>
    /// Root R supports Schemas and Users; S sits in Schemas and splits its Tables group by strong
    /// type and then bit 1; T and V sit in Tables, with T supporting Columns and V supporting
    /// Indexes; C and U are leaves.
    /// </summary>
    public static ITreeSet CreateTypeSet()
    {
      var gen = new TypeSetGenerator<Divisor, CommonMainType<Divisor, MainType<ItemType>, CommonItemType<Divisor, ItemType, NullContext>, ItemType, NullContext>,
        MainType<ItemType>, CommonItemType<Divisor, ItemType, NullContext>, ItemType, NullContext>(NullContext.Value);
      Declare(gen, R, null, new SupportedGroup(Schemas, null), new SupportedGroup(Users, null));
      Declare(gen, S, Schemas, new SupportedGroup(Tables, new[] { SearchLevels.StrongTypeMask, 1 }));
      Declare(gen, T, Tables, new SupportedGroup(Columns, null));
      Declare(gen, V, Tables, new SupportedGroup(Indexes, null));
      Declare(gen, C, Columns);
      Declare(gen, U, Users);
      return (ITreeSet)gen.GetSet(new Divisor(ProviderPlatforms.Oracle, new Version(11, 0)));
    }

    /// <summary>
    /// Item types 0 and 1 give every main type two item type indexes, e.g. T and T | 1; the group
    /// is optional, and only the root passes none.
    /// </summary>
    private static void Declare(object gen, int index, GroupInfo group, params SupportedGroup[] supported)
    {
      var info = new TypeInfo(ProviderPlatforms.Oracle, "Type" + index, index);
      ((ICommonObjectContainer<Divisor, TypeInfo>)gen).AddCommonObject(Condition<Divisor>.Full, info);
      var mainType = ((ITypeSetGeneratorItemTypeSetter<Divisor>)gen).GetMainType(info);
      mainType.AddItemType(Condition<Divisor>.Full, 0);
      mainType.AddItemType(Condition<Divisor>.Full, 1);
      var setter = ((ITreeSetGenerator<Divisor>)gen).GetSetter(info);
      if (group != null) setter.AddGroup(group);
      foreach (var s in supported) setter.AddSupportedGroup(s);
    }

    /// <summary>
    /// xUnit makes a new instance per test, so each test gets its own set.
    /// </summary>
    private readonly ITreeSet m_set = CreateTypeSet();
    /// <summary>
    /// The index may include the extension bit, as in Type(T | 1).
    /// </summary>
    private ItemType Type(int index) { return (ItemType)m_set[index]; }

    private Tree<string, ItemType, ObjectTreeContent> NewTree()
    {
      // The root uses R and an OrdinalIgnoreCase comparer, so "DBO" and "t1" find "dbo" and "T1".
      return new Tree<string, ItemType, ObjectTreeContent>(Type(R), new CollectionComparer<string>(StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Takes name and type index pairs, e.g. Path("dbo", S, "T1", T) gives two levels below the
    /// root.
    /// </summary>
    private static SearchLevels<string> Path(params object[] nameTypePairs)
    {
      var levels = new SearchLevels<string>(nameTypePairs.Length / 2, 2);
      for (int i = 0; i < nameTypePairs.Length; i += 2) levels.Add(new SearchLevel<string>((string)nameTypePairs[i], (int)nameTypePairs[i + 1]));
      return levels;
    }

    [Fact]
    public void TreeIsBuiltAndQueriedByPathGroupAndType()
    {
      var tree = NewTree();
      // Items are attached four ways: by parent item, by parent path, through TItem.Create, and
      // through the alias item's constructor, which registers T2 and "T2syn" in dbo.
      var dbo = tree.Add("dbo", Type(S), tree, new ObjectTreeContent());
      var t1 = tree.Add("T1", Type(T), Path("dbo", S), new ObjectTreeContent());
      var c1 = TItem.Create("c1", Type(C), t1, new ObjectTreeContent());
      var t2 = new ItemWithAliases<string, ItemType, ObjectTreeContent>("T2", Type(T), dbo, null, new ObjectTreeContent(), "T2syn");
      var v1 = tree.Add("V1", Type(V), dbo, new ObjectTreeContent());
      var user = tree.Add("u1", Type(U), dbo, new ObjectTreeContent());

      // T supports a group, so its item holds children; C supports none and yields a plain item.
      Assert.IsType<ItemWithChildren<string, ItemType, ObjectTreeContent>>(t1);
      Assert.IsType<TItem>(c1);
      // The root is level 1 and each child adds one.
      Assert.Equal(new byte[] { 1, 2, 3, 4 }, new[] { tree.Level, dbo.Level, t1.Level, c1.Level });
      // a group the parent does not support goes to the nearest ancestor supporting it
      Assert.Same(tree, user.Parent);
      // u1 is a direct child of the root, so its level is 2.
      Assert.Equal(2, user.Level);

      // Every item is found again from each of its three kinds of search levels.
      foreach (var item in new[] { dbo, t1, c1, t2, user })
      {
        Assert.Same(item, tree.FindObjectInTree(item.GetSearchLevels()));
        Assert.Same(item, tree.FindObjectInTree(item.GetStrongTypeSearchLevels()));
        Assert.Same(item, tree.FindObjectInTree(item.GetMultiIndexSearchLevels()));
      }
      // The path starts below the root; the root itself has no level in it.
      Assert.Equal(Path("dbo", S, "T1", T, "c1", C), c1.GetSearchLevels());
      Assert.Same(tree, tree.FindObjectInTree(tree.GetSearchLevels()));
      Assert.Same(t1, tree.FindObjectInTree(Path("DBO", S, "t1", T)));
      // The right name under the wrong type finds nothing.
      Assert.Null(tree.FindObjectInTree(Path("dbo", S, "T1", V)));
      Assert.Null(tree.FindObjectInTree(Path("dbo", S, "nothing", T)));
      // an alias name finds the item, also by multi-index and multi-type paths
      Assert.Same(t2, tree.FindObjectInTree(Path("dbo", S, "T2syn", T)));
      // A multi-index level matches on any of its names: "x" matches nothing and "T2syn" finds T2;
      // a multi-type level accepts any listed type, so V1 is found as V.
      var multi = new SearchMultiTypeLevels<MultiIndex<string>>(2, 2);
      multi.AddSearchLevel(new SearchMultiTypeLevel<MultiIndex<string>>(new MultiIndex<string>("dbo"), new[] { S }));
      multi.AddSearchLevel(new SearchMultiTypeLevel<MultiIndex<string>>(new MultiIndex<string>("x", "T2syn"), new[] { T }));
      Assert.Same(t2, tree.FindObjectInTree(multi));
      var types = new SearchMultiTypeLevels<string>(2, 2);
      types.AddSearchLevel(new SearchMultiTypeLevel<string>("dbo", new[] { S }));
      types.AddSearchLevel(new SearchMultiTypeLevel<string>("V1", new[] { T, V }));
      Assert.Same(v1, tree.FindObjectInTree(types));

      // The alias is yielded as its own entry next to T1 and T2 in the Tables slot for T.
      Assert.Equal(new[] { "T1", "T2", "T2syn" }, dbo.Children.GetItems(new ItemsIndex(Tables.Index, T)).Select(i => i.Index).OrderBy(n => n));
      Assert.Equal(new[] { "V1" }, dbo.Children.GetItems(Tables.Index, V).Select(i => i.Index));
      // Type indexes alone also filter; u1 is not under dbo, so only V1 is returned.
      Assert.Equal(new[] { "V1" }, dbo.Children.GetItems(V, U).Select(i => i.Index));
      // Tables holds T1, T2, T2syn and V1.
      Assert.Equal(4, dbo.Children.GetItems(new ItemsIndex(Tables.Index)).Count());
      // A nested ItemsIndex descends: Tables entries of type T, then their Columns children,
      // giving c1.
      Assert.Equal(new[] { "c1" }, dbo.Children.GetItems(new ItemsIndex(Tables.Index, new[] { T }, new ItemsIndex(Columns.Index))).Select(i => i.Index));
      Assert.Equal(new[] { "dbo", "u1" }, tree.Children.GetRealChildrenItems().Select(i => i.Index).OrderBy(n => n));
      Assert.True(dbo.Children.HasSpecifiedItems(new ItemsIndex(Tables.Index, V)));
      Assert.False(t1.Children.HasSpecifiedItems(new ItemsIndex(Indexes.Index)));
      // dbo's Columns collection is empty because c1 lives under T1.
      Assert.Equal(0, dbo.Children.GetGroupCollection(Columns).Count);
      Assert.False(dbo.Children.GetGroupCollection(Columns).TryGetItem("c1", new[] { C }, out _));
      // a group without masks is filtered too, each item yielded once
      Assert.Equal(new[] { "dbo", "u1" }, tree.Children.GetItems(S, U).Select(i => i.Index).OrderBy(n => n));
      // Starting at level 1, each filter descends one level, Schemas to Tables of type T to
      // Columns, ending at c1.
      Assert.Equal(new[] { "c1" }, tree.GetAllItems(1, new[] { new ItemsIndex(Schemas.Index), new ItemsIndex(Tables.Index, T), new ItemsIndex(Columns.Index) }).Select(i => i.Index));

      // Name checks ignore case and see only direct children of the given type; c1 has no
      // children.
      Assert.True(dbo.CheckExistChildName("t1", T));
      Assert.False(dbo.CheckExistChildName("c1", T));
      Assert.False(c1.CheckExistChildName("c1", C));
      // A name differing only in case from T1 is a duplicate and throws ArgumentException.
      Assert.Throws<ArgumentException>(() => tree.Add("t1", Type(T), dbo, new ObjectTreeContent()));
    }

    [Fact]
    public void TreeItemsAreRemovedRetypedAndDetached()
    {
      var tree = NewTree();
      var dbo = tree.Add("dbo", Type(S), tree, new ObjectTreeContent());
      var t1 = tree.Add("T1", Type(T), dbo, new ObjectTreeContent());
      // Each column's OrderIndex follows add order; removing b renumbers c from 2 to 1.
      var columns = new[] { "a", "b", "c" }.Select(n => tree.Add(n, Type(C), t1, new ObjectTreeContent())).ToList();
      var t2 = new ItemWithAliases<string, ItemType, ObjectTreeContent>("T2", Type(T), dbo, null, new ObjectTreeContent(), "T2syn");

      // columns keep their add order
      Assert.Equal(new[] { 0, 1, 2 }, columns.Select(c => c.Content.OrderIndex));
      columns[1].Remove();
      Assert.Equal(new[] { 0, 1 }, new[] { columns[0], columns[2] }.Select(c => c.Content.OrderIndex));
      Assert.Null(columns[1].Parent);
      // Removing an already-detached item throws.
      Assert.Throws<Exception>(() => columns[1].Remove());

      // Removing the alias item also drops its alias.
      t2.Remove();
      Assert.Null(tree.FindObjectInTree(Path("dbo", S, "T2", T)));
      Assert.Null(tree.FindObjectInTree(Path("dbo", S, "T2syn", T)));
      // an item with aliases refused for having none is not left in its parent
      Assert.Throws<ArgumentException>(() => new ItemWithAliases<string, ItemType, ObjectTreeContent>("T3", Type(T), dbo, null, new ObjectTreeContent()));
      Assert.Null(tree.FindObjectInTree(Path("dbo", S, "T3", T)));
      Assert.False(dbo.CheckExistChildName("T3", T));

      // a new type without the columns group: the columns are removed and returned
      var removed = tree.ChangeType(t1, Type(V));
      Assert.Equal(new[] { "a", "c" }, removed.Select(i => i.Index));
      Assert.All(removed, i => Assert.Null(i.Parent));
      Assert.Empty(t1.Children);
      Assert.False(t1.HasChildren);
      Assert.Same(t1, tree.FindObjectInTree(Path("dbo", S, "T1", V)));
      Assert.Equal(new[] { "T1" }, dbo.Children.GetItems(Tables.Index, V).Select(i => i.Index));
      Assert.Empty(dbo.Children.GetItems(Tables.Index, T));
      // C's group Columns is not supported by dbo, so the change throws NotSupportedException and
      // the type stays V.
      Assert.Throws<NotSupportedException>(() => tree.ChangeType(t1, Type(C)));
      Assert.Equal(V, t1.Type.Index);

      // a type change between slots of the masked group puts the item where its new type goes at every mask level
      var clr = tree.Add("Clr", Type(T | 1), dbo, new ObjectTreeContent());
      tree.ChangeType(clr, Type(V));
      Assert.Same(clr, tree.FindObjectInTree(Path("dbo", S, "Clr", V)));
      Assert.Same(clr, tree.FindObjectInTree(clr.GetSearchLevels()));

      // a detached parent gives its children a level and a path without registering them
      var detached = new ItemOutOfTree<string, ItemType, ObjectTreeContent>(3, CollectionComparer<string>.Default);
      var x = TItem.Create("x", Type(C), detached, new ObjectTreeContent());
      Assert.Same(detached, x.Parent);
      Assert.Equal(4, x.Level);
      Assert.Equal(4, x.GetSearchLevels().BeginTreeLevel);
      Assert.Empty(detached.Children);

      // a fake item stands for an object outside the tree
      var path = Path("dbo", S, "T9", T);
      // A fake item takes its Index from the last level and returns the same path instance; a fake
      // item's multi-index levels find the real dbo.
      var fake = new FakeItem<string, ItemType, ObjectTreeContent>(path);
      Assert.Equal("T9", fake.Index);
      Assert.Same(path, fake.GetSearchLevels());
      Assert.Equal(path.ToStrongTyped(), fake.GetStrongTypeSearchLevels());
      Assert.Same(dbo, tree.FindObjectInTree(new FakeItem<string, ItemType, ObjectTreeContent>(Path("dbo", S)).GetMultiIndexSearchLevels()));

      // A fake holder takes its Name and TypeIndex from the last level and reports IsFake.
      var holder = new PropertyFakeHolder(null, path);
      Assert.Equal("T9", holder.Name);
      Assert.Equal(T, holder.TypeIndex);
      Assert.True(holder.IsFake);
      Assert.Equal(path, holder.GetStrongSearchLevels());
    }
  }
}
