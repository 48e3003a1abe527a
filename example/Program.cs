/*
 * Declares an Oracle table type for every divisor and a view type only for version 11, adds item
 * types to them under conditions, then asks the generator for the set of each version and prints
 * its item types.
 */
using System;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Types.Interfaces.Types;
using Quest.Schema.Common.Types.Model;
using Quest.Shared;

namespace Quest.Schema.Common.Example
{
  using Generator = TypeSetGenerator<Divisor,
    CommonMainType<Divisor, MainType<ItemType>, CommonItemType<Divisor, ItemType, NullContext>, ItemType, NullContext>,
    MainType<ItemType>, CommonItemType<Divisor, ItemType, NullContext>, ItemType, NullContext>;

  public static class Program
  {
    public static void Main()
    {
      // Divisors are equal by type, platform and version, so these two are distinct keys for the
      // generator.
      var v10 = new Divisor(ProviderPlatforms.Oracle, new Version(10, 0));
      var v11 = new Divisor(ProviderPlatforms.Oracle, new Version(11, 0));
      var table = new TypeInfo(ProviderPlatforms.Oracle, "Table", 0x4000, new ExtensionInfo(1, "Temporary"));
      var view = new TypeInfo(ProviderPlatforms.Oracle, "View", 0x8000);

      // Declared once, under conditions on the divisors ...
      var generator = new Generator(NullContext.Value);
      generator.AddCommonObject(Condition<Divisor>.Full, table);
      // A condition listing only v11 holds for v11 and not for v10, so the view is declared for
      // version 11 alone.
      generator.AddCommonObject(new Condition<Divisor>(v11), view);
      // The cast throws InvalidCastException unless the generator implements the item type setter.
      var itemTypes = (ITypeSetGeneratorItemTypeSetter<Divisor>)generator;
      itemTypes.GetMainType(table).AddItemType(0);
      itemTypes.GetMainType(table).AddItemType(new Condition<Divisor>(v11), 1);
      itemTypes.GetMainType(view).AddItemType(0);

      // ... and generated per divisor.
      foreach (var divisor in new[] { v10, v11 })
      {
        var set = generator.GetSet(divisor);
        Console.WriteLine("{0}:", divisor);
        foreach (var itemType in set.ItemTypes)
        {
          Console.WriteLine("  0x{0:X} {1}{2}", itemType.Index, itemType.Info.Name, itemType.Info.ExtensionInfos.ConvertToString(itemType.Index));
        }
      }
    }
  }
}
