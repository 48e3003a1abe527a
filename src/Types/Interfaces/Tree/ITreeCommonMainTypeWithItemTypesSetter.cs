/*
 * Adds item type extension masks to supported-group registration while keeping all the base
 * interface's overloads.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Tree.Groups;

namespace Quest.Schema.Common.Types.Interfaces.Tree
{
    public interface ITreeCommonMainTypeWithItemTypesSetter<TDvsr> : ITreeCommonMainTypeSetter<TDvsr>
    {
        void AddSupportedGroup(GroupInfo group, params int[] itemTypeExtensionMasks);
        void AddSupportedGroup(SupportedGroup group, params int[] itemTypeExtensionMasks);

        /// <summary>
        /// The conditional versions take the condition first, in the same parameter order as the
        /// base interface.
        /// </summary>
        void AddSupportedGroup(Condition<TDvsr> condition, GroupInfo group, params int[] itemTypeExtensionMasks);
        void AddSupportedGroup(Condition<TDvsr> condition, SupportedGroup group, params int[] itemTypeExtensionMasks);
    }
}
