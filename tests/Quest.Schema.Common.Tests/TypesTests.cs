/*
 * Checks the type-set generator. Declare registers five type descriptors under conditions on a
 * Divisor, adds item types by extension number, places types in tree groups, sets group members
 * and a custom load. Each test reads the result back through GetSet for the version 10 or 11
 * divisor. An item type's index is its main index plus its extension number: Table 0x4000 with
 * extensions 1 and 2 gives 0x4003, printed as "Table (Temporary, Partitioned)".
 * IViewEditTreeSetGenerator instead yields one set that ignores the conditions.
 */
using System;
using System.Linq;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Types.TreeTypes;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Interfaces.Tree;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Shared;
using Xunit;
using ItemType = Quest.Schema.Common.Types.Model.ItemType;
using Gen = Quest.Schema.Common.Types.Model.TypeSetGenerator<
  Quest.Schema.Common.Interfaces.Divisor,
  Quest.Schema.Common.Types.Model.CommonMainType<Quest.Schema.Common.Interfaces.Divisor,
    Quest.Schema.Common.Types.Model.MainType<Quest.Schema.Common.Types.Model.ItemType>,
    Quest.Schema.Common.Types.Model.CommonItemType<Quest.Schema.Common.Interfaces.Divisor, Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Base.NullContext>,
    Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Base.NullContext>,
  Quest.Schema.Common.Types.Model.MainType<Quest.Schema.Common.Types.Model.ItemType>,
  Quest.Schema.Common.Types.Model.CommonItemType<Quest.Schema.Common.Interfaces.Divisor, Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Base.NullContext>,
  Quest.Schema.Common.Types.Model.ItemType, Quest.Schema.Common.Base.NullContext>;

namespace Quest.Schema.Common.Tests
{
  public class TypesTests
  {
    private static readonly Divisor V10 = new Divisor(ProviderPlatforms.Oracle, new Version(10, 0));
    private static readonly Divisor V11 = new Divisor(ProviderPlatforms.Oracle, new Version(11, 0));
    /// <summary>
    /// Full applies to every divisor and Only11 only to V11, so View exists in the V11 set but not
    /// the V10 one.
    /// </summary>
    private static readonly Condition<Divisor> Full = Condition<Divisor>.Full;
    private static readonly Condition<Divisor> Only11 = new Condition<Divisor>(V11);

    // The platform's part: type descriptors and tree groups.
    private static readonly TypeInfo Table = new TypeInfo(ProviderPlatforms.Oracle, "Table", 0x4000,
      new ExtensionInfo(1, "Temporary"), new ExtensionInfo(2, "Partitioned"));
    /// <summary>
    /// Column declares no extensions, so only its plain item type 0x8000 is added.
    /// </summary>
    private static readonly TypeInfo Column = new TypeInfo(ProviderPlatforms.Oracle, "Column", 0x8000);
    private static readonly TypeInfo View = new TypeInfo(ProviderPlatforms.Oracle, "View", 0xC000);
    private static readonly TypeInfo Index = new TypeInfo(ProviderPlatforms.Oracle, "Index", 0x14000, new ExtensionInfo(1, "Unique"));
    /// <summary>
    /// The TypeGroup of the Table and View indexes makes Relation a group type; only those indexes
    /// may become its members.
    /// </summary>
    private static readonly TypeInfo Relation = new TypeInfo(ProviderPlatforms.Oracle, "Relation", 0x10000, new TypeGroup(0x4000, 0xC000));
    private static readonly GroupInfo Relations = new GroupInfo(1);
    private static readonly GroupInfo Columns = new GroupInfo(2);
    private static readonly GroupInfo Indexes = new GroupInfo(3);
    /// <summary>
    /// Custom load number 5, later attached to Table's item types with extensions 1 and 2.
    /// </summary>
    private static readonly ViewSupportedLoad Grants = new ViewSupportedLoad(5);

