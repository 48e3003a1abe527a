using System;

namespace Quest.Schema.Common.Interfaces.Searching
{
  /// <summary>
  /// Where the search text is looked for.
  /// </summary>
  [Flags]
  public enum SearchOptions
  {
    None = 0,
    SearchInNames = 1,
    SearchInActionNames = 2,
    SearchInDeclaration = 4
  }
}
