/*
 * Keeps a list of type holders and lazily derives two things from it: a dictionary of view-edit
 * types keyed by index, and a per-group cache of the type indexes that belong to each group. The
 * dictionary is built on first access through a thread-safe holder and skips holders whose info
 * marks a group. Each built type receives its supported groups, and each group's index list comes
 * from the cache, which scans all holders once per group index. The addAllExtension flag decides
 * whether a matching type contributes its extension index combinations or only its own index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Shared.Memorizing;

namespace Quest.Schema.Common.Types
{
	/// <summary>
	/// Сет древовидных объектов, описывающих тип
	/// </summary>
	public sealed class ViewEditTreeSet: IViewEditTreeSet
	{
		private readonly List<IViewEditTypeHolder> m_typeHolders;

		#region Члены IViewEditTreeSet

		ICollection<IViewEditType> IViewEditTreeSet.ViewTypes
		{ [DebuggerStepThrough]get { return m_viewTypes.Value.Values; } }

		public bool TryGetViewEditType(Int32 index, out IViewEditType type)
		{
			return m_viewTypes.Value.TryGetValue(index, out type);
		}

		#endregion

		private readonly ThreadSafeObjectHolder<Dictionary<Int32, IViewEditType>> m_viewTypes;
		private readonly ObjectCache<Int16, IList<Int32>> m_cacheGroupIndexes;
		private readonly bool m_addAllExtension;

		public ViewEditTreeSet(List<IViewEditTypeHolder> typeHolders, Boolean addAllExtension)
		{
			if (ReferenceEquals(typeHolders, null))
				throw new ArgumentNullException("typeHolders");
			
			m_typeHolders = typeHolders;
			m_addAllExtension = addAllExtension;
			m_viewTypes = new ThreadSafeObjectHolder<Dictionary<Int32, IViewEditType>>(GetViewTypes);
			m_cacheGroupIndexes = new ObjectCache<short, IList<int>>(GetAllIndexesForGroups);
		}

		private IList<int> GetAllIndexesForGroups(short value)
		{
			List<Int32> indexes = new List<int>();
			foreach (IViewEditTypeHolder typeHolder in m_typeHolders)
			{
				Boolean contains = false;
				foreach (GroupInfo groupInfo in typeHolder.TreeGroups)
				{
					if (groupInfo.Index == value)
					{
						contains = true;
						break;
					}
				}

				if (contains)
				{
					// When extensions apply, each extension index is OR-ed into the info index.
					// For example, info index 0x100 with extension 0x3 adds 0x103. Otherwise the
					// holder's own index is added.
					if (typeHolder.Info.HasExtension && m_addAllExtension)
					{
						foreach (Int32 extIndex in typeHolder.Info.ExtensionInfos.AllExtensionIndexes)
						{
							indexes.Add(typeHolder.Info.Index | extIndex);
						}
					}
					else
					{
						indexes.Add(typeHolder.Index);
					}
				}
			}
			// Duplicates coming from different holders or extensions are removed before the list
			// is cached.
			return new List<int>(indexes.Distinct());
		}

		private Dictionary<Int32, IViewEditType> GetViewTypes()
		{
			Dictionary<Int32, IViewEditType> dictionary = new Dictionary<Int32, IViewEditType>(m_typeHolders.Count);
			foreach (IViewEditTypeHolder holder in m_typeHolders)
			{
				if (!holder.Info.IsGroup)
					dictionary.Add(holder.Index, new ViewEditType(holder.Index, GetSupportedGroups(holder), holder.CustomLoads, this));
			}
			return dictionary;
		}

		private ViewSupportedGroupList GetSupportedGroups(IViewEditTypeHolder holder)
		{
			ViewSupportedGroupList list = new ViewSupportedGroupList(holder.SupportedGroups.Count);
			foreach (SupportedGroup group in holder.SupportedGroups)
			{
				ViewSupportedGroup groupInfo = new ViewSupportedGroup(group.Group, GetAllIndexes(group.Group));
				list.Add(groupInfo);
			}
			return list;
		}
		
		private IList<Int32> GetAllIndexes(GroupInfo group)
		{
			return m_cacheGroupIndexes.GetValue(group.Index);
		}
	}
}