    private static Gen Declare()
    {
      var gen = new Gen(NullContext.Value);
      gen.AddCommonObject(Full, Table);
      gen.AddCommonObject(Full, Column);
      gen.AddCommonObject(Only11, View);
      gen.AddCommonObject(Full, Index);
      gen.AddCommonObject(Full, Relation);
      // The generator is filled through the interfaces it implements, each cast selecting one
      // facet.
      var items = (ITypeSetGeneratorItemTypeSetter<Divisor>)gen;
      // Extension 0 gives 0x4000, 1 gives 0x4001 only for V11, and 3 gives 0x4003 for every
      // divisor.
      items.GetMainType(Table).AddItemType(0);
      items.GetMainType(Table).AddItemType(Only11, 1);
      items.GetMainType(Table).AddItemType(3);
      items.GetMainType(Column).AddItemType(0);
      items.GetMainType(View).AddItemType(0);
      // Index adds only extension 1, so the per-divisor sets hold 0x14001 but not plain 0x14000.
      items.GetMainType(Index).AddItemType(1);
      items.GetMainType(Relation).AddItemType(0);

      var tree = (ITreeSetGeneratorWithItemTypes<Divisor>)gen;
      tree.GetSetter(Table).AddGroup(Relations);
      tree.GetSetter(View).AddGroup(Relations);
      tree.GetSetter(Column).AddGroup(Columns);
      tree.GetSetter(Index).AddGroup(Indexes);
      tree.GetSetter(Table).AddSupportedGroup(Columns);
      // The Indexes group carries mask 1, read back as TypeIndexMasks, and the trailing 2
      // restricts it by item type: 0x4003 supports Columns and Indexes, while 0x4000 supports only
      // Columns.
      tree.GetSetter(Table).AddSupportedGroup(new SupportedGroup(Indexes, new[] { 1 }), 2);
      tree.GetSetter(View).AddSupportedGroup(Only11, Columns);
      var groupMembers = (ISetGeneratorFiller<TypeInfo, ISetter<Divisor, int>>)gen;
      // Table becomes a member of Relation for every divisor and View only for V11.
      groupMembers.GetSetter(Relation).SetValue(0x4000);
      groupMembers.GetSetter(Relation).SetValue(Only11, 0xC000);
      ((ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, ViewSupportedLoad>>)gen).GetSetter(Table).SetValue(Grants, 1, 2);
      return gen;
    }

    [Fact]
    public void TypeSetHoldsMainAndItemTypesPerDivisor()
    {
      var gen = Declare();
      var set10 = gen.GetSet(V10);
      var set11 = gen.GetSet(V11);
      // The set is cached: asking again through the interface returns the same instance.
      Assert.Same(set11, ((ITypeSetGenerator<Divisor>)gen).GetSet(V11));

      // V10 lacks View and the V11-only 0x4001, leaving five item types.
      Assert.Equal(new[] { 0x4000, 0x4003, 0x8000, 0x14001, 0x10000 }.OrderBy(i => i), set10.ItemTypes.Select(t => t.Index).OrderBy(i => i));
      Assert.False(set10.TryGetObject(0xC000, out _));
      Assert.False(set10.ContainsItemType(0x4001));

      // Looking up by an item index returns its main type, so 0x4003 yields the same Table object.
      var table = set11.GetObject(0x4003);
      Assert.Same(table, set11.GetObject(Table));
      Assert.Same(set11, table.Set);
      Assert.True(set11.TryGetItemType(0x4001, out var temporary));
      Assert.Same(table.ItemTypes[1], temporary);
      Assert.Same(set11, temporary.Set);
      Assert.Equal(Table, temporary.Info);
      // GetFilteredTypes(1) keeps item types whose extension includes 1: 0x4001 and 0x4003.
      Assert.Equal(new[] { 0x4001, 0x4003 }, table.ItemTypes.GetFilteredTypes(1).Select(t => t.Index));
      Assert.Equal(new[] { 0x4000, 0x4001, 0x4003 }, table.ItemTypes.GetFilteredTypes().Select(t => t.Index));
      Assert.Equal("Table (Temporary, Partitioned)", gen.GetCommonObject(Table).ItemTypes[0x4003].ToString());
      // GetItemType throws KeyNotFoundException where TryGetItemType returns false.
      Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => set10.GetItemType(0x4001));
    }

