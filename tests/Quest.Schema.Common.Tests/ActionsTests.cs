using System;
using Quest.Schema.Common.Actions.Declarations.ActionHierarchy;
using Quest.Schema.Common.Actions.Declarations.ExistsCondition;
using Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Shared;
using Quest.Shared.Data;
using Xunit;

namespace Quest.Schema.Common.Tests
{
  public class ActionsTests
  {
    private const ProviderPlatforms Platform = ProviderPlatforms.SybaseSA;
    private static readonly Divisor V10 = new Divisor(Platform, new Version(10, 0));
    private static readonly Divisor V11 = new Divisor(Platform, new Version(11, 0));
    private static readonly Condition<Divisor> Full = Condition<Divisor>.Full;
    private static readonly Condition<Divisor> Only11 = new Condition<Divisor>(V11);

    private static readonly TypeInfo Table = new TypeInfo(Platform, "Table", 0x4000, new ExtensionInfo(1, "Temporary"));
    private static readonly TypeInfo Procedure = new TypeInfo(Platform, "Procedure", 0x8000);
    private static readonly TypeInfo Job = new TypeInfo(Platform, "Job", 0xC000);
    private static readonly TypeInfo Column = new TypeInfo(Platform, "Column", 0x10000);
    private const int Owner = 0x14000;

    // The caller's part: the exists-condition context with the platform's name escaping.
    private sealed class SqlContext : ExistsConditionContext
    {
      public SqlContext() : base(new NameEscapeResolver('[', ']')) { }
    }

    private static SearchLevels<string> Path(string owner, string name, int type)
    {
      return new SearchLevels<string>(1, new SearchLevel<string>(owner, Owner), new SearchLevel<string>(name, type));
    }

    #region Exists conditions

    private static ExistsConditionGenerator<Divisor> DeclareExists()
    {
      var gen = new ExistsConditionGenerator<Divisor>();
      gen.AddCommonObject(Full, Table);
      gen.AddCommonObject(Full, Procedure);
      gen.AddCommonObject(Full, Job);
      gen.AddCommonObject(Full, Column);
      var items = (ITypeSetGeneratorItemTypeSetter<Divisor>)gen;
      items.GetMainType(Table).AddItemType(0);
      items.GetMainType(Table).AddItemType(1);
      gen.FillNoneItemTypes(new[] { Table, Procedure, Job, Column });

      gen.GetSetter(Table).SetValue("SELECT 1 FROM {1:bd}sysobjects WHERE name = '{0:s}'");
      gen.GetSetter(Table).SetValue(Only11, ExistsConditionDeclarationsBase.ConditionNotSupported, 1);
      gen.GetSetter(Procedure).SetValue(new CheckOwnerConditionHolder(
        "SELECT 1 FROM sysobjects WHERE id = OBJECT_ID('{1:b}.{0:b}')", "SELECT 1 FROM sysobjects WHERE name = '{0:s}'"));
      gen.GetSetter(Job).SetValue(new SystemNamedConditionHolder("SELECT 1 FROM sysjobs WHERE name = '{0:rs}'"));
      return gen;
    }

    [Fact]
    public void ExistsConditionsAreFilledFromTheObjectPathPerDivisor()
    {
      var gen = DeclareExists();
      var ctx = new SqlContext();
      var set10 = gen.GetSet(V10);
      var table = set10.GetItemType(0x4000).Condition;

      Assert.True(table.CheckSupported(Path("my schema", "a'b", 0x4000)));
      Assert.Equal("EXISTS(SELECT 1 FROM [my schema].sysobjects WHERE name = 'a''b')",
        table.GetExistsCondition(Path("my schema", "a'b", 0x4000), ctx));
      Assert.Equal("NOT EXISTS(SELECT 1 FROM sysobjects WHERE name = 'T')",
        table.GetNotExistsCondition(new SearchLevels<string>(1, new SearchLevel<string>("T", 0x4000)), ctx));

      // The temporary table is not supported on 11 only.
      Assert.True(set10.GetItemType(0x4001).Condition.CheckSupported(Path("dbo", "#t", 0x4001)));
      var temp11 = gen.GetSet(V11).GetItemType(0x4001).Condition;
      Assert.Same(ConditionHolder.NotSupported, temp11);
      Assert.False(temp11.CheckSupported(Path("dbo", "#t", 0x4001)));
      Assert.Throws<ApplicationException>(() => temp11.GetCondition(Path("dbo", "#t", 0x4001), ctx));

      // A type with no condition declared is not supported.
      Assert.Same(ConditionHolder.NotSupported, set10.GetItemType(0x10000).Condition);
    }

