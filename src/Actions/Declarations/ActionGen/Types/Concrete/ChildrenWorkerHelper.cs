/*
 * Bit test on ChildrenTypes: true only when every bit of the mask is set, e.g. 0b0110 holds 0b0010
 * but not 0b0011.
 */
namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete
{
    public static class ChildrenWorkerHelper
    {
        public static bool Contains(this ChildrenTypes value, ChildrenTypes mask)
        {
            return ((byte)value & (byte)mask) == (byte)mask;
        }
    }
}
