/*
 * Extends the typed set with tree and view-edit access to its main types, and lists, for each tree
 * group, the indexes of every main type that belongs to that group. Group lookups go through an
 * ObjectCache keyed by group index, whose values come from GetAllIndexesForGroups.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Types.WithItemTypes;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Types.Model
{
	/// <summary>
	/// Collection of the Objects with Identifier. Object can't have NULL identifier.
	/// </summary>
	/// <typeparam name="TMainType">Type of the Object.</typeparam>
	/// <typeparam name="TItemType">Type of the ChildObject.</typeparam>
	public class TypeSet<TDvsr, TMainType, TItemType> :
		WithItemTypes.TypeSet<TMainType, TItemType, ITreeMainType>, ITreeSet, IViewEditTreeSet
		where TMainType : MainType<TItemType>, ITreeMainType
		where TItemType : ItemType
	{
		#region Constructors

		public TypeSet()
		{
			m_cacheGroupIndexes = new ObjectCache<short, IList<int>>(GetAllIndexesForGroups);
		}

		#endregion

		ITreeType ITreeSet.this[int index]
		{
			get { return this[index]; }
		}

		IList<int> ITreeSet.GetAllIndexes(GroupInfo group)
		{
			return m_cacheGroupIndexes.GetValue(group.Index);
		}

		IList<int> ITreeSet.GetAllIndexes(short groupIndex)
		{
			return m_cacheGroupIndexes.GetValue(groupIndex);
		}

		ITreeGroupsType ITreeSet.GetGroupsType(int typeIndex)
		{
			TMainType mainType;
			// Only the bits under StrongTypeMask are used as the object key, and if no object is
			// found, mainType stays null and null is returned.
			TryGetObject(typeIndex & StrongTypeMask, out mainType);
			return mainType;
		}

		bool ITreeSet.TryGetTreeType(int index, out ITreeGroupsType type)
		{
			TItemType itemType;

			bool result = TryGetItemType(index, out itemType);

			type = itemType;

			return result;
		}

		#region IViewEditTreeSet

		ICollection<IViewEditType> IViewEditTreeSet.ViewTypes
		{
			// Each call builds a new list from Objects, so callers may change it without affecting
			// the set.
			get { return new List<IViewEditType>(Objects); }
		}

		bool IViewEditTreeSet.TryGetViewEditType(int index, out IViewEditType type)
		{
			TMainType mainType;
			bool result = TryGetObject(index, out mainType);
			type = mainType;
			return result;
		}

		#endregion

		#region Private Methods

		private IList<int> GetAllIndexesForGroups(short value)
		{
			var result = new List<int>();

			foreach (TMainType mainType in Objects)
			{
				bool allow = false;

				for (int i = 0; i < mainType.TreeGroups.Count; i++)
				{
					var groupInfo = mainType.TreeGroups[i];
					if (groupInfo.Index == value)
					{
						allow = true;
						break;
					}
				}

				if (allow)
				{
					// A type without extensions contributes its bare index, and otherwise there is
					// one index per extension, combined by bitwise OR: for example, index 16 with
					// extensions 1 and 2 gives 17 and 18.
					if (mainType.Index.ExtensionInfos.Count == 0)
					{
						result.Add((mainType.Index.Index));
					}
					else
					{
						foreach (int extension in mainType.Index.ExtensionInfos.AllExtensionIndexes)
						{
							result.Add((mainType.Index.Index | extension));
						}
					}
				}
			}
			result.TrimExcess();
			// The list is made read-only so callers can't alter it, since it may be served again
			// from the cache.
			return result.AsReadOnly();
		}

		#endregion

		#region Fields

		private readonly ObjectCache<short, IList<int>> m_cacheGroupIndexes;

		#endregion
	}
}
