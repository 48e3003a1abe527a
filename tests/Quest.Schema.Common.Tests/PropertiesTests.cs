/*
 * Tests the property declaration sets that generators build per divisor, and the collection that
 * holds one object's property values against those declarations. CreateModelGenerator declares one
 * Table type with a plain item type and a Temp item type. It adds properties, defaults and
 * context-enabled methods, some limited to V2 by the OnlyV2 condition, and gives Owner a
 * holder-value method. The declaration tests ask the generator for the set of each divisor and
 * check what each item type receives. The value tests build a Holder, whose TableProperties check
 * each value against the item type passed to the Holder constructor; they set, clear and clone
 * values and read context states.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.Collection;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.ObjectProperties.Storage;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.ObjectProperties;
using Quest.Schema.Common.ObjectProperties.Collection;
using Quest.Schema.Common.ObjectProperties.Collection.Common;
using Quest.Schema.Common.ObjectProperties.Properties;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextEnabledMethod;
using Quest.Schema.Common.Types.Interfaces.Properties.Strategy.Default;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Shared;
using Xunit;
using ContextDefaults = Quest.Schema.Common.Types.Interfaces.Properties.Strategy.ContextDefaults;
using HolderValues = Quest.Schema.Common.Types.Interfaces.Properties.Strategy.GetHolderPropertyMethod;
using ModelProperty = Quest.Schema.Common.ObjectProperties.Properties.Model.IProperty<Quest.Schema.Common.Tests.PropertiesTests.Ctx>;
using ModelDeclarations = Quest.Schema.Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<Quest.Schema.Common.ObjectProperties.Properties.Model.IProperty<Quest.Schema.Common.Tests.PropertiesTests.Ctx>, Quest.Schema.Common.Tests.PropertiesTests.Ctx>;
using ModelItemType = Quest.Schema.Common.Types.Properties.Common.ItemType<Quest.Schema.Common.ObjectProperties.Properties.Model.IProperty<Quest.Schema.Common.Tests.PropertiesTests.Ctx>, Quest.Schema.Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<Quest.Schema.Common.ObjectProperties.Properties.Model.IProperty<Quest.Schema.Common.Tests.PropertiesTests.Ctx>, Quest.Schema.Common.Tests.PropertiesTests.Ctx>>;

namespace Quest.Schema.Common.Tests
{
    public sealed class PropertiesTests
    {
        /// <summary>
        /// Adds nothing to its base; it gives the generic generator, collection and property types
        /// a concrete context type, and fresh instances are passed wherever a ContextEnabled check
        /// needs a context.
        /// </summary>
        public sealed class Ctx : PropertyHolderContextBase
        {
        }

        /// <summary>
        /// Extension number shared by the Temp item type, the ExtensionInfo of Table and the IsTemp
        /// property; OR-ing it into the main index selects the temp item type, e.g. 0x4000 | 1 =
        /// 0x4001.
        /// </summary>
        private const int Temp = 1;
        /// <summary>
        /// V1 and V2 differ only in version, so any difference between their sets comes from
        /// declarations conditioned on OnlyV2; in these tests V2's set receives those declarations
        /// and V1's does not.
        /// </summary>
        private static readonly Divisor V1 = new Divisor(ProviderPlatforms.SqlServer, new Version(10, 0));
        private static readonly Divisor V2 = new Divisor(ProviderPlatforms.SqlServer, new Version(11, 0));
        private static readonly Condition<Divisor> OnlyV2 = new Condition<Divisor>(V2);
        /// <summary>
        /// Main type index 0x4000 leaves the low bit free for the extension number, so plain and
        /// temp item types are 0x4000 and 0x4001.
        /// </summary>
        private static readonly TypeInfo Table = new TypeInfo(ProviderPlatforms.SqlServer, "Table", 0x4000, new ExtensionInfo(Temp, "Temp"));
        /// <summary>
        /// Each property has a distinct id; the generic argument sets the value type that
        /// SetProperty and GeneratePropertyValue take.
        /// </summary>
        private static readonly PropertyInfo<string> Owner = new PropertyInfo<string>(1, "Owner");
        private static readonly PropertyInfo<int> Size = new PropertyInfo<int>(2, "Size");
        private static readonly PropertyInfo<bool> Logged = new PropertyInfo<bool>(3, "Logged");
        private static readonly PropertyInfo<string> Comment = new PropertyInfo<string>(4, "Comment");
        /// <summary>
        /// An extension property tied to Temp: its declared value is derived from the item type's
        /// extension, 1 on the temp item type and 0 on the plain one, and values for it cannot be
        /// set on an object.
        /// </summary>
        private static readonly ExtensionPropertyInfo IsTemp = new ExtensionPropertyInfo(5, "IsTemp", Temp);

        // The caller's parts: a model object holding its property values over its item type's declarations.
        private sealed class Holder : IPropertyHolder
        {
            /// <summary>
            /// The property collection receives this holder, a fresh Ctx and the given item type,
            /// so which properties the holder accepts depends on the divisor and extension of the
            /// item type the caller passes.
            /// </summary>
            public Holder(ModelItemType type, IPropertyHolder parent)
            {
                Parent = parent;
                Properties = new TableProperties(this, new Ctx(), type);
            }

            /// <summary>
            /// Name and TypeIndex are fixed: TypeIndex stays Table.Index even when the holder is
            /// built over the temp item type.
            /// </summary>
            public string Name => "t1";
            public int TypeIndex => Table.Index;
            public IPropertyHolder Parent { get; }
            /// <summary>
            /// Reads through Parent, so it needs a non-null parent; CreateHolder always supplies
            /// one.
            /// </summary>
            public int ParentTypeIndex => Parent.TypeIndex;
            public bool IsBroken => false;
            public bool IsFake => false;
            public IPropertyCollection Properties { get; }
            /// <summary>
            /// The search-level members throw NotSupportedException, so any path that resolves
            /// search levels through this holder fails instead of returning a guess.
            /// </summary>
            public SearchLevels<string> ResolveLevels(SearchLevels levels) => throw new NotSupportedException();
            public SearchLevels<string> ResolveLevelsToStrong(SearchLevels levels) => throw new NotSupportedException();
            public SearchLevels<string> GetSearchLevels() => throw new NotSupportedException();
            /// <summary>
            /// The holder has no children; both overloads return an empty array whatever filters
            /// are passed.
            /// </summary>
            public IEnumerable<IPropertyHolder> GetChildren() => new IPropertyHolder[0];
            public IEnumerable<IPropertyHolder> GetChildren(params int[] filters) => new IPropertyHolder[0];
        }

        /// <summary>
        /// Value collection for Holder; it keeps its own reference to the item type to answer Type
        /// and to look up declaration defaults.
        /// </summary>
        private sealed class TableProperties : PropertyCollectionBase<Holder, PropertyStorage, ModelProperty, ModelDeclarations, Ctx>
        {
            private readonly ModelItemType m_type;

            public TableProperties(Holder holder, Ctx context, ModelItemType type) : base(holder, context, type)
            {
                m_type = type;
            }

            /// <summary>
            /// Used only by Clone; the base copy constructor copies the stored values, and
            /// PropertyValuesOfAnObject expects a clone to keep its values when the original later
            /// changes.
            /// </summary>
            private TableProperties(TableProperties original) : base(original)
            {
                m_type = original.m_type;
            }

            public override ITypeWithProperties<ModelProperty, ModelDeclarations> Type => m_type;
            /// <summary>
            /// Returns the stored value, or the declaration's Default when nothing is stored; after
            /// Size is set to 16 on a V2 holder, nothing is stored and 16 comes from the
            /// declaration.
            /// </summary>
            public override IPropertyValue GetProperty(PropertyInfo property) => GetNoCheckProperty(property) ?? m_type.Properties[property].Default;
            /// <summary>
            /// Default means no stored value, not a value equal to the default; the base collection
            /// drops a value set equal to the default, which is why the two agree.
            /// </summary>
            public override bool IsPropertyDefault(PropertyInfo property) => GetNoCheckProperty(property) == null;
            public override IPropertyCollection Clone() => new TableProperties(this);
        }

        /// <summary>
        /// One generator object is cast to several setter interfaces, each adding one kind of
        /// declaration for Table; the model generator accepts a null constructor argument, unlike
        /// the action generator in ActionDeclarationsPerDivisor.
        /// </summary>
        private static Types.Properties.Model.PropertySetGenerator<Divisor, Ctx> CreateModelGenerator()
        {
            var generator = new Types.Properties.Model.PropertySetGenerator<Divisor, Ctx>(null);
            // Registers Table under the Full condition, so every divisor's set has it; each setter
            // below is fetched for this same Table.
            generator.AddCommonObject(Condition<Divisor>.Full, Table);
            var itemTypes = ((ITypeSetGeneratorItemTypeSetter<Divisor>)generator).GetMainType(Table);
            // Item types 0 and Temp give indexes 0x4000 and 0x4001.
            itemTypes.AddItemType(Condition<Divisor>.Full, 0);
            itemTypes.AddItemType(Condition<Divisor>.Full, Temp);

            // Properties added here reach every item type: Comment only in V2 sets, and IsTemp as
            // an extension property. Logged, added on the next line with Temp, reaches only the
            // temp item type.
            var allItemTypes = ((IPropertyTypeSetGenerator<Divisor>)generator).GetMainTypeSetter(Table);
            allItemTypes.AddProperty(Owner);
            allItemTypes.AddProperty(Size);
            allItemTypes.AddProperty(OnlyV2, Comment);
            allItemTypes.AddProperty(IsTemp);
            ((IPropertyTypeSetGeneratorWithItemTypes<Divisor>)generator).GetMainTypeSetter(Table).AddProperty(Logged, Temp);

            // Size defaults to 8 everywhere, and the OnlyV2 default replaces it with 16 in V2
            // sets.
            var defaults = ((IPropertyTypeSetGeneratorDefaultSetter<Divisor>)generator).GetMainTypeSetter(Table);
            defaults.AddDefault(Size, 8);
            defaults.AddDefault(OnlyV2, Size, 16);
            // Logged is NotPresent on the temp item type; in V2, Comment's state follows Owner:
            // Used while Owner holds a value, Optional once it is cleared.
            var contextEnabled = ((IPropertySetGeneratorWithContextEnabled<Divisor, Ctx>)generator).GetSetter(Table);
            contextEnabled.AddContextEnabledMethod(Logged, ContextEnabledMethods<Ctx>.NotPresent, Temp);
            contextEnabled.AddContextEnabledMethod(OnlyV2, Comment, ContextEnabledMethods<Ctx>.OptionalIfNull(Owner));
            ((HolderValues.IPropertyTypeSetGeneratorWithItemTypes<Divisor, Ctx>)generator).GetMainTypeSetter(Table)
                .SetGetHolderValueMethod(Owner, holder => holder.Parent.Name);
            // Owner's holder-value method reads the parent's name, which makes Owner a holder
            // property; with CreateHolder's parent it yields "dbo".
            return generator;
        }

        /// <summary>
        /// The parent is a fake holder whose single search level is named "dbo"; a
        /// PropertyFakeHolder takes its Name from its last level, which Owner's holder-value method
        /// returns.
        /// </summary>
        private static Holder CreateHolder(ModelItemType type)
        {
            var parent = new PropertyFakeHolder(null, new SearchLevels<string>(0, new SearchLevel<string>("dbo", 0x10)));
            return new Holder(type, parent);
        }

        [Fact]
        public void ModelDeclarationsPerDivisor()
        {
            var generator = CreateModelGenerator();
            var v1 = generator.GetSet(V1);
            var v2 = generator.GetSet(V2);
            // Sets are cached per divisor: asking again for V1 returns the same object.
            Assert.Same(v1, generator.GetSet(V1));

            var plain = v1.GetItemType(Table.Index).Properties;
            var temp = v1.GetItemType(Table.Index | Temp).Properties;
            // Names are sorted before comparing, so only membership counts, not enumeration order;
            // Logged appears only on the temp item type and Comment only in V2.
            Assert.Equal(new[] { "IsTemp", "Owner", "Size" }, SortedNames(plain));
            Assert.Equal(new[] { "IsTemp", "Logged", "Owner", "Size" }, SortedNames(temp));
            Assert.Equal(new[] { "Comment", "IsTemp", "Owner", "Size" }, SortedNames(v2.GetItemType(Table.Index).Properties));

            // The conditioned default applies per divisor: 8 in V1, 16 in V2, and Owner, having no
            // declared default, reports none.
            Assert.Equal(Size.GeneratePropertyValue(8), plain[Size].Default);
            Assert.Equal(Size.GeneratePropertyValue(16), v2.GetItemType(Table.Index).Properties[Size].Default);
            Assert.False(plain[Owner].HasDefault);

            // IsTemp's value comes from the item type's extension, and IsTemp is the only
            // extension property recorded on the Table object.
            Assert.Equal(IsTemp.GeneratePropertyValue(Temp), temp.GetExtensionValue(IsTemp));
            Assert.Equal(IsTemp.GeneratePropertyValue(0), plain.GetExtensionValue(IsTemp));
            Assert.Same(IsTemp, Assert.Single(v1.GetObject(Table.Index).ExtensionProperties).Info);

            // The holder is built on the plain item type, but the checks use the temp
            // declarations: Logged reports NotPresent, while Owner, with no context method,
            // reports DefaultValue.
            var holder = CreateHolder(v1.GetItemType(Table.Index));
            Assert.Equal(PropertyContextStates.NotPresent, temp[Logged].ContextEnabled(holder, new Ctx()));
            Assert.Equal(PropertyContextStates.DefaultValue, temp[Owner].ContextEnabled(holder, new Ctx()));
            // Only Logged is context-dependent on V1's temp item type, because Comment's context
            // method is V2-only.
            Assert.Same(Logged, Assert.Single(temp.ContextDepended).Info);
            Assert.True(plain[Owner].IsHolderProperty);
            Assert.False(plain[Size].IsHolderProperty);
            Assert.Equal(Owner.GeneratePropertyValue("dbo"), plain[Owner].GetHolderValue(holder));

            // Lookup by full item type index returns the same declaration objects; an index with
            // no item type in the set, 0x8000, gives false.
            IPropertyDeclarationCollection collection;
            Assert.True(v1.TryGetPropertyDeclarationCollection(Table.Index | Temp, out collection));
            Assert.Same(temp[Logged], collection[Logged]);
            Assert.False(v1.TryGetPropertyDeclarationCollection(0x8000, out collection));
        }

        /// <summary>
        /// Three refusals: IsTemp declared per item type throws ArgumentException; a default for
        /// Logged on item type 0, where Logged is undeclared, throws ApplicationException; a
        /// context default as a plain model default is accepted when added but throws
        /// ArgumentException when GetSet builds the set.
        /// </summary>
        [Fact]
        public void ModelDeclarationsRefuseWrongDeclarations()
        {
            var generator = CreateModelGenerator();
            var defaults = ((IPropertyTypeSetGeneratorDefaultSetter<Divisor>)generator).GetMainTypeSetter(Table);
            var withItemTypes = ((IPropertyTypeSetGeneratorWithItemTypes<Divisor>)generator).GetMainTypeSetter(Table);
            Assert.Throws<ArgumentException>(() => withItemTypes.AddProperty(Condition<Divisor>.Full, IsTemp, Temp));
            Assert.Throws<ApplicationException>(() => defaults.AddDefault(Logged, true, 0));

            defaults.AddDefault(Size, (IPropertyValue<int>)new ContextDefaultInfo<int>("ServerDefault", 0));
            Assert.Throws<ArgumentException>(() => generator.GetSet(V1));
        }

        /// <summary>
        /// The action generator requires a non-null ActionInfo and exposes it as Index. Size gets a
        /// context default as its plain default everywhere, and as an allowed context default only
        /// in V2.
        /// </summary>
        [Fact]
        public void ActionDeclarationsPerDivisor()
        {
            Assert.Throws<ArgumentNullException>(() => new Types.Properties.Actions.PropertyTypeSetGenerator<Divisor, Ctx>(null));

            var info = new ActionInfo(-3, "CreateIndex");
            var generator = new Types.Properties.Actions.PropertyTypeSetGenerator<Divisor, Ctx>(info);
            Assert.Same(info, generator.Index);
            generator.AddCommonObject(Condition<Divisor>.Full, Table);
            ((ITypeSetGeneratorItemTypeSetter<Divisor>)generator).GetMainType(Table).AddItemType(Condition<Divisor>.Full, 0);
            var properties = ((IPropertyTypeSetGenerator<Divisor>)generator).GetMainTypeSetter(Table);
            properties.AddProperty(Owner);
            properties.AddProperty(Size);

            var serverDefault = new ContextDefaultInfo<int>("ServerDefault", 0);
            generator.GetMainTypeSetter(Table).AddDefault(Size, (IPropertyValue<int>)serverDefault);
            ((ContextDefaults.IPropertyTypeSetGeneratorWithItemTypes<Divisor>)generator).GetMainTypeSetter(Table)
                .AddContextDefault(OnlyV2, Size, serverDefault);
            ((IPropertySetGeneratorWithContextEnabled<Divisor, Ctx>)generator).GetSetter(Table)
                .AddContextEnabledMethod(Owner, ContextEnabledMethods<Ctx>.NotPresent);

            var v1 = generator.GetSet(V1).GetItemType(Table.Index).Properties;
            var v2 = generator.GetSet(V2).GetItemType(Table.Index).Properties;
            // In V1 the context default is Size's Default, yet V1 reports no context defaults; V2
            // accepts a new ServerDefault info with the same name and value and refuses an
            // Unlimited one.
            Assert.Same(serverDefault, v1[Size].Default);
            Assert.False(v1[Size].HasContextDefaults);
            Assert.False(v1[Size].SupportContextDefault(serverDefault));
            Assert.True(v2[Size].HasContextDefaults);
            Assert.True(v2[Size].SupportContextDefault(new ContextDefaultInfo<int>("ServerDefault", 0)));
            Assert.False(v2[Size].SupportContextDefault(new ContextDefaultInfo<int>("Unlimited", -1)));
            // Owner's NotPresent method makes it context-dependent, and its state can be read
            // without a holder.
            Assert.True(v1[Owner].IsContextDepend);
            Assert.Equal(PropertyContextStates.NotPresent, v1[Owner].ContextEnabled(null, new Ctx()));
        }

        [Fact]
        public void PropertyValuesOfAnObject()
        {
            var generator = CreateModelGenerator();
            // A V2 holder, so Comment is declared and its state follows Owner.
            var holder = CreateHolder(generator.GetSet(V2).GetItemType(Table.Index));
            var properties = holder.Properties;

            // Size 32 differs from V2's default 16, so it is stored; Owner goes through the
            // untyped overload; count is 2.
            properties.SetProperty(Size, 32);
            properties.SetProperty((PropertyInfo)Owner, (object)"dbo");
            Assert.Equal(2, properties.Count);
            Assert.Equal(32, properties.GetProperty(Size).Value);
            Assert.True(properties.TryGetNotNullProperty(Owner, out IPropertyValue<string> owner));
            Assert.Equal("dbo", owner.Value);
            Assert.True(properties.Contains(Owner));
            Assert.Equal(PropertyContextStates.Used, properties.GetPropertyContextState(Comment));

            // The clone is taken before the changes below, and keeps both values and Comment's
            // Used state.
            var clone = properties.Clone();
            // Setting Size to its V2 default removes the stored value, so count drops to 1, while
            // GetProperty still answers 16 from the declaration.
            properties.SetProperty(Size, 16);
            Assert.Equal(1, properties.Count);
            Assert.True(properties.IsPropertyDefault(Size));
            Assert.Equal(16, properties.GetProperty(Size).Value);
            Assert.Equal(2, clone.Count);
            Assert.Equal(PropertyContextStates.Used, clone.GetPropertyContextState(Comment));

            // Clearing Owner leaves nothing stored, so Comment falls back to Optional.
            properties.ClearProperty(Owner);
            Assert.Equal(0, properties.Count);
            Assert.Null(properties.GetNoCheckProperty(Owner));
            Assert.Equal(PropertyContextStates.Optional, properties.GetPropertyContextState(Comment));
            // RemoveProperty returns true because the clone still stores Size.
            Assert.True(clone.RemoveProperty(Size));
            Assert.Equal(1, clone.Count);
        }

        [Fact]
        public void PropertyValuesRefuseUndeclaredAndExtensionProperties()
        {
            // A plain V1 holder: Logged, declared only on the temp item type, and Comment,
            // declared only in V2, are both undeclared here.
            var holder = CreateHolder(CreateModelGenerator().GetSet(V1).GetItemType(Table.Index));
            var properties = holder.Properties;

            // Reads of undeclared properties answer false and a null out value; writes and
            // context-state reads throw ArgumentException.
            Assert.False(properties.Contains(Logged));
            Assert.False(properties.TryGetProperty(Comment, out IPropertyValue<string> comment));
            Assert.Null(comment);
            Assert.Throws<ArgumentException>(() => properties.SetProperty(Logged, true));
            Assert.Throws<ArgumentException>(() => properties.ClearProperty(Comment));
            Assert.Throws<ArgumentException>(() => properties.GetPropertyContextState(Logged));
            // An extension property's value cannot be set and throws ApplicationException; a null
            // value throws ArgumentNullException; no refusal leaves a value stored.
            Assert.Throws<ApplicationException>(() => properties.SetProperty(IsTemp, Temp));
            Assert.Throws<ArgumentNullException>(() => properties.SetProperty(Owner, (IPropertyValue)null));
            Assert.Equal(0, properties.Count);
        }

        /// <summary>
        /// Ordinal sort gives a fixed order for comparing names with the expected arrays.
        /// </summary>
        private static List<string> SortedNames(ModelDeclarations declarations)
        {
            var names = new List<string>();
            foreach (var declaration in declarations)
            {
                names.Add(declaration.Name);
            }
            names.Sort(StringComparer.Ordinal);
            return names;
        }
    }
}
