/*
 * Acts as an empty, read-only tree collection, shared as a single Instance for each set of type
 * arguments. Its reads report nothing: a count of zero, empty enumerations, no index found and a
 * null item from lookups. Its mutating operations, adding, removing and changing an item's type,
 * throw.
 */
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Tree.Base;
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Shared.Collections;

namespace Quest.Schema.Common.Tree.Base.Collections
{
  public sealed class CollectionNull<TIndex, TType, TContent> :
    Collection<TIndex, TType, TContent>
    where TIndex : IEquatable<TIndex>
    where TType : ITreeType
    where TContent : ItemContent<TIndex>
  {
    #region Constructors

    /// <summary>
    /// The private constructor means the only instance is the static Instance.
    /// </summary>
    private CollectionNull() { }

    #endregion

    #region Properties

    public override int Count { get { return 0; } }

    #endregion

    #region Overrides of Collection<TIndex,TType,TContent>

    internal override void ChangeTypeExtension(Item<TIndex, TType, TContent> item, TType newType)
    {
      throw new Exception("It's null collection. Operation not supported!");
    }

    public override IEnumerator<Item<TIndex, TType, TContent>> GetEnumerator()
    {
      return NullEnumerator<Item<TIndex, TType, TContent>>.Instance;
    }

    internal override void Add(Item<TIndex, TType, TContent> item)
    {
      throw new Exception("It's null collection. Operation not supported!");
    }

    internal override void Remove(Item<TIndex, TType, TContent> item)
    {
      throw new Exception("It's null collection. Operation not supported!");
    }

    internal override bool CheckIndexExists(TIndex index)
    {
      return false;
    }

    /// <summary>
    /// The item comes back null and the result is false, whatever index and type indexes are
    /// passed.
    /// </summary>
    public override bool TryGetItem(TIndex index, IList<int> typeIndexes, out Item<TIndex, TType, TContent> item)
    {
      item = null;
      return false;
    }

    /// <summary>
    /// The filter mask is ignored because the collection holds no items.
    /// </summary>
    public override IEnumerable<Item<TIndex, TType, TContent>> GetItems(int filterMask)
    {
      return NullEnumerable<Item<TIndex, TType, TContent>>.Instance;
    }

    #endregion

    #region Data

    /// <summary>
    /// Each closed generic type builds its own instance once.
    /// </summary>
    public static readonly Collection<TIndex, TType, TContent> Instance = new CollectionNull<TIndex, TType, TContent>();

    #endregion
  }
}
