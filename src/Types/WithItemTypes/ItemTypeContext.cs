/*
 * An immutable pairing of a main type with a context value. Both are set once in the constructor
 * and exposed only through read-only properties. The backing fields are hidden from the debugger,
 * so the debugger shows only the properties.
 */
namespace Quest.Schema.Common.Types.WithItemTypes
{
    public sealed class ItemTypeContext<TMainType, TContext>
    {

        #region construction

        /// <summary>
        /// Both values are stored exactly as given, with no null checks, so a null main type or
        /// context is kept and returned as null.
        /// </summary>
        public ItemTypeContext(TMainType mainType, TContext context)
        {
            m_mainType = mainType;
            m_context = context;
        }

        #endregion
        #region private fields declaration

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly TMainType m_mainType;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly TContext m_context;

        #endregion

        #region properties

        public TMainType MainType
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_mainType; }
        }

        public TContext Context
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_context; }
        }

        #endregion

    }
}
