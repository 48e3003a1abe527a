using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.Common.Interfaces
{
    /// <summary>
    /// The service of a platform that knows its divisors and conditions.
    /// </summary>
    public class DivisorService : GlobalService
    {
        /// <summary>
        /// The condition that holds for every divisor of the platform.
        /// </summary>
        public virtual Condition<TDvsr> GetFullCondition<TDvsr>()
        {
            return Condition<TDvsr>.Full;
        }
    }
}
