/*
 * Exercises the generator layer with xUnit: a concrete object type, its common declaration and a
 * set generator built from them, then value static generators and a lazily filled generator
 * selector. Each test declares objects or values under conditions over divisors (a platform plus a
 * version). It then asks for the set of one divisor or of several and checks which objects appear,
 * how their text is built, that repeated requests return the same instance, and which arguments
 * are refused with which exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Base.Static;
using Quest.Schema.Common.Base.Static.Typed;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Shared;
using Xunit;

namespace Quest.Schema.Common.Tests
{
  public class CoreTests
  {
    // The caller's part: concrete objects, their declarations and the generator.
    public sealed class Table : ConcreteObjectBase<string>
    {
      /// <summary>
      /// Filled only by CommonTable.CustomInitialize, for example "T for Oracle 10.0".
      /// </summary>
      public string Text;
    }

    public sealed class CommonTable : CommonObjectBase<Divisor, string, Table, NullContext>
    {
      /// <summary>
      /// Set by the tests on the declaration that AddCommonObject returns, and copied as the prefix
      /// of every concrete Table made from it.
      /// </summary>
      public string Caption;

      /// <summary>
      /// Runs once per concrete object with the divisors its set is built for, joining their
      /// ToString forms with ", ", so a set over V10 and V11 gives "V for Oracle 10.0, Oracle
      /// 11.0".
      /// </summary>
      protected override void CustomInitialize(Table concreteObj, NullContext context, Divisor[] divisors)
      {
        concreteObj.Text = Caption + " for " + string.Join(", ", divisors.Select(d => d.ToString()));
      }
    }

    public sealed class TableGenerator : SetGeneratorBase<Divisor, Set<string, Table>, string, CommonTable, Table, NullContext>
    {
      /// <summary>
      /// Every generator shares NullContext.Value as its context; nothing else is customized.
      /// </summary>
      public TableGenerator() : base(NullContext.Value) { }
    }

    public sealed class EvenValueSet : ValueStaticSet<int, string>
    {
      /// <summary>
      /// An index belongs to the set only when it is even: GetObject(3) throws ArgumentException
      /// and TryGetObject(3) returns false, while 2 yields the value.
      /// </summary>
      public override bool Contains(int index) { return index % 2 == 0; }
    }

    /// <summary>
    /// Same platform, differing only by major version; these are the points at which the tests
    /// evaluate conditions.
    /// </summary>
    private static readonly Divisor V10 = new Divisor(ProviderPlatforms.Oracle, new Version(10, 0));
    private static readonly Divisor V11 = new Divisor(ProviderPlatforms.Oracle, new Version(11, 0));

    [Fact]
    public void SetPerDivisorHoldsTheObjectsWhoseConditionIsTrue()
    {
      // "tables" holds for every divisor, "jobs" only for V11 and "views" for V10 and V11, so the
      // V10 set has two objects and the V11 set has three.
      var gen = new TableGenerator();
      gen.AddCommonObject(Condition<Divisor>.Full, "tables").Caption = "T";
      gen.AddCommonObject(new Condition<Divisor>(V11), "jobs").Caption = "J";
      gen.AddCommonObject(new Condition<Divisor>(V10, V11), "views").Caption = "V";

      var set = gen.GetSet(V10);
      // A new Divisor equal to V10 returns the same cached set, so the cache matches divisors by
      // equality, and the interface call shares that cache.
      Assert.Same(set, gen.GetSet(new Divisor(ProviderPlatforms.Oracle, new Version(10, 0))));
      Assert.Same(set, ((ISetGenerator)gen).GetSet(V10));
      Assert.Equal(V10, set.Divisor);
      Assert.Equal(new[] { "tables", "views" }, set.GetIndexes().OrderBy(i => i));
      Assert.Equal(2, set.Count);
      Assert.Equal("T for Oracle 10.0", set.GetObject("tables").Text);
      Assert.Equal("tables", set.GetObject("tables").Index);
      Assert.False(set.Contains("jobs"));
      Table jobs;
      Assert.False(set.TryGetObject("jobs", out jobs));
      Assert.Equal(3, gen.GetSet(V11).Count);

      // A set over several divisors keeps only the objects whose condition holds for all of them
      // ("jobs" fails at V10); it has no single Divisor, but both in Divisors.
      var both = gen.GetSet(new[] { V10, V11 });
      Assert.Equal(new[] { "tables", "views" }, both.GetIndexes().OrderBy(i => i));
      Assert.Equal("V for Oracle 10.0, Oracle 11.0", both.GetObject("views").Text);
      Assert.Null(both.Divisor);
      Assert.Equal(2, both.Divisors.Length);
      Assert.Equal("J", gen.GetCommonObject("jobs").Caption);
    }

    [Fact]
    public void SetGeneratorRefusesBadDeclarationsAndLookups()
    {
      var gen = new TableGenerator();
      gen.AddCommonObject(Condition<Divisor>.Full, "tables");
      // A repeated index is refused even under another condition; a null condition or index throws
      // ArgumentNullException, and an undeclared index in GetObject throws KeyNotFoundException.
      Assert.Throws<ArgumentException>(() => gen.AddCommonObject(new Condition<Divisor>(V10), "tables"));
      Assert.Throws<ArgumentNullException>(() => gen.AddCommonObject(null, "views"));
      Assert.Throws<ArgumentNullException>(() => gen.GetCommonObject(null));
      CommonTable common;
      Assert.Throws<ArgumentNullException>(() => gen.TryGetCommonObject(null, out common));
      Assert.False(gen.TryGetCommonObject("views", out common));
      Assert.Throws<KeyNotFoundException>(() => gen.GetSet(V10).GetObject("views"));
    }

    [Fact]
    public void StaticGeneratorGivesTheValueWhoseConditionHolds()
    {
      // The constructor's condition decides which divisors get a set at all. SetValue(value) sets
      // the default and SetValue(condition, value) overrides it where the condition holds: V10
      // reads "default" at any index, V11 reads "from 11".
      var gen = new ValueStaticGenerator<Divisor, int, string, TypedValueStaticSet<string>>(Condition<Divisor>.Full);
      gen.SetValue("default");
      gen.SetValue(new Condition<Divisor>(V11), "from 11");

      var set10 = gen.GetSet(V10);
      Assert.Same(set10, gen.GetSet(V10));
      Assert.Equal("default", set10.GetObject(42));
      Assert.Equal("default", set10.GetDefaultObject());
      string value;
      Assert.True(gen.GetSet(V11).TryGetObject(7, out value));
      Assert.Equal("from 11", value);

      // Built for V11 only, so GetSet(V10) returns null rather than an empty set.
      var only11 = new ValueStaticGenerator<Divisor, int, string, EvenValueSet>(new Condition<Divisor>(V11));
      only11.SetValue("even");
      Assert.Null(only11.GetSet(V10));
      Assert.Equal("even", only11.GetSet(V11).GetObject(2));
      Assert.Throws<ArgumentException>(() => only11.GetSet(V11).GetObject(3));
      Assert.False(only11.GetSet(V11).TryGetObject(3, out value));
    }

    [Fact]
    public void StaticGeneratorRefusesNullValuesAndConditions()
    {
      Assert.Throws<ArgumentNullException>(() => new StaticGenerator<Divisor, ISet<int, string>>(null));
      var gen = new ValueStaticGenerator<Divisor, int, string, TypedValueStaticSet<string>>(Condition<Divisor>.Full);
      Assert.Throws<ArgumentNullException>(() => gen.SetValue((string)null));
      Assert.Throws<ArgumentNullException>(() => gen.SetValue(null, "x"));
    }

    [Fact]
    public void GeneratorSelectorCreatesGeneratorsLazilyAndSelectsTheirSets()
    {
      // Records, in order, which generator factories have run.
      var created = new List<string>();
      // Each holder's factory builds a generator that gives its text by default and the text plus
      // " 11" at V11.
      Func<string, string, GeneratorHolder<string, StaticGenerator<Divisor, ISet<int, string>>>> holder = (key, text) =>
        new GeneratorHolder<string, StaticGenerator<Divisor, ISet<int, string>>>(key, () =>
        {
          created.Add(key);
          var gen = new ValueStaticGenerator<Divisor, int, string, TypedValueStaticSet<string>>(Condition<Divisor>.Full);
          gen.SetValue(text);
          gen.SetValue(new Condition<Divisor>(V11), text + " 11");
          return gen;
        });
      var selector = new GeneratorSelector<string, Divisor, StaticGenerator<Divisor, ISet<int, string>>, ISet<int, string>>(
        holder("names", "N"), holder("ids", "I"));

      // Nothing is built at construction; GetGenerator builds only the requested key and then
      // reuses it, and Initialize builds the rest without rebuilding "names".
      Assert.Empty(created);
      Assert.Same(selector.GetGenerator("names"), selector.GetGenerator("names"));
      Assert.Equal(new[] { "names" }, created);
      selector.Initialize();
      Assert.Equal(new[] { "names", "ids" }, created);

      // Set selectors are cached per divisor and index each generator's set by its key.
      var sets = selector.GetSetSelector(V10);
      Assert.Same(sets, selector.GetSetSelector(V10));
      Assert.Equal("N", sets["names"].GetObject(1));
      Assert.Equal("I", sets["ids"].GetObject(1));
      Assert.Equal("I 11", selector.GetSetSelector(V11)["ids"].GetObject(1));
      // An unknown key throws ApplicationException, and a selector with no holders is refused with
      // ArgumentException.
      Assert.Throws<ApplicationException>(() => selector.GetGenerator("unknown"));
      Assert.Throws<ArgumentException>(() => new GeneratorSelector<string, Divisor, StaticGenerator<Divisor, ISet<int, string>>, ISet<int, string>>());
    }
  }
}
