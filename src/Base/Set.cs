/*
 * Holds a fixed collection of objects keyed by their Index, together with the divisors they were
 * built for. Initialize fills the dictionary from a list, stores the divisors, clears the index
 * cache and then calls ProtectedInitialize so derived sets can build extra lookups from the loaded
 * objects. Lookups, Count, Objects and enumeration all read that one dictionary, so they need
 * Initialize to have run first. The index list comes from GenerateIndexes, which is handed to a
 * holder at construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared.Diagnostics.Documentation.Attributes;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Base
{
	/// <summary>
	/// Контэйнер объектов заданных дивизоров. Этот объект не должен ничего знать
	/// о дивизорах, т.е. здесь дивизоры просто кэшируются. Это отдельный класс для
	/// того, чтобы типизировать таблицу, т.е. сделать ее неизменяемой
	/// </summary>
	[DebuggerTypeProxy(typeof (Set<,>.DebugView))]
	public class Set<TIndex, TObject>: IEnumerable<TObject>, ISet<TIndex, TObject>, ISet
		where TObject : ConcreteObjectBase<TIndex>
	{
		/// <summary>
		/// Stays null until Initialize runs; every reading member dereferences it without a check.
		/// </summary>
		private Dictionary<TIndex, TObject> m_objects;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Divisor m_divisor;
		/// <summary>
		/// Created with GenerateIndexes as its source; Initialize calls Clear on it after replacing
		/// the dictionary.
		/// </summary>
		private readonly ThreadSafeObjectHolder<ICollection<TIndex>> m_indexes;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Divisor[] m_divisors;

		#region Члены ISet

		public Divisor Divisor
		{ [DebuggerStepThrough]get { return m_divisor; } }

		public Divisor[] Divisors
		{ [DebuggerStepThrough]get { return m_divisors; } }

		public Int32 Count
		{ [DebuggerStepThrough]get { return m_objects.Count; } }

		public ICollection<TObject> Objects
		{ [DebuggerStepThrough]get { return m_objects.Values; } }

		protected Dictionary<TIndex, TObject> RawObjects
		{
			get { return m_objects; }
		}

		public virtual TObject GetObject(TIndex index)
		{
			// The dictionary indexer throws KeyNotFoundException for an absent index; TryGetObject
			// is the non-throwing form.
			return m_objects[index];
		}

		public bool TryGetObject(TIndex index, out TObject value)
		{
			return m_objects.TryGetValue(index, out value);
		}

		public bool Contains(TIndex index)
		{
			return m_objects.ContainsKey(index);
		}

		public ICollection<TIndex> GetIndexes()
		{
			return m_indexes.Value;
		}

		#endregion

		public Set()
		{
			m_indexes = new ThreadSafeObjectHolder<ICollection<TIndex>>(GenerateIndexes);
		}

		internal void Initialize(ICollection<TObject> objList, params Divisor[] divisors)
		{
			if(ReferenceEquals(objList,null))
				throw new ArgumentNullException("objList");

			// Capacity is preset to the list size; Add throws ArgumentException if two objects
			// share an Index.
			m_objects = new Dictionary<TIndex, TObject>(objList.Count);
			foreach (TObject obj in objList)
			{
				m_objects.Add(obj.Index,obj);	
			}
			// The array reference is kept as given, and Divisors returns that same array.
			m_divisors = divisors;
			if (divisors.Length == 1)
			{
				m_divisor = divisors[0];	
			}
			// Dictionary filling must come before ProtectedInitialize, because overrides read
			// Count and Objects.
			m_indexes.Clear();
			ProtectedInitialize();
		}

		protected virtual void ProtectedInitialize()
		{}

		public virtual TObject GetDefaultObject()
		{
			// Yields null when TObject is a reference type; derived sets may override.
			return default(TObject);
		}

		private ICollection<TIndex> GenerateIndexes()
		{
			// Keys are copied in dictionary enumeration order and wrapped read-only, so callers
			// cannot change the list.
			List<TIndex> indexes = new List<TIndex>(m_objects.Count);
			foreach (KeyValuePair<TIndex, TObject> pair in m_objects)
			{
				indexes.Add(pair.Key);
			}
			return indexes.AsReadOnly();
		}

		#region Implementation of IEnumerable

		public IEnumerator<TObject> GetEnumerator()
		{
			return m_objects.Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion

		public override String ToString()
		{
			return String.Format("Divisor:{0} Count:{1}", Divisor, m_objects.Count);
		}

		/// <summary>
		/// Debugger display that shows only the stored objects.
		/// </summary>
		protected sealed class DebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private readonly Set<TIndex, TObject> m_obj;

			public DebugView(Set<TIndex, TObject> obj)
			{
				m_obj = obj;
			}

			public ICollection<TObject> Objects { [DebuggerStepThrough]get { return m_obj.m_objects.Values; } }
		}
	}
}