    [Fact]
    public void CheckOwnerHolderChoosesItsTemplateByTheOwnersName()
    {
      var holder = DeclareExists().GetSet(V10).GetItemType(0x8000).Condition;
      var ctx = new SqlContext();
      Assert.Equal("SELECT 1 FROM sysobjects WHERE id = OBJECT_ID('dbo.[p 1]')", holder.GetCondition(Path("dbo", "p 1", 0x8000), ctx));
      Assert.Equal("SELECT 1 FROM sysobjects WHERE name = 'p 1'", holder.GetCondition(Path(null, "p 1", 0x8000), ctx));
    }

    [Fact]
    public void SystemNamedObjectsNeedTheirNameAndRequiredPlacesThrowWithoutIt()
    {
      var holder = DeclareExists().GetSet(V10).GetItemType(0xC000).Condition;
      Assert.True(holder.CheckSupported(Path(null, "nightly", 0xC000)));
      Assert.Equal("SELECT 1 FROM sysjobs WHERE name = 'nightly'", holder.GetCondition(Path(null, "nightly", 0xC000), new SqlContext()));
      Assert.False(holder.CheckSupported(Path("dbo", null, 0xC000)));
      Assert.Throws<ApplicationException>(() => holder.GetCondition(Path("dbo", null, 0xC000), new SqlContext()));
    }

    #endregion

    #region Action hierarchy

    private static bool NoAlter(ActionInfo info, IHierarchyDescriptor descriptor)
    {
      return info.Index != -3;
    }

    [Fact]
    public void ActionHierarchyDescribesItemTypesPerDivisor()
    {
      GlobalServices.Register(Platform, new DivisorService());
      var gen = new ActionHierarchyGenerator<Divisor>();
      gen.AddCommonObject(Full, Table);
      // Through the container interface the object is declared for the whole platform.
      ((ICommonObjectContainer<Divisor, TypeInfo>)gen).AddCommonObject(Only11, Column);
      var items = (ITypeSetGeneratorItemTypeSetter<Divisor>)gen;
      items.GetMainType(Table).AddItemType(0);
      items.GetMainType(Table).AddItemType(Only11, 1);
      items.GetMainType(Column).AddItemType(0);
      var types = ((ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, ActionHierarchyTypes>>)gen).GetSetter(Table);
      types.SetValue(ActionHierarchyTypes.Child, 1);
      types.SetValue(Only11, ActionHierarchyTypes.Child, 0);
      ((ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, AllowAddActionDelegate>>)gen).GetSetter(Table).SetValue(NoAlter, 0);

      var sets = (ISetGenerator<Divisor, ISet<int, IHierarchyDescriptor>>)gen;
      var set10 = sets.GetSet(V10);
      var table = set10.GetObject(0x4000);
      Assert.Equal(ActionHierarchyTypes.Orphended, table.HierarchyType);
      Assert.Equal(StatementParentAddTypes.AppendLast, table.StatementParentAddType);
      Assert.Equal(0x4000, table.DDLObjectTypeIndex);
      Assert.False(table.AllowAddAction(new ActionInfo(-3, "Alter"), table));
      Assert.True(table.AllowAddAction(new ActionInfo(-2, "Create"), table));
      Assert.False(set10.Contains(0x4001));
      Assert.True(set10.Contains(0x10000));

      var set11 = sets.GetSet(V11);
      Assert.Equal(ActionHierarchyTypes.Child, set11.GetObject(0x4000).HierarchyType);
      IHierarchyDescriptor temp;
      Assert.True(set11.TryGetObject(0x4001, out temp));
      Assert.Equal(ActionHierarchyTypes.Child, temp.HierarchyType);
      Assert.True(temp.AllowAddAction(new ActionInfo(-3, "Alter"), table));
    }

    #endregion
  }
}
