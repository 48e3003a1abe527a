namespace Quest.Schema.Common.Interfaces.Compare
{
    /// <summary>
    /// Result of comparing an object of the source with the same object of the target.
    /// </summary>
    public enum CompareStatuses
    {
        /// <summary>Not compared with this target (the object is in neither side).</summary>
        None,
        /// <summary>The object is the same on both sides.</summary>
        Equal,
        /// <summary>The object is only in the source.</summary>
        New,
        /// <summary>The object is only in the target.</summary>
        Deleted,
        /// <summary>The object differs.</summary>
        Updated,
        /// <summary>The objects could not be compared.</summary>
        Unknown
    }
}
