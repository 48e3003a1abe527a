/*
 * Tests a generator that declares, per divisor, which object types, properties, names, property
 * moves, post handling and child workers apply, and that turns a model object tree into a tree of
 * script actions. The test supplies the caller's side: Context resolves each child through the
 * item type of the child's type index and records it as completed, Values is the property store,
 * Obj is a model object linked to its parent, and Script owns the created actions. Declare fills
 * the generator, Model builds the schema dbo with table T and its columns and index, and
 * NewContext binds a context to the set of one divisor. Each test reads item types from
 * g.GetSet(divisor) and checks names, properties, children, generated edits or comment texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Actions.Declarations.ActionGen;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.GeneratorInterfaces;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Common.MainInterfaces;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.ObjectToAction;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Shared;
using Xunit;
using ItemType = Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete.ItemType<Quest.Schema.Common.Tests.ActionGenTests.HolderContext, Quest.Schema.Common.Tests.ActionGenTests.Context>;
using Moves = Quest.Schema.Common.Actions.Declarations.ActionGen.MovePropertyStrategies<Quest.Schema.Common.Tests.ActionGenTests.HolderContext, Quest.Schema.Common.Tests.ActionGenTests.Context>;
using Names = Quest.Schema.Common.Actions.Declarations.ActionGen.ActionObjNamingStrategies<Quest.Schema.Common.Tests.ActionGenTests.Context>;
using Generate = Quest.Schema.Common.Actions.Declarations.ActionGen.GenerateActionStrategies<Quest.Schema.Common.Tests.ActionGenTests.HolderContext, Quest.Schema.Common.Tests.ActionGenTests.Context>;

namespace Quest.Schema.Common.Tests
{
    public class ActionGenTests
    {
        #region The caller's part: holder context, generation context, model objects, action owner

        /// <summary>
        /// Only supplies the holder-context type argument of the generic generator; it adds nothing
        /// to its base.
        /// </summary>
        public sealed class HolderContext : PropertyHolderContextBase
        {
        }

        /// <summary>
        /// Generation context handed to every item type; its overrides decide ignored, mapped,
        /// system-named and encrypted properties and objects, and GenerateAction is how a parent's
        /// generation reaches its children.
        /// </summary>
        public sealed class Context : GenerationContextBase
        {
            /// <summary>
            /// Set by NewContext to index =&gt; set.GetItemType(index), so children are always
            /// generated with the set of the divisor the context was made for.
            /// </summary>
            private readonly Func<int, ItemType> m_getType;

            /// <summary>
            /// The platform is fixed to SqlServer; NewContext passes null options unless a test
            /// hands in an OptionsStorage.
            /// </summary>
            public Context(Func<int, ItemType> getType, GenerationModes mode, OptionsStorage options)
                : base(ProviderPlatforms.SqlServer, options)
            {
                m_getType = getType;
                Mode = mode;
            }

            /// <summary>
            /// Property indexes IsPropertyIgnored reports as ignored for every holder;
            /// PropertiesAreLeftOutByStateDefaultsAndContext adds Comment.Index, which is 1.
            /// </summary>
            public readonly HashSet<short> Ignored = new HashSet<short>();
            /// <summary>
            /// Context-wide property mappings, looked up by PropertyInfo alone, so a mapping
            /// applies to every holder; GeneratesTheActionTreeOfAnObject maps Comment to "mapped"
            /// and expects that value to replace the stored "the table".
            /// </summary>
            public readonly Dictionary<PropertyInfo, IPropertyValue> Mappings = new Dictionary<PropertyInfo, IPropertyValue>();
            public override DDLPropActionEdit CurrentActionEdit { get; set; }
            public override GenerationModes Mode { get; }
            /// <summary>
            /// Both flags are set, so required and stub-required children count as required.
            /// </summary>
            public override ChildrenTypes Required { get { return ChildrenTypes.Required | ChildrenTypes.StubRequired; } }
            public override bool IsPropertyIgnored(IPropertyHolder holder, short property) { return Ignored.Contains(property); }
            /// <summary>
            /// A name starting with SYS, such as SYS_1, marks a system-named object.
            /// </summary>
            public override bool IsSystemNamed(IPropertyHolder obj) { return obj.Name.StartsWith("SYS"); }
            /// <summary>
            /// A name starting with ENC, such as ENC1, marks an encrypted object and leads to the
            /// "Can't script encrypted object [ENC1]" comment.
            /// </summary>
            public override bool IsEncrypted(IPropertyHolder obj) { return obj.Name.StartsWith("ENC"); }
            /// <summary>
            /// Brackets only the last level's name, so a table T under dbo gives "[T]", as the
            /// broken-object message expects.
            /// </summary>
            public override string GetBrackedName(SearchLevels<string> levels) { return "[" + levels.LastLevel.Index + "]"; }
            public override bool IsChildrenTypeIndexIgnored(IPropertyHolder obj, int typeIndex) { return false; }

            /// <summary>
            /// Returns null when no mapping is stored for the property, whatever the holder.
            /// </summary>
            public override IPropertyValue GetMapping(IPropertyHolder holder, PropertyInfo info)
            {
                IPropertyValue value;
                return Mappings.TryGetValue(info, out value) ? value : null;
            }

            /// <summary>
            /// The child is recorded as completed before its own actions are generated, so
            /// completed objects appear in generation order: A, B, IX in
            /// GeneratesTheActionTreeOfAnObject.
            /// </summary>
            public override void GenerateAction(ActionInfo info, DDLPropActionEdit parent, IPropertyHolder child)
            {
                AddCompletedObject(info, child.GetSearchLevels());
                m_getType(child.TypeIndex).GenerateAction(info, parent, child, this);
            }
        }

        /// <summary>
        /// Dictionary-backed property store: Stored holds the values, States holds per-property
        /// context states, and Defaults lists properties reported as default.
        /// </summary>
        private sealed class Values : IPropertyCollection
        {
            public readonly Dictionary<PropertyInfo, IPropertyValue> Stored = new Dictionary<PropertyInfo, IPropertyValue>();
            public readonly Dictionary<PropertyInfo, PropertyContextStates> States = new Dictionary<PropertyInfo, PropertyContextStates>();
            public readonly HashSet<PropertyInfo> Defaults = new HashSet<PropertyInfo>();

            public int Count { get { return Stored.Count; } }
            public bool RemoveProperty(PropertyInfo info) { return Stored.Remove(info); }
            /// <summary>
            /// Wraps a raw value through the property's GeneratePropertyValue, as Model does for
            /// "sa", true or a SearchLevels.
            /// </summary>
            public void SetProperty(PropertyInfo property, object value) { Stored[property] = property.GeneratePropertyValue(value); }
            public void SetProperty<TValue>(PropertyInfo<TValue> property, TValue value) { Stored[property] = property.GeneratePropertyValue(value); }
            public void SetProperty(PropertyInfo property, IPropertyValue value) { Stored[property] = value; }
            public void ClearProperty(PropertyInfo property) { Stored.Remove(property); }
            public IPropertyValue GetProperty(PropertyInfo property) { return GetNoCheckProperty(property); }
            public IPropertyValue<TValue> GetProperty<TValue>(PropertyInfo<TValue> property) { return (IPropertyValue<TValue>)GetNoCheckProperty(property); }
            public IPropertyValue GetNoCheckProperty(PropertyInfo property) { IPropertyValue v; return Stored.TryGetValue(property, out v) ? v : null; }
            public bool Contains(PropertyInfo property) { return Stored.ContainsKey(property); }
            /// <summary>
            /// Reports success even when the property is absent, giving a null value; only the
            /// NotNull variants report a missing property with false.
            /// </summary>
            public bool TryGetProperty(PropertyInfo property, out IPropertyValue value) { value = GetProperty(property); return true; }
            public bool TryGetProperty<TValue>(PropertyInfo<TValue> property, out IPropertyValue<TValue> value) { value = GetProperty(property); return true; }
            public bool TryGetNotNullProperty(PropertyInfo property, out IPropertyValue value) { value = GetProperty(property); return value != null; }
            public bool TryGetNotNullProperty<TValue>(PropertyInfo<TValue> property, out IPropertyValue<TValue> value) { value = GetProperty(property); return value != null; }
            public bool IsPropertyDefault(PropertyInfo property) { return Defaults.Contains(property); }
            /// <summary>
            /// A property without a stored state is Normal; tests set Internal or Missing to change
            /// that.
            /// </summary>
            public PropertyContextStates GetPropertyContextState(PropertyInfo property) { PropertyContextStates s; return States.TryGetValue(property, out s) ? s : PropertyContextStates.Normal; }
            public IPropertyCollection Clone() { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Model object whose constructor adds it to its parent's child list, so children keep
        /// insertion order: Model adds B before A, yet the tests expect A, B, so the order they
        /// check does not come from this list.
        /// </summary>
        private sealed class Obj : IModelCommonObject
        {
            private readonly List<Obj> m_children = new List<Obj>();
            private readonly Values m_values = new Values();

            public Obj(string name, TypeInfo type, Obj parent = null)
            {
                Name = name;
                TypeIndex = type.Index;
                Parent = parent;
                if (parent != null)
                {
                    parent.m_children.Add(this);
                }
            }

            public Values Values { get { return m_values; } }
            public string Name { get; }
            public int TypeIndex { get; }
            public IPropertyHolder Parent { get; }
            /// <summary>
            /// A root object gives 0 as its parent's type index.
            /// </summary>
            public int ParentTypeIndex { get { return Parent == null ? 0 : Parent.TypeIndex; } }
            public bool IsBroken { get { return false; } }
            public bool IsFake { get { return false; } }
            public IPropertyCollection Properties { get { return m_values; } }
            /// <summary>
            /// Resolves a reference relative to the parent: the parent's path plus the last level
            /// of levels, which must be a SearchLevels&lt;string&gt;; for T under dbo and a Ref to
            /// "other" this gives dbo, other, the path GeneratesTheActionTreeOfAnObject expects.
            /// </summary>
            public SearchLevels<string> ResolveLevels(SearchLevels levels)
            {
                var result = Parent.GetSearchLevels();
                result.Add(((SearchLevels<string>)levels).LastLevel);
                return result;
            }
            public SearchLevels<string> ResolveLevelsToStrong(SearchLevels levels) { return ((SearchLevels<string>)levels).ToStrongTyped(); }
            public SearchLevels<string> GetStrongSearchLevels() { return GetSearchLevels().ToStrongTyped(); }
            public IEnumerable<IPropertyHolder> GetChildren() { return m_children; }
            /// <summary>
            /// Keeps only children whose type index is one of the filters.
            /// </summary>
            public IEnumerable<IPropertyHolder> GetChildren(params int[] filters) { return m_children.Where(c => filters.Contains(c.TypeIndex)); }

            /// <summary>
            /// Builds a new path on every call, starting from the root; T under dbo gives dbo
            /// (0x2000) then T (0x4000). Because each call returns a new list, ResolveLevels can
            /// add to it without changing the object.
            /// </summary>
            public SearchLevels<string> GetSearchLevels()
            {
                var levels = Parent == null ? new SearchLevels<string>(0) : Parent.GetSearchLevels();
                levels.Add(new SearchLevel<string>(Name, TypeIndex));
                return levels;
            }
        }

        /// <summary>
        /// Action owner with infos -6, -4, -3, -2 and 1, each named "Action" plus its index; the
        /// tests generate with -4 and expect 1 to be rejected.
        /// </summary>
        private sealed class Script : ActionOwner
        {
            private readonly Dictionary<int, ActionInfo> m_infos = new[] { -6, -4, -3, -2, 1 }.ToDictionary(i => i, i => new ActionInfo(i, "Action" + i));

            public override IDictionary<int, ActionInfo> Infos { get { return m_infos; } }

            public override IActionEdit CreateAction(ActionInfo info)
            {
                // Index -6 gives a comment action and every other index a property action, which
                // is how InternalAndEncryptedObjectsGiveComments tells comments apart with OfType.
                return info.Index == -6 ? new CommentActionEdit(info) : (IActionEdit)new DDLPropActionEdit(this, info);
            }
        }

        #endregion

        /// <summary>
        /// Two divisors of the same platform that differ only by version, so declarations under
        /// Condition(V2) apply to V2 alone.
        /// </summary>
        private static readonly Divisor V1 = new Divisor(ProviderPlatforms.SqlServer, new Version(1, 0));
        private static readonly Divisor V2 = new Divisor(ProviderPlatforms.SqlServer, new Version(2, 0));
        private static readonly TypeInfo Table = new TypeInfo(ProviderPlatforms.SqlServer, "Table", 0x4000);
        private static readonly TypeInfo Column = new TypeInfo(ProviderPlatforms.SqlServer, "Column", 0x8000);
        private static readonly TypeInfo Index = new TypeInfo(ProviderPlatforms.SqlServer, "Index", 0x10000);
        private static readonly PropertyInfo<string> Comment = new PropertyInfo<string>(1, "Comment");
        private static readonly PropertyInfo<bool> Nullable = new PropertyInfo<bool>(2, "Nullable");
        private static readonly PropertyInfo<string> Owner = new PropertyInfo<string>(3, "Owner");
        /// <summary>
        /// Ref holds a path to another object; Model points it at "other" with type index
        /// Table.Index | 1, which is 0x4001.
        /// </summary>
        private static readonly PropertyInfo<SearchLevels> Ref = new PropertyInfo<SearchLevels>(4, "Ref");
        private static readonly PropertyInfo<string> Hidden = new PropertyInfo<string>(5, "Hidden");

        /// <summary>
        /// Fills every facet of the generator through its interfaces: all three types with item
        /// type 0 and one-level names, Table with Comment, Hidden and Ref for all divisors and
        /// Owner for V2 only, Column with Nullable, property moves, V2 all-level names for Table,
        /// Table post handling, and Table's child workers.
        /// </summary>
        private static ActionGenSetGenerator<Divisor, HolderContext, Context> Declare()
        {
            var g = new ActionGenSetGenerator<Divisor, HolderContext, Context>();
            // A condition that holds for every divisor.
            var full = Condition<Divisor>.Full;
            // For each type: register it as a common object, give it item type 0 and default its
            // name strategy to OneLevel, which DeclarationsHoldPerDivisor expects to name T alone
            // on V1.
            foreach (var type in new[] { Table, Column, Index })
            {
                ((ICommonObjectContainer<Divisor, TypeInfo>)g).AddCommonObject(full, type);
                ((ITypeSetGeneratorItemTypeSetter<Divisor>)g).GetMainType(type).AddItemType(full, 0);
                ((ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, ActionObjNameDelegate<Context>>>)g).GetSetter(type).SetValue(full, Names.OneLevel);
            }
            var props = ((IPropertyTypeSetGenerator<Divisor>)g).GetMainTypeSetter(Table);
            props.AddProperty(full, Comment);
            props.AddProperty(full, Hidden);
            props.AddProperty(full, Ref);
            // Owner is declared only for V2, so V1's Table item type has 3 properties and V2's has
            // 4.
            props.AddProperty(new Condition<Divisor>(V2), Owner);
            ((IPropertyTypeSetGenerator<Divisor>)g).GetMainTypeSetter(Column).AddProperty(full, Nullable);

            var moves = (ISetGeneratorFiller<TypeInfo, IMovePropertyMethodSetter<Divisor, HolderContext, Context>>)g;
            // Column's Nullable is moved with the boolean strategy;
            // GeneratesTheActionTreeOfAnObject expects column A's false value in its action.
            moves.GetSetter(Column).SetValue(full, Nullable, Moves.MoveBooleanProperty);
            // On V2 the table's Owner is taken from holder.Parent, the schema dbo whose Owner is
            // "sa"; a parentless table is expected to get no Owner.
            moves.GetSetter(Table).SetValue(new Condition<Divisor>(V2), Owner, Moves.MoveFromReferencedObject(Owner, holder => holder.Parent));

            var names = (ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, ActionObjNameDelegate<Context>>>)g;
            // On V2 Table names use all levels, dbo and T, instead of one; the statement after it
            // sets Table post handling with no condition, which the generation test expects to
            // show as BeginAndEndGroup on the table's edit.
            names.GetSetter(Table).SetValue(new Condition<Divisor>(V2), Names.AllLevels);
            ((ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, PostActionHandlingDelegate<Context>>>)g).GetSetter(Table)
                .SetValue(PostHandlingStrategies<Context>.SetBeginAndEndGroup);

            // Columns are the table's required children for all divisors; indexes are extra
            // children on V2 only, so V1 finds no extra child and V2 finds IX.
            var children = ((IChildrenWorkerSetterGenerator<Divisor, Context>)g).GetSetter(Table);
            children.RequiredWorker(Column.Index, true);
            children.ExtraWorker(new Condition<Divisor>(V2), Index.Index, false);
            return g;
        }

        /// <summary>
        /// Builds schema dbo (type 0x2000, not declared in the generator) with Owner "sa", table T
        /// with Comment, Hidden and Ref, columns B (Nullable true) and A (Nullable false), and
        /// index IX; the table is returned and the schema given out.
        /// </summary>
        private static Obj Model(out Obj schema)
        {
            schema = new Obj("dbo", new TypeInfo(ProviderPlatforms.SqlServer, "Schema", 0x2000));
            schema.Values.SetProperty(Owner, "sa");
            var table = new Obj("T", Table, schema);
            table.Values.SetProperty(Comment, "the table");
            table.Values.SetProperty(Hidden, "x");
            table.Values.SetProperty(Ref, new SearchLevels<string>(0, new SearchLevel<string>("other", Table.Index | 1)));
            new Obj("B", Column, table).Values.SetProperty(Nullable, true);
            new Obj("A", Column, table).Values.SetProperty(Nullable, false);
            new Obj("IX", Index, table);
            return table;
        }

        /// <summary>
        /// The context resolves children through the set of the divisor given here; mode defaults
        /// to Default and options to null.
        /// </summary>
        private static Context NewContext(ActionGenSetGenerator<Divisor, HolderContext, Context> g, Divisor divisor, GenerationModes mode = GenerationModes.Default, OptionsStorage options = null)
        {
            var set = g.GetSet(divisor);
            return new Context(index => set.GetItemType(index), mode, options);
        }

        [Fact]
        public void DeclarationsHoldPerDivisor()
        {
            var g = Declare();
            Obj schema;
            var table = Model(out schema);
            var v1 = g.GetSet(V1).GetItemType(Table.Index);
            var v2 = g.GetSet(V2).GetItemType(Table.Index);
            // The same V1 context serves both item types below, so the two naming results differ
            // only by the set each item type came from.
            var context = NewContext(g, V1);

            Assert.Equal(new[] { "T" }, v1.GetActionObjName(table, context).Select(l => l.Index));
            // The V2 item type, called with a V1 context, is still expected to give the all-level
            // name, so naming follows the item type's set.
            Assert.Equal(new[] { "dbo", "T" }, v2.GetActionObjName(table, context).Select(l => l.Index));
            Assert.Equal(3, v1.Properties.Count());
            Assert.Equal(4, v2.Properties.Count());
            // Required children come out as A, B though Model added B first.
            Assert.Equal(new[] { "A", "B" }, v1.GetChildren(table, ChildrenTypes.Required, context).Select(c => c.Name));
            Assert.Empty(v1.GetChildren(table, ChildrenTypes.Extra, context));
            // Only the V2 item type has IX as an extra child.
            Assert.Equal(new[] { "IX" }, v2.GetChildren(table, ChildrenTypes.Extra, context).Select(c => c.Name));
        }

        [Fact]
        public void GeneratesTheActionTreeOfAnObject()
        {
            var g = Declare();
            Obj schema;
            var table = Model(out schema);
            // Hidden is marked Internal, and the test still expects its value "x" on the generated
            // edit in Strict mode.
            table.Values.States[Hidden] = PropertyContextStates.Internal;
            var context = NewContext(g, V2, GenerationModes.Strict);
            context.Mappings[Comment] = new PropertyValue<string>("mapped");
            var script = new Script();

            // Generation starts from the V2 table item type with info -4; its actions are expected
            // to be added to the script.
            g.GetSet(V2).GetItemType(table.TypeIndex).GenerateAction(script.Infos[-4], script, table, context);

            // Exactly one top-level action is expected: the table's, with the columns and index
            // below it.
            var edit = (DDLPropActionEdit)Assert.Single(script.SubActions);
            Assert.Equal(new[] { "dbo", "T" }, edit.Object.Select(l => l.Index));
            Assert.Equal("mapped", ((IPropertyValue<string>)edit.Properties.GetProperty(Comment)).Value);
            Assert.Equal("x", ((IPropertyValue<string>)edit.Properties.GetProperty(Hidden)).Value);
            // "sa" comes from the schema through the V2 Owner move, since T itself stores no
            // Owner.
            Assert.Equal("sa", ((IPropertyValue<string>)edit.Properties.GetProperty(Owner)).Value);
            // The Ref path "other" is expected back resolved under the table's parent: dbo, other.
            Assert.Equal(new[] { "dbo", "other" }, ((SearchLevels<string>)((IPropertyValue<SearchLevels>)edit.Properties.GetProperty(Ref)).Value).Select(l => l.Index));
            Assert.Equal(ActionConfigurations.BeginAndEndGroup, edit.Configurations);
            var children = edit.SubActions.Cast<DDLPropActionEdit>().ToList();
            // Children follow required then extra order: A and B, then IX.
            Assert.Equal(new[] { "A", "B", "IX" }, children.Select(c => c.Object.LastLevel.Index));
            Assert.False(((IPropertyValue<bool>)children[0].Properties.GetProperty(Nullable)).Value);
            Assert.Equal(new[] { "A", "B", "IX" }, context.GetCompletedObjects().Select(l => l.LastLevel.Index));
            // No action edit is expected to be left current once generation ends.
            Assert.Null(context.CurrentActionEdit);

            // the referenced object the owner is moved from is absent: the table is generated without an owner
            g.GetSet(V2).GetItemType(Table.Index).GenerateAction(script.Infos[-4], script, new Obj("L", Table), NewContext(g, V2));
            // The parentless table's edit is the second sub-action of the same script.
            Assert.Null(((DDLPropActionEdit)script.SubActions[1]).Properties.GetProperty(Owner));
        }

        [Fact]
        public void PropertiesAreLeftOutByStateDefaultsAndContext()
        {
            var g = Declare();
            Obj schema;
            var table = Model(out schema);
            // Comment and Hidden are marked default; Hidden is also Internal and Ref is Missing,
            // so on V1 (Comment, Hidden, Ref) each property has a reason to be left out.
            table.Values.Defaults.Add(Comment);
            table.Values.Defaults.Add(Hidden);
            table.Values.States[Hidden] = PropertyContextStates.Internal;
            table.Values.States[Ref] = PropertyContextStates.Missing;
            // withDefaults and ignoring share this storage, and IncludePropertyDefaults is set
            // before either of them generates.
            var options = new OptionsStorage(ProviderPlatforms.SqlServer, new[] { OptionGroups.Script.ObjectToAction });
            var withDefaults = NewContext(g, V1, GenerationModes.Default, options);
            options.Set(CommonOptions.Script.ObjectToAction.IncludePropertyDefaults, true);
            var script = new Script();

            // A context without options is expected to keep no property: 0 in edits[0].
            g.GetSet(V1).GetItemType(Table.Index).GenerateAction(script.Infos[-4], script, table, NewContext(g, V1));
            // With IncludePropertyDefaults only Comment is expected back; Hidden stays out though
            // it is also a default, and so does the Missing Ref.
            g.GetSet(V1).GetItemType(Table.Index).GenerateAction(script.Infos[-4], script, table, withDefaults);
            var ignoring = NewContext(g, V1, GenerationModes.Default, options);
            ignoring.Ignored.Add(Comment.Index);
            // The same options with Comment's index ignored leave nothing again: 0 in edits[2].
            g.GetSet(V1).GetItemType(Table.Index).GenerateAction(script.Infos[-4], script, table, ignoring);

            var edits = script.SubActions.Cast<DDLPropActionEdit>().ToList();
            Assert.Equal(0, edits[0].Properties.Count);
            Assert.Equal(1, edits[1].Properties.Count);
            Assert.NotNull(edits[1].Properties.GetProperty(Comment));
            Assert.Equal(0, edits[2].Properties.Count);
        }

        [Fact]
        public void InternalAndEncryptedObjectsGiveComments()
        {
            var g = Declare();
            var generate = (ISetGeneratorFiller<TypeInfo, ISetterWithItemTypes<Divisor, GenerateActionDelegate<HolderContext, Context>>>)g;
            // Table actions now go through the encryption check and Column actions through the
            // internal strategy, replacing the default generation for all item types.
            generate.GetSetter(Table).SetValue(Generate.CheckEncryption);
            generate.GetSetter(Column).SetValue(Generate.Internal);
            Obj schema;
            var table = Model(out schema);
            var encrypted = new Obj("ENC1", Table, schema);
            var script = new Script();

            // ENC1 is encrypted by its name, so the first comment is expected to name it in
            // brackets.
            g.GetSet(V1).GetItemType(Table.Index).GenerateAction(script.Infos[-4], script, encrypted, NewContext(g, V1));
            // The first child of T is B; the internal strategy is expected to give the "DDL is not
            // supported" comment.
            g.GetSet(V1).GetItemType(Column.Index).GenerateAction(script.Infos[-4], script, table.GetChildren().First(), NewContext(g, V1));
            // In Template mode the encrypted table is expected to give a property action, not a
            // comment: SubActions[2] is a DDLPropActionEdit.
            g.GetSet(V1).GetItemType(Table.Index).GenerateAction(script.Infos[-4], script, encrypted, NewContext(g, V1, GenerationModes.Template));
            // The broken-object message is added straight to the script and uses the bracketed
            // last level, [T].
            Generate.GenerateBrokenObjectMessage(script, table.GetSearchLevels(), NewContext(g, V1));

            var comments = script.SubActions.OfType<CommentActionEdit>().ToList();
            Assert.Equal("Can't script encrypted object [ENC1]", comments[0].Text);
            Assert.Equal("DDL is not supported for this object.", comments[1].Text);
            Assert.Equal("DDL is not supported for the broken object [T].", comments[2].Text);
            Assert.IsType<DDLPropActionEdit>(script.SubActions[2]);
        }

        [Fact]
        public void AnActionInfoTheContextDoesNotAcceptThrows()
        {
            var g = Declare();
            Obj schema;
            var table = Model(out schema);
            var script = new Script();

            // Info 1 is expected to be refused with an ApplicationException.
            Assert.Throws<ApplicationException>(() =>
                g.GetSet(V1).GetItemType(Table.Index).GenerateAction(script.Infos[1], script, table, NewContext(g, V1)));
            // A Column item type given a table object is expected to throw an ArgumentException.
            Assert.Throws<ArgumentException>(() =>
                g.GetSet(V1).GetItemType(Column.Index).GenerateAction(script.Infos[-4], script, table, NewContext(g, V1)));
            // Neither refused call may leave an action in the script.
            Assert.Equal(0, script.SubActionsCount);
        }

        [Fact]
        public void SystemNamedObjectsLoseTheirNameUnlessFake()
        {
            var g = Declare();
            Obj schema;
            var table = Model(out schema);
            var system = new Obj("SYS_1", Table, schema);
            var context = NewContext(g, V1);
            // A fake holder made from SYS_1's path carries the same name.
            var fake = new ObjectProperties.Properties.PropertyFakeHolder(null, system.GetSearchLevels());

            // The system-named table's last level is expected to lose its name (null).
            Assert.Null(Names.OneLevelSystemNamed(system, context).LastLevel.Index);
            Assert.Equal("T", Names.OneLevelSystemNamed(table, context).LastLevel.Index);
            // The fake holder is expected to keep SYS_1 though the name starts with SYS.
            Assert.Equal("SYS_1", Names.OneLevelSystemNamed(fake, context).LastLevel.Index);
        }
    }
}
