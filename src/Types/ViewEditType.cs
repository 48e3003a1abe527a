using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;

namespace Quest.Schema.Common.Types
{
	/// <summary>
	/// Представляет логический редактируемый тип в терминах дерева.
	/// Его отличие от ITreeType в том, что тип может зависить от других типов, предлагая дополнительную иерархию
	/// Кроме типа в терминах дерева содержит другую доп. информацию
	/// </summary>
	public sealed class ViewEditType: IViewEditType
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Int32 m_index;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ViewSupportedGroupList m_supportedGroups;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IList<ViewSupportedLoad> m_customLoads;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IViewEditTreeSet m_set;

		/// <summary>
		/// Only set is checked for null. supportedGroups and customLoads are stored as given and
		/// may be null.
		/// </summary>
		public ViewEditType(Int32 index, ViewSupportedGroupList supportedGroups, IList<ViewSupportedLoad> customLoads, IViewEditTreeSet set)
		{
			if(ReferenceEquals(set,null))
				throw new ArgumentNullException("set");
			m_index = index;
			m_supportedGroups = supportedGroups;
			m_customLoads = customLoads;
			m_set = set;
		}

		public Int32 Index { [DebuggerStepThrough] get { return m_index; } }

		public IList<ViewSupportedLoad> CustomLoads { [DebuggerStepThrough] get { return m_customLoads; } }

		public ViewSupportedGroupList SupportedGroups { [DebuggerStepThrough] get { return m_supportedGroups; } }

		public IViewEditTreeSet Set { [DebuggerStepThrough] get { return m_set; } }
	}
}
