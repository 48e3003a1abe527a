/*
 * Immutable record of one type's index, type info, tree groups, supported groups and custom loads.
 * ViewEditTreeSet reads it to build view-edit types and group index lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Types;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;

namespace Quest.Schema.Common.Types
{
	public sealed class ViewEditTypeHolder:IViewEditTypeHolder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Int32 m_index;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly TypeInfo m_info;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IList<GroupInfo> m_treeGroups;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IList<SupportedGroup> m_supportedGroups;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly IList<ViewSupportedLoad> m_customLoads;

		public ViewEditTypeHolder(Int32 index, TypeInfo info, IList<GroupInfo> treeGroups,
			IList<SupportedGroup> supportedGroups, IList<ViewSupportedLoad> customLoads)
		{
			// The lists are stored as given, without null checks, so the caller's later changes to
			// them show through the properties.
			m_index = index;
			m_info = info;
			m_treeGroups = treeGroups;
			m_supportedGroups = supportedGroups;
			m_customLoads = customLoads;
		}

		/// <summary>
		/// ViewEditTreeSet matches these groups by index to decide which group index lists include
		/// this type.
		/// </summary>
		public IList<GroupInfo> TreeGroups
		{ [DebuggerStepThrough]get { return m_treeGroups; } }

		public TypeInfo Info
		{ [DebuggerStepThrough]get { return m_info; } }

		public Int32 Index
		{ [DebuggerStepThrough]get { return m_index; } }

		public IList<SupportedGroup> SupportedGroups
		{ [DebuggerStepThrough]get { return m_supportedGroups; } }

		public IList<ViewSupportedLoad> CustomLoads
		{ [DebuggerStepThrough]get { return m_customLoads; } }
	}
}
