using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Schema.Common.Interfaces.Declarations
{
    /// <summary>
    /// States for which divisors a declaration holds: either for the listed divisors or,
    /// for the <see cref="Full"/> condition, for every divisor.
    /// </summary>
    public sealed class Condition<TDvsr>
    {
        /// <summary>
        /// The condition that holds for every divisor.
        /// </summary>
        public static readonly Condition<TDvsr> Full = new Condition<TDvsr>();

        /// <summary>
        /// The divisors the condition holds for; null for the full condition.
        /// </summary>
        private readonly HashSet<TDvsr> m_divisors;

        private Condition()
        {
        }

        public Condition(params TDvsr[] divisors)
        {
            if (ReferenceEquals(divisors, null))
            {
                throw new ArgumentNullException("divisors");
            }
            m_divisors = new HashSet<TDvsr>(divisors);
        }

        public bool IsFull
        {
            get { return ReferenceEquals(m_divisors, null); }
        }

        /// <summary>
        /// True if the condition holds for every one of the divisors.
        /// </summary>
        public bool IsTrue(TDvsr[] divisors)
        {
            if (ReferenceEquals(divisors, null))
            {
                throw new ArgumentNullException("divisors");
            }
            return IsFull || divisors.All(m_divisors.Contains);
        }

        /// <summary>
        /// True if both conditions hold for some divisor.
        /// </summary>
        public bool CheckCrossing(Condition<TDvsr> condition)
        {
            if (ReferenceEquals(condition, null))
            {
                throw new ArgumentNullException("condition");
            }
            if (IsFull)
            {
                return condition.IsFull || condition.m_divisors.Count > 0;
            }
            return condition.IsFull ? m_divisors.Count > 0 : m_divisors.Overlaps(condition.m_divisors);
        }

        public override string ToString()
        {
            return IsFull ? "Full" : "{" + String.Join(", ", m_divisors) + "}";
        }
    }
}
