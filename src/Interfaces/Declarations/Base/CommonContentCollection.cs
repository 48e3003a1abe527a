using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Declarations.Base
{
    /// <summary>
    /// Values declared under conditions; gives the values whose condition holds for divisors.
    /// </summary>
    /// <remarks>
    /// A value added without a condition is stored under the owner's condition, read when it is added
    /// (owners hand themselves in before they are initialized), or under the collection's own condition.
    /// A "single" collection holds one value per divisor: a value added later overrides the earlier ones.
    /// A "distinct" collection gives an equal value once.
    /// </remarks>
    public sealed class CommonContentCollection<TDvsr, T>
    {
        private readonly ICommonObject<TDvsr> m_owner;
        private readonly Condition<TDvsr> m_condition;
        private readonly bool m_single;
        private readonly bool m_distinct;
        private readonly List<KeyValuePair<Condition<TDvsr>, T>> m_values = new List<KeyValuePair<Condition<TDvsr>, T>>();

        public CommonContentCollection(ICommonObject<TDvsr> owner, bool single)
            : this(owner, single, true)
        {
        }

        public CommonContentCollection(ICommonObject<TDvsr> owner, bool single, bool distinct)
        {
            if (ReferenceEquals(owner, null))
            {
                throw new ArgumentNullException("owner");
            }
            m_owner = owner;
            m_single = single;
            m_distinct = distinct;
        }

        public CommonContentCollection(Condition<TDvsr> condition, bool single)
        {
            if (ReferenceEquals(condition, null))
            {
                throw new ArgumentNullException("condition");
            }
            m_condition = condition;
            m_single = single;
            m_distinct = true;
        }

        public void Add(T value)
        {
            Add(ReferenceEquals(m_owner, null) ? m_condition : m_owner.Condition, value);
        }

        public void Add(Condition<TDvsr> condition, T value)
        {
            if (ReferenceEquals(condition, null))
            {
                throw new ArgumentNullException("condition");
            }
            m_values.Add(new KeyValuePair<Condition<TDvsr>, T>(condition, value));
        }

        /// <summary>
        /// All values in the order they were added, whatever their conditions.
        /// </summary>
        public IEnumerable<T> GetAll()
        {
            return m_values.Select(pair => pair.Value);
        }

        /// <summary>
        /// The values whose condition holds for the divisors, in the order they were added
        /// (for a single collection, only the last added one).
        /// </summary>
        public List<T> GetConcreteForDivisor(params TDvsr[] divisors)
        {
            var result = new List<T>();
            if (m_single)
            {
                for (int i = m_values.Count - 1; i >= 0; i--)
                {
                    if (m_values[i].Key.IsTrue(divisors))
                    {
                        result.Add(m_values[i].Value);
                        break;
                    }
                }
                return result;
            }
            foreach (var pair in m_values)
            {
                if (pair.Key.IsTrue(divisors) && !(m_distinct && result.Contains(pair.Value)))
                {
                    result.Add(pair.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// The first of <see cref="GetConcreteForDivisor"/>, or the default value if no condition holds.
        /// </summary>
        public T GetFirstConcreteForDivisor(params TDvsr[] divisors)
        {
            var values = GetConcreteForDivisor(divisors);
            return values.Count > 0 ? values[0] : default(T);
        }
    }
}