    [Fact]
    public void TreeSetPlacesTypesInGroups()
    {
      var gen = Declare();
      var set = gen.GetSet(V11);
      ITreeSet tree = set;

      // Relations holds Table's indexes, View and Relation itself; the V10 set drops 0xC000.
      Assert.Equal(new[] { 0x4000, 0x4001, 0x4002, 0x4003, 0xC000, 0x10000 }, tree.GetAllIndexes(Relations).OrderBy(i => i));
      Assert.Equal(new[] { 0x4000, 0x4001, 0x4002, 0x4003, 0x10000 }, ((ITreeSet)gen.GetSet(V10)).GetAllIndexes(Relations.Index).OrderBy(i => i));
      Assert.Same(set.GetObject(Table), tree.GetGroupsType(0x4003));

      // Relation is a group type whose GroupTypes are the Table and View main types of this set.
      var relation = tree.GetGroupsType(0x10000);
      Assert.True(relation.IsGroup);
      Assert.Equal(new ITreeGroupsType[] { set.GetObject(Table), set.GetObject(View) }, relation.GroupTypes);
      Assert.Equal(new[] { Relations }, relation.TreeGroups);
      Assert.Equal(new[] { Relations }, tree[0x10000].TreeGroups);

      Assert.True(tree.TryGetTreeType(0x4003, out var partitioned));
      var plain = tree[0x4000];
      Assert.Equal(new[] { Columns }, plain.SupportedGroups.Groups);
      Assert.Equal(new[] { Columns, Indexes }, ((ITreeType)partitioned).SupportedGroups.Groups);
      Assert.True(((ITreeType)partitioned).SupportedGroups.TryGetValue(Indexes, out var indexes));
      Assert.Equal(new[] { 1 }, indexes.TypeIndexMasks);
      // HasChildren follows the supported groups: Table supports Columns, Column supports none.
      Assert.True(plain.HasChildren);
      Assert.False(tree[0x8000].HasChildren);
      Assert.Empty(plain.CustomLoads);
      // Grants reaches 0x4001 and 0x4003 but not plain 0x4000.
      Assert.Equal(new[] { Grants }, tree[0x4001].CustomLoads);
      Assert.Equal(new[] { Grants }, tree[0x4003].CustomLoads);
    }

    [Fact]
    public void MainTypeViewJoinsItsItemTypes()
    {
      var set = Declare().GetSet(V11);
      // The main type view reports the main index and only the groups and loads of the plain item
      // type.
      IViewEditType table = set.GetObject(Table);

      Assert.Equal(0x4000, table.Index);
      var columns = Assert.Single(table.SupportedGroups);
      Assert.Equal(Columns, columns.Group);
      Assert.Equal(new[] { 0x8000 }, columns.TypeIndexes);
      Assert.Empty(table.CustomLoads);
      Assert.Same(set, table.Set);
      // An item index finds its main type's view-edit entry.
      Assert.True(table.Set.TryGetViewEditType(0x4001, out var found));
      Assert.Same(table, found);
    }

    [Fact]
    public void GroupMembersAreCheckedAgainstTheTypeInfo()
    {
      var gen = Declare();
      var groupMembers = (ISetGeneratorFiller<TypeInfo, ISetter<Divisor, int>>)gen;

      // Table has no TypeGroup and Column lies outside Relation's, so both calls throw
      // ApplicationException.
      Assert.Throws<ApplicationException>(() => groupMembers.GetSetter(Table).SetValue(0x4000));
      Assert.Throws<ApplicationException>(() => groupMembers.GetSetter(Relation).SetValue(Full, 0x8000));
    }

    [Fact]
    public void ViewEditTreeSetHoldsEveryDeclaredTypeWhateverTheDivisor()
    {
      // Conditions are ignored, so View and plain Index appear; the group type Relation is left
      // out.
      var set = ((IViewEditTreeSetGenerator)Declare()).GetSet();

      Assert.Equal(new[] { 0x4000, 0x4001, 0x4003, 0x8000, 0xC000, 0x14000, 0x14001 }, set.ViewTypes.Select(t => t.Index).OrderBy(i => i));
      Assert.False(set.TryGetViewEditType(0x10000, out _));

      Assert.True(set.TryGetViewEditType(0x4003, out var partitioned));
      Assert.Same(set, partitioned.Set);
      Assert.Equal(new[] { Columns, Indexes }, partitioned.SupportedGroups.Select(g => g.Group));
      Assert.Equal(new[] { 0x8000 }, partitioned.SupportedGroups[0].TypeIndexes);
      // The Indexes group expands to both Index item types.
      Assert.Equal(new[] { 0x14000, 0x14001 }, partitioned.SupportedGroups[1].TypeIndexes.OrderBy(i => i));
      Assert.Equal(new[] { Grants }, partitioned.CustomLoads);

      Assert.True(set.TryGetViewEditType(0xC000, out var view));
      // View's Only11 Columns group is kept even though no divisor is chosen.
      Assert.Equal(new[] { Columns }, view.SupportedGroups.Select(g => g.Group));
      Assert.True(set.TryGetViewEditType(0x14000, out var index));
      Assert.Empty(index.SupportedGroups);
    }
  }
}
