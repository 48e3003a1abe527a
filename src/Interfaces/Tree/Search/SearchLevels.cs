namespace Quest.Schema.Common.Interfaces.Tree.Search
{
    /// <summary>
    /// Path to an object with one type per level, whatever the index type is.
    /// </summary>
    public abstract class SearchLevels : SearchLevelsBase
    {
        /// <summary>
        /// Mask keeping the main type of a type index (drops the extension bits).
        /// </summary>
        public const int StrongTypeMask = 0x7FFFC000;

        protected SearchLevels(byte beginTreeLevel)
            : base(beginTreeLevel)
        {
        }

        /// <summary>
        /// Type index of the last level (the object itself).
        /// </summary>
        public abstract int LastLevelTypeIndex { get; }
    }
}
