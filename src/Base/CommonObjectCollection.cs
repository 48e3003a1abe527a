using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Declarations.Base;
using Quest.Shared.Diagnostics;

namespace Quest.Schema.Common.Base
{
	/// <summary>
	/// The collection of object typed of <see cref="ICommonObject{TDvsr}"/> contains <typeparamref name="TDvsr"/>.
	/// </summary>
	/// <typeparam name="TIndex">The type of the index.</typeparam>
	/// <typeparam name="TCommonObject">The type of the common object.</typeparam>
	/// <typeparam name="TDvsr">The type of the dvsr.</typeparam>
	/// <typeparam name="TConcreteObject">The type of the concrete object.</typeparam>
	/// <typeparam name="TContext">The type of the context.</typeparam>
	[DebuggerTypeProxy(typeof (CommonObjectCollection<,,,,>.DebugView))]
	[DebuggerDisplay("Count: {Count}")]
	public sealed class CommonObjectCollection<TIndex, TCommonObject, TDvsr, TConcreteObject, TContext> : IEnumerable<TCommonObject>
		where TConcreteObject : IConcreteObjectBase<TIndex>
	{
		/// <summary>
		/// The m dictionary
		/// </summary>
		private readonly Dictionary<TIndex, TCommonObject> m_dictionary;

		/// <summary>
		/// Initializes a new instance of the CommonObjectCollection class.
		/// </summary>
		public CommonObjectCollection()
			: this(0)
		{
		}

		/// <summary>
		/// Initializes a new instance of the CommonObjectCollection class.
		/// </summary>
		/// <param name="capacity">The capacity.</param>
		public CommonObjectCollection(int capacity)
		{
			// A capacity of 0 means nothing is preallocated. The dictionary still grows as needed.
			m_dictionary = new Dictionary<TIndex, TCommonObject>(capacity);
		}

		/// <summary>
		/// Gets the objects count.
		/// </summary>
		/// <value>The objects count.</value>
		public int Count
		{
			[DebuggerStepThrough]
			get { return m_dictionary.Count; }
		}

		/// <summary>
		/// Gets the <see cref="TCommonObject"/> with the specified index.
		/// </summary>
		/// <value>The <see cref="TCommonObject"/>.</value>
		public TCommonObject this[TIndex index]
		{
			// Throws KeyNotFoundException for an index that is not present.
			[DebuggerStepThrough]
			get { return m_dictionary[index]; }
		}

		/// <summary>
		/// Добавить <typeparamref name="TCommonObject"/> в коллекцию.
		/// </summary>
		/// <param name="obj">Добавляемый элемент.</param>
		public void Add(TCommonObject obj)
		{
			// The object must implement ICommonObjectBase, otherwise the cast throws.
			// Dictionary.Add throws for a duplicate index and for a null index.
			m_dictionary.Add(((ICommonObjectBase<TDvsr, TIndex, TConcreteObject, TContext>) obj).Index, obj);
		}

		/// <summary>
		/// Метод возвращает <typeparamref name="TConcreteObject"/> соответствующих <paramref name="divisors"/> условиям объектов-описаний
		/// из коллекции <see cref="TCommonObject"/>. Список объектов может быть пустым.
		/// </summary>
		/// <param name="context">Контекст инициалтции свойства.</param>
		/// <param name="divisors">Список делителей.</param>
		/// <returns>Список <typeparamref name="TConcreteObject"/>, если не найдено ниодного, то список пуст.</returns>
		public IList<TConcreteObject> GetConcreteObjects(TContext context, params TDvsr[] divisors)
		{
			// A new list is built on every call, so the caller may change it freely.
			var res = new List<TConcreteObject>();
			// The result follows dictionary enumeration order, which Dictionary does not specify.
			foreach (var kvp in m_dictionary)
			{
				var item = (ICommonObjectBase<TDvsr, TIndex, TConcreteObject, TContext>) kvp.Value;
				// Every object whose condition holds is included, not only the first. If none
				// match, the list is empty.
				if (item.Condition.IsTrue(divisors))
				{
					res.Add(item.GetConcreteObject(context, divisors));
				}
			}
			return res;
		}

		/// <summary>
		/// Determines whether [contains] [the specified index].
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns><c>true</c> if [contains] [the specified index]; otherwise, <c>false</c>.</returns>
		public bool ContainsKey(TIndex index)
		{
			// Use this or TryGetValue before the indexer to avoid an exception on a missing index.
			return m_dictionary.ContainsKey(index);
		}

		/// <summary>
		/// Tries the get value.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="commonObject">The common object.</param>
		/// <returns><c>true</c> if [contains] [the specified index]; otherwise, <c>false</c>.</returns>
		public bool TryGetValue(TIndex index, out TCommonObject commonObject)
		{
			return m_dictionary.TryGetValue(index, out commonObject);
		}

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.</returns>
		public IEnumerator<TCommonObject> GetEnumerator()
		{
			// Enumerates the live values. Adding during enumeration makes the enumerator throw
			// InvalidOperationException.
			return m_dictionary.Values.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Debuger proxy for the object <see cref="CommonObjectCollection{TIndex,TCommonObject,TDvsr,TConcreteObject,TContext}"/>
		/// </summary>
		private sealed class DebugView : IDebugViewCollection
		{
			/// <summary>
			/// The collection itself
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly DebugViewCollection<ICollection<TCommonObject>, TCommonObject> m_coll;

			/// <summary>
			/// Initializes a new instance of the <see cref="DebugView"/> class.
			/// </summary>
			/// <param name="collection">The collection.</param>
			public DebugView(CommonObjectCollection<TIndex, TCommonObject, TDvsr, TConcreteObject, TContext> collection)
			{
				// The debugger view wraps the live value collection, so it shows later additions
				// too.
				m_coll = new DebugViewCollection<ICollection<TCommonObject>, TCommonObject>(collection.m_dictionary.Values);
			}

			/// <summary>
			/// Base items of collection
			/// </summary>
			[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)] public DebugItem[] Items { [DebuggerStepThrough] get { return m_coll.Items; } }
		}
	}
}
