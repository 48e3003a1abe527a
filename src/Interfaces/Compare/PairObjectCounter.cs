namespace Quest.Schema.Common.Interfaces.Compare
{
    /// <summary>
    /// Numbers of the objects of one compare status: to synchronize, not to synchronize, and selected.
    /// </summary>
    public sealed class PairObjectCounter
    {
        public int Sync { get; set; }

        public int NoSync { get; set; }

        public int Selected { get; set; }
    }
}
