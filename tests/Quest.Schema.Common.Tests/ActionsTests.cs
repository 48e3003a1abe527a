/*
 * Tests four declaration generators on the SybaseSA platform with divisors for versions 10.0 and
 * 11.0: exists-condition templates, action hierarchy descriptors, converters that drop wrong
 * properties before an action is saved, and a base action-set generator whose declarations are
 * made per Version and mapped to divisors. Each test declares objects, item types and values under
 * conditions, then reads the set of one divisor and checks what it holds. The caller's pieces are
 * supplied here: SqlContext escapes names with brackets, Script creates Create (-2) and Alter (-3)
 * actions, CheckSize and DropLonelyComment judge properties, and ChildrenMainType with
 * ChildrenGenerator map Version conditions to divisors. The hierarchy and action-set tests
 * register a DivisorService for the platform before building sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Actions.Declarations.ActionConverter;
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types;
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Common;
using Quest.Schema.Common.Actions.Declarations.ActionHierarchy;
using Quest.Schema.Common.Actions.Declarations.Base.Common;
using Quest.Schema.Common.Actions.Declarations.ExistsCondition;
using Quest.Schema.Common.Actions.Declarations.ExistsCondition.Condition;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Hierarchy;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.ObjectProperties.Properties.Common;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Shared;
using Quest.Shared.Data;
using Xunit;
using ICommonDecl = Quest.Schema.Common.ObjectProperties.Properties.Common.ICommonProperty<Quest.Schema.Common.Interfaces.Divisor,
  Quest.Schema.Common.Tests.ActionsTests.IDecl, Quest.Schema.Common.Actions.Declarations.Base.Common.BaseActionContext>;

namespace Quest.Schema.Common.Tests
{
  public class ActionsTests
  {
    private const ProviderPlatforms Platform = ProviderPlatforms.SybaseSA;
    private static readonly Divisor V10 = new Divisor(Platform, new Version(10, 0));
    private static readonly Divisor V11 = new Divisor(Platform, new Version(11, 0));
    private static readonly Condition<Divisor> Full = Condition<Divisor>.Full;
    /// <summary>
    /// A condition that holds only for the 11.0 divisor.
    /// </summary>
    private static readonly Condition<Divisor> Only11 = new Condition<Divisor>(V11);

    /// <summary>
    /// Table has an extension 1 named Temporary; the tests address that item type as 0x4001 and the
    /// plain table as 0x4000.
    /// </summary>
    private static readonly TypeInfo Table = new TypeInfo(Platform, "Table", 0x4000, new ExtensionInfo(1, "Temporary"));
    private static readonly TypeInfo Procedure = new TypeInfo(Platform, "Procedure", 0x8000);
    private static readonly TypeInfo Job = new TypeInfo(Platform, "Job", 0xC000);
    private static readonly TypeInfo Column = new TypeInfo(Platform, "Column", 0x10000);
    /// <summary>
    /// Type index of the owner level in Path; it is not declared as a type in any generator.
    /// </summary>
    private const int Owner = 0x14000;

    // The caller's part: the exists-condition context with the platform's name escaping.
    private sealed class SqlContext : ExistsConditionContext
    {
      /// <summary>
      /// Names are escaped with [ and ]; the tests expect "my schema" and "p 1" bracketed while dbo
      /// and T stay as they are.
      /// </summary>
      public SqlContext() : base(new NameEscapeResolver('[', ']')) { }
    }

    /// <summary>
    /// Two-level path: the owner, with type Owner, then the object with its type index; Path("dbo",
    /// "T", 0x4000) is table T in dbo.
    /// </summary>
    private static SearchLevels<string> Path(string owner, string name, int type)
    {
      return new SearchLevels<string>(1, new SearchLevel<string>(owner, Owner), new SearchLevel<string>(name, type));
    }

    #region Exists conditions

    /// <summary>
    /// Declares four types for all divisors; Table gets item types 0 and 1, while Procedure, Job
    /// and Column get none here, yet the tests still read their item types 0x8000, 0xC000 and
    /// 0x10000.
    /// </summary>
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

      // {0} is the object's name and {1} its owner: the test expects {1:bd} to give "[my schema]."
      // or "dbo." and {0:s} to double quotes, so a'b becomes a''b.
      gen.GetSetter(Table).SetValue("SELECT 1 FROM {1:bd}sysobjects WHERE name = '{0:s}'");
      // On 11 only, item type 1 (the temporary table) is declared unsupported.
      gen.GetSetter(Table).SetValue(Only11, ExistsConditionDeclarationsBase.ConditionNotSupported, 1);
      // Two templates: the first is expected when the path has an owner, the second when the owner
      // is null.
      gen.GetSetter(Procedure).SetValue(new CheckOwnerConditionHolder(
        "SELECT 1 FROM sysobjects WHERE id = OBJECT_ID('{1:b}.{0:b}')", "SELECT 1 FROM sysobjects WHERE name = '{0:s}'"));
      // The :rs placeholder needs the object's name;
      // SystemNamedObjectsNeedTheirNameAndRequiredPlacesThrowWithoutIt expects a path with a null
      // name to be unsupported.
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

      // A name with a quote and an owner with a space are still supported.
      Assert.True(table.CheckSupported(Path("my schema", "a'b", 0x4000)));
      // GetExistsCondition wraps the filled template in EXISTS( ), and GetNotExistsCondition in
      // NOT EXISTS( ).
      Assert.Equal("EXISTS(SELECT 1 FROM [my schema].sysobjects WHERE name = 'a''b')",
        table.GetExistsCondition(Path("my schema", "a'b", 0x4000), ctx));
      Assert.Equal("NOT EXISTS(SELECT 1 FROM dbo.sysobjects WHERE name = 'T')",
        table.GetNotExistsCondition(Path("dbo", "T", 0x4000), ctx));

      // The temporary table is not supported on 11 only.
      Assert.True(set10.GetItemType(0x4001).Condition.CheckSupported(Path("dbo", "#t", 0x4001)));
      var temp11 = gen.GetSet(V11).GetItemType(0x4001).Condition;
      // The unsupported declaration is expected to be the very NotSupported instance, which
      // reports false and throws on GetCondition.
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
      // With owner dbo the OBJECT_ID template is used, and "p 1" is bracketed by :b while dbo is
      // not.
      Assert.Equal("SELECT 1 FROM sysobjects WHERE id = OBJECT_ID('dbo.[p 1]')", holder.GetCondition(Path("dbo", "p 1", 0x8000), ctx));
      // With a null owner the name-only template is used, and :s leaves "p 1" unbracketed.
      Assert.Equal("SELECT 1 FROM sysobjects WHERE name = 'p 1'", holder.GetCondition(Path(null, "p 1", 0x8000), ctx));
    }

    [Fact]
    public void SystemNamedObjectsNeedTheirNameAndRequiredPlacesThrowWithoutIt()
    {
      var holder = DeclareExists().GetSet(V10).GetItemType(0xC000).Condition;
      // A job needs no owner, only a name.
      Assert.True(holder.CheckSupported(Path(null, "nightly", 0xC000)));
      Assert.Equal("SELECT 1 FROM sysjobs WHERE name = 'nightly'", holder.GetCondition(Path(null, "nightly", 0xC000), new SqlContext()));
      Assert.False(holder.CheckSupported(Path("dbo", null, 0xC000)));
      Assert.Throws<ApplicationException>(() => holder.GetCondition(Path("dbo", null, 0xC000), new SqlContext()));
    }

    #endregion

    #region Action hierarchy

    /// <summary>
    /// Allows every action except index -3, the Alter info; the descriptor is ignored.
    /// </summary>
    private static bool NoAlter(ActionInfo info, IHierarchyDescriptor descriptor)
    {
      return info.Index != -3;
    }

    [Fact]
    public void ActionHierarchyDescribesItemTypesPerDivisor()
    {
      // The divisor service is registered for the platform before any set is built.
      GlobalServices.Register(Platform, new DivisorService());
      var gen = new ActionHierarchyGenerator<Divisor>();
      gen.AddCommonObject(Full, Table);
      // Through the container interface the object is declared for the whole platform.
      ((ICommonObjectContainer<Divisor, TypeInfo>)gen).AddCommonObject(Only11, Column);
      var items = (ITypeSetGeneratorItemTypeSetter<Divisor>)gen;
      items.GetMainType(Table).AddItemType(0);
      // Table's item type 1 exists on 11 only, so set10 is expected not to contain 0x4001.
      items.GetMainType(Table).AddItemType(Only11, 1);
      items.GetMainType(Column).AddItemType(0);
      var types = ((ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, ActionHierarchyTypes>>)gen).GetSetter(Table);
      // Item type 1 is a child for all divisors; on 11 item type 0 is a child as well.
      types.SetValue(ActionHierarchyTypes.Child, 1);
      types.SetValue(Only11, ActionHierarchyTypes.Child, 0);
      ((ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, AllowAddActionDelegate>>)gen).GetSetter(Table).SetValue(NoAlter, 0);

      var sets = (ISetGenerator<Divisor, ISet<int, IHierarchyDescriptor>>)gen;
      var set10 = sets.GetSet(V10);
      var table = set10.GetObject(0x4000);
      // Item type 0 on 10 has no hierarchy value declared; the test expects Orphended, AppendLast
      // and the table's own index as its DDL object type.
      Assert.Equal(ActionHierarchyTypes.Orphended, table.HierarchyType);
      Assert.Equal(StatementParentAddTypes.AppendLast, table.StatementParentAddType);
      Assert.Equal(0x4000, table.DDLObjectTypeIndex);
      Assert.False(table.AllowAddAction(new ActionInfo(-3, "Alter"), table));
      Assert.True(table.AllowAddAction(new ActionInfo(-2, "Create"), table));
      Assert.False(set10.Contains(0x4001));
      // Column was declared with Only11, yet set10 contains it, as the comment above the
      // declaration says.
      Assert.True(set10.Contains(0x10000));

      var set11 = sets.GetSet(V11);
      Assert.Equal(ActionHierarchyTypes.Child, set11.GetObject(0x4000).HierarchyType);
      IHierarchyDescriptor temp;
      Assert.True(set11.TryGetObject(0x4001, out temp));
      Assert.Equal(ActionHierarchyTypes.Child, temp.HierarchyType);
      // The temporary item type on 11 allows Alter because NoAlter was set for item type 0 only.
      Assert.True(temp.AllowAddAction(new ActionInfo(-3, "Alter"), table));
    }

    #endregion

    #region Action converter

    public sealed class HolderCtx : PropertyHolderContextBase
    {
    }

    /// <summary>
    /// Converter context; MaxSize is the limit CheckSize compares Size with.
    /// </summary>
    public sealed class ConvertCtx
    {
      public int MaxSize;
    }

    // The caller's part: the script the actions are saved to.
    private sealed class Script : ActionOwner
    {
      /// <summary>
      /// Only Create (-2) and Alter (-3) exist; Edit reads its info from this table.
      /// </summary>
      private readonly Dictionary<int, ActionInfo> m_infos = new Dictionary<int, ActionInfo>
      {
        { -2, new ActionInfo(-2, "Create") }, { -3, new ActionInfo(-3, "Alter") }
      };

      public override IDictionary<int, ActionInfo> Infos { get { return m_infos; } }

      public override IActionEdit CreateAction(ActionInfo info)
      {
        // Every action is a property action, so Edit can cast the result.
        return new DDLPropActionEdit(this, info);
      }
    }

    private static readonly PropertyInfo<string> CommentP = new PropertyInfo<string>(1, "Comment");
    private static readonly PropertyInfo<int> SizeP = new PropertyInfo<int>(2, "Size");

    /// <summary>
    /// A size above MaxSize is Wrong, so with MaxSize 100 a size of 500 is dropped and 100 itself
    /// is kept.
    /// </summary>
    private static SavingActionPropertyStatuses CheckSize(IPropertyValue<int> value, ActionOwner owner, ConvertCtx context)
    {
      return value.Value > context.MaxSize ? SavingActionPropertyStatuses.Wrong : SavingActionPropertyStatuses.None;
    }

    /// <summary>
    /// The value is ignored: the comment is Wrong only when the owner is an alter action with a
    /// single property.
    /// </summary>
    private static SavingActionPropertyStatuses DropLonelyComment(IPropertyValue<string> value, ActionOwner owner, ConvertCtx context)
    {
      return HandlingPropertyStrategies<ConvertCtx>.IsSinglePropertyAlterAction(owner) ? SavingActionPropertyStatuses.Wrong : SavingActionPropertyStatuses.None;
    }

    /// <summary>
    /// Builds an action of the given info; a null size or comment leaves that property out, so
    /// Edit(script, -3, null, null) has no properties.
    /// </summary>
    private static DDLPropActionEdit Edit(Script script, int index, int? size, string comment)
    {
      var action = (DDLPropActionEdit)script.CreateAction(script.Infos[index]);
      if (size.HasValue)
      {
        action.Properties.SetProperty(SizeP, SizeP.GeneratePropertyValue(size.Value));
      }
      if (comment != null)
      {
        action.Properties.SetProperty(CommentP, CommentP.GeneratePropertyValue(comment));
      }
      return action;
    }

    [Fact]
    public void ConverterDropsWrongPropertiesAndReportsWhatIsLeft()
    {
      var gen = new ConverterTypedSetGenerator<Divisor, HolderCtx, ConvertCtx>();
      gen.AddCommonObject(Full, Table);
      gen.AddCommonObject(Full, Procedure);
      gen.AddCommonObject(Full, Job);
      var items = (ITypeSetGeneratorItemTypeSetter<Divisor>)gen;
      items.GetMainType(Table).AddItemType(0);
      items.GetMainType(Table).AddItemType(1);
      items.GetMainType(Procedure).AddItemType(0);
      items.GetMainType(Job).AddItemType(0);
      // Table declares Size and Comment and Procedure declares Size; Job declares no property.
      var props = (IPropertyTypeSetGeneratorWithItemTypes<Divisor>)gen;
      props.GetMainTypeSetter(Table).AddProperty(SizeP);
      props.GetMainTypeSetter(Table).AddProperty(CommentP);
      props.GetMainTypeSetter(Procedure).AddProperty(SizeP);
      var converters = ((ISetGeneratorFiller<TypeInfo, IConvertPropertyMethodSetter<Divisor, ConvertCtx>>)gen).GetSetter(Table);
      converters.SetValue<int>(SizeP, CheckSize);
      // Only on 11, and only for item type 0, a comment is judged by DropLonelyComment.
      converters.SetValue<string>(Only11, CommentP, DropLonelyComment, 0);
      var strategies = (ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, SavingActionPreHandlingTypedStrategy<HolderCtx, ConvertCtx>>>)gen;
      // Table's item type 1 keeps the action without dropping it, and Job's strategy is the error
      // strategy that the test expects to throw.
      strategies.GetSetter(Table).SetValue(HandlingTypeStrategies<HolderCtx, ConvertCtx>.HandlingPropertiesWithoutDrop, 1);
      strategies.GetSetter(Job).SetValue(HandlingTypeStrategies<HolderCtx, ConvertCtx>.ErrorStrategy);

      // Each set maps a type index to a strategy delegate, called as table(action, ctx).
      var sets = (ISetGenerator<Divisor, ISet<int, SavingActionPreHandlingStrategy<ConvertCtx>>>)gen;
      var set10 = sets.GetSet(V10);
      var ctx = new ConvertCtx { MaxSize = 100 };
      var script = new Script();
      var table = set10.GetObject(0x4000);

      var alter = Edit(script, -3, 500, "c");
      // Size 500 exceeds MaxSize 100 and is removed; the comment "c" stays, so properties remain
      // applied.
      Assert.Equal(SavingActionStatuses.AllPropertiesApplied, table(alter, ctx));
      IPropertyValue value;
      Assert.False(alter.Properties.TryGetNotNullProperty(SizeP, out value));
      Assert.True(alter.Properties.TryGetNotNullProperty(CommentP, out value));

      // With Size removed nothing is left, so the action has no data; with no properties at all
      // the result is the same.
      Assert.Equal(SavingActionStatuses.NoActionData, table(Edit(script, -3, 500, null), ctx));
      Assert.Equal(SavingActionStatuses.NoActionData, table(Edit(script, -3, null, null), ctx));
      var withChild = Edit(script, -3, 500, null);
      withChild.SaveAction(Edit(script, -2, 1, null));
      // The same oversize alter with a Create saved under it is expected to count as applied.
      Assert.Equal(SavingActionStatuses.AllPropertiesApplied, table(withChild, ctx));

      // The temporary table keeps the action even with no properties left.
      var temp = Edit(script, -3, 500, null);
      Assert.Equal(SavingActionStatuses.AllPropertiesApplied, set10.GetObject(0x4001)(temp, ctx));
      // The temporary table's action is kept, yet Size is still removed, leaving 0 properties.
      Assert.Equal(0, temp.Properties.Count);

      // No converter declared: the default keeps the property.
      Assert.Equal(SavingActionStatuses.AllPropertiesApplied, set10.GetObject(0x8000)(Edit(script, -3, 500, null), ctx));
      Assert.Throws<ApplicationException>(() => set10.GetObject(0xC000)(Edit(script, -3, 1, null), ctx));

      // On 11 a comment alone in an alter is dropped; with other changes it stays.
      var table11 = sets.GetSet(V11).GetObject(0x4000);
      // Alone in an alter on 11 the comment is dropped and the action has no data; a Create keeps
      // it, and on 10 no comment converter exists.
      Assert.Equal(SavingActionStatuses.NoActionData, table11(Edit(script, -3, null, "c"), ctx));
      Assert.Equal(SavingActionStatuses.AllPropertiesApplied, table11(Edit(script, -2, null, "c"), ctx));
      Assert.Equal(SavingActionStatuses.AllPropertiesApplied, set10.GetObject(0x4000)(Edit(script, -3, null, "c"), ctx));
    }

    #endregion

    #region Action-set base

    public interface IDecl : IPropertyDeclaration<HolderCtx>
    {
    }

    /// <summary>
    /// Property declaration with no default that does not depend on the context and is enabled in
    /// all context states.
    /// </summary>
    public sealed class Decl<TValue> : Property<TValue>, IDecl
    {
      bool IPropertyDeclaration.HasDefault { get { return false; } }
      IPropertyValue IPropertyDeclaration.Default { get { return null; } }
      bool IPropertyDeclaration<HolderCtx>.IsContextDepend { get { return false; } }
      PropertyContextStates IPropertyDeclaration<HolderCtx>.ContextEnabled(IPropertyHolder holder, HolderCtx context) { return PropertyContextStates.All; }
    }

    public sealed class CommonDecl<TValue> : CommonProperty<Divisor, TValue, Decl<TValue>, IDecl, BaseActionContext>
    {
    }

    // The caller's declarations are made per server version; the set is made per divisor.
    private static Condition<Divisor> Map(Condition<Version> condition)
    {
      // Full stays Full; any other condition keeps the divisors whose version satisfies it, so a
      // condition on 11.0 gives a condition over V11 alone.
      return condition.IsFull ? Full : new Condition<Divisor>(new[] { V10, V11 }.Where(d => condition.IsTrue(new[] { d.Version })).ToArray());
    }

    /// <summary>
    /// Main type whose item types are declared under Version conditions and mapped to divisors, and
    /// whose common properties are made as CommonDecl.
    /// </summary>
    public sealed class ChildrenMainType : CommonMainType<Divisor, Version, ICommonDecl, IDecl, HolderCtx, string>
    {
      public override void AddItemType(Condition<Version> condition, int extension)
      {
        AddItemTypeInternal(Map(condition), extension);
      }

      protected override ICommonDecl ProtectedGenerateCommonProperty<TValue>()
      {
        return new CommonDecl<TValue>();
      }
    }

    /// <summary>
    /// Generator with a BaseActionContext for the platform; common objects are declared under
    /// Version conditions and mapped to divisors.
    /// </summary>
    private sealed class ChildrenGenerator : Quest.Schema.Common.Actions.Declarations.Base.SetGenerator<Divisor, Version, ChildrenMainType, ICommonDecl, IDecl, HolderCtx, string>
    {
      public ChildrenGenerator() : base(new BaseActionContext(Platform)) { }

      public override void AddCommonObject(Condition<Version> condition, TypeInfo index)
      {
        AddCommonObjectInternal(Map(condition), index);
      }
    }

    [Fact]
    public void ActionSetGivesTheChildrenStrategyOfEachItemType()
    {
      GlobalServices.Register(Platform, new DivisorService());
      var gen = new ChildrenGenerator();
      gen.AddCommonObject(Condition<Version>.Full, Table);
      var items = (ITypeSetGeneratorItemTypeSetter<Version>)gen;
      items.GetMainType(Table).AddItemType(0);
      // Item type 1 is declared for version 11.0 only, so it exists in the V11 set alone.
      items.GetMainType(Table).AddItemType(new Condition<Version>(V11.Version), 1);
      var strategies = ((ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, string>>)gen).GetSetter(Table);
      // "recreate" is set for every item type; on 11 item type 0 gets "alter" instead.
      strategies.SetValue("recreate");
      strategies.SetValue(Only11, "alter", 0);

      var set10 = gen.GetSet(V10);
      Assert.Equal("recreate", set10.GetItemType(0x4000).ChildrenStrategy);
      Assert.False(set10.ContainsItemType(0x4001));
      var set11 = gen.GetSet(V11);
      Assert.Equal("alter", set11.GetItemType(0x4000).ChildrenStrategy);
      Assert.True(set11.GetItemType(0x4001).HasChildrenStrategy);
      // The temporary item type on 11 keeps the unconditioned "recreate".
      Assert.Equal("recreate", set11.GetItemType(0x4001).ChildrenStrategy);

      // Item type 2 was never added to Table, so setting a value for it is expected to throw.
      Assert.Throws<ApplicationException>(() => strategies.SetValue("drop", 2));
    }

    #endregion
  }
}
