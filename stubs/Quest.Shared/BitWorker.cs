// Stand-in for Quest.Shared (the maker's utility library): only the members Quest.Schema.Common calls.
namespace Quest.Shared
{
    public static class BitWorker
    {
        /// <summary>True if <paramref name="value"/> has all the bits of at least one of <paramref name="masks"/>.</summary>
        public static bool ContainsBitMask(int value, params int[] masks)
        {
            foreach (int mask in masks)
            {
                if ((value & mask) == mask)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
