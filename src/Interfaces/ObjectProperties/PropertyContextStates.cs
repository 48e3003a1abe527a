namespace Quest.Schema.Common.Interfaces.ObjectProperties
{
    /// <summary>
    /// The state of a holder's property in its context (<c>GetPropertyContextState</c>, context-enabled methods).
    /// The names of the declarations (NotPresent, Optional, Used, DefaultValue), of action generation
    /// (Missing, Internal, Writeable, Readonly, Required) and of moving a value (Missing, Formula, Normal,
    /// Changed, All) are aliases of one set of states: a state that action generation moves is a moved state.
    /// </summary>
    public enum PropertyContextStates
    {
        /// <summary>The property can not be present: it is not moved.</summary>
        Missing = 0,
        NotPresent = Missing,

        /// <summary>The value is computed (formula): it is not moved.</summary>
        Formula = 1,

        /// <summary>A plain property (no context-enabled method) or an optional one: moved unless it is default.</summary>
        Normal = 2,
        Writeable = Normal,
        DefaultValue = Normal,
        Optional = Normal,

        /// <summary>A read-only property: moved unless it is default.</summary>
        Changed = 3,
        Readonly = Changed,

        /// <summary>A property in use: always moved.</summary>
        All = 4,
        Required = All,
        Used = All,

        /// <summary>An internal property: moved only if it is not default.</summary>
        Internal = 5,
    }
}
