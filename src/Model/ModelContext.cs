namespace Quest.Schema.Common.Model
{
    using System;

    /// <summary>
    /// Represents context of one model
    /// </summary>
    /// <typeparam name="TDvsr">The type of the involved divisor</typeparam>
    public abstract class ModelContext<TDvsr> where TDvsr : class
    {
        protected ModelContext(TDvsr divisor)
        {
            // The divisor is only checked here and is not stored, so a null divisor fails
            // construction.
            if (ReferenceEquals(divisor, null))
            {
                throw new ArgumentNullException("divisor");
            }
        }
    }
}
