namespace Quest.Schema.Common.Interfaces.SyncObjects
{
    /// <summary>
    /// Whether an object of a pair is synchronized.
    /// The single-pair names (Sync, Empty) are the same values as the multi-pair ones.
    /// </summary>
    public enum SyncStatuses
    {
        /// <summary>Synchronization does not apply to the object.</summary>
        N_A,
        Synchronized,
        NotSynchronized,
        Sync = Synchronized,
        Empty = NotSynchronized
    }
}
