using System;
using Quest.Schema.Common.Scripts.ScriptFormatter;

namespace Quest.Schema.Common.Example
{
  public static class Program
  {
    public static void Main()
    {
      var formatter = new ScriptPartsFormatter<string>();
      formatter.ReadFromString("SELECT name\nFROM sysobjects\nWHERE type = 'U'\n");
      formatter.Where.AddSubPart("name LIKE 'a%'");
      Console.WriteLine(formatter.GetScript());
    }
  }
}
