/*
 * Adds groups and supported groups to a main type's tree, each either unconditionally or under a
 * Condition<TDvsr>.
 */
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Schema.Common.Interfaces.Tree.Groups;

namespace Quest.Schema.Common.Types.Interfaces.Tree
{
    public interface ITreeCommonMainTypeSetter<TDvsr>
    {
        void AddGroup(GroupInfo group);
        void AddGroup(Condition<TDvsr> condition, GroupInfo group);

        void AddSupportedGroup(GroupInfo group);
        void AddSupportedGroup(Condition<TDvsr> condition, GroupInfo group);

        /// <summary>
        /// A supported group can be passed either as a ready SupportedGroup or as a plain
        /// GroupInfo.
        /// </summary>
        void AddSupportedGroup(SupportedGroup group);
        void AddSupportedGroup(Condition<TDvsr> condition, SupportedGroup group);
    }
}
