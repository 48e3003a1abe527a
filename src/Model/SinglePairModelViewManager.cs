/*
 * Wraps a single source/target comparison model for viewers by holding a pair tree view, separate
 * source and target tree views, and one script generator per side. Every public constructor ends
 * in the four-argument one. It builds the three views with one name resolver and both generators
 * with one divisor, then stores the model. Tree queries walk the items under root nodes chosen by
 * tree level, and either list the rows, collect the checkable ones as a selection, or feed the
 * static GetOverview, which counts synced and selected objects per compare status. Views leave the
 * class only through Clone, while Template works on the stored pair view.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.ObjectScript;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Model.ScriptGenerators;

using Quest.Shared;
using Quest.Shared.Utils;

#endregion Using Directives

namespace Quest.Schema.Common.Model
{
	public sealed class SinglePairModelViewManager : MarshalByRefObject, ISinglePairModelViewManager
	{
		#region Static fields

		/// <summary>
		/// Used by GetOverview when the caller passes no selection, so Sync items are still counted
		/// but none of them count as selected.
		/// </summary>
		private static readonly SelectedObjectCollection ms_emptySelectedObjects = new SelectedObjectCollection();
		/// <summary>
		/// Handed to EnumHelper.GetCount and GetValues to size and fill the overview keys; only
		/// statuses produced there are counted, and contents with any other status are skipped.
		/// </summary>
		private static readonly CompareStatuses[] ms_overviewExcludedStatuses = new[] { CompareStatuses.Equal, CompareStatuses.Unknown };

		#endregion Static fields

		/// <summary>
		/// Counts contents per compare status. A Sync item adds to Sync, and also to Selected when
		/// it can be checked and its levels are in the selection. An Empty item adds to NoSync, and
		/// any other sync status throws. Every key starts at zero, so a status with no items still
		/// appears in the result. Example: two Sync items of one status, one of them checkable and
		/// selected, plus one Empty item of that status, give Sync 2, Selected 1, NoSync 1.
		/// </summary>
		public static IDictionary<CompareStatuses, PairObjectCounter> GetOverview(SelectedObjectCollection selectedObjects, IEnumerable<KeyValuePair<SearchLevels<string>, PairModelTreeViewNodeContent>> contents)
		{
			selectedObjects = selectedObjects ?? ms_emptySelectedObjects;
			var overview = new Dictionary<CompareStatuses, PairObjectCounter>(EnumHelper.GetCount(ms_overviewExcludedStatuses));
			// Each key gets its own counter before the loop, so the increments below never meet a
			// missing key.
			foreach (var status in EnumHelper.GetValues(ms_overviewExcludedStatuses)) overview.Add(status, new PairObjectCounter());
			foreach (var content in contents.Where(c => overview.ContainsKey(c.Value.Status)))
				switch (content.Value.SyncStatus)
				{
					case SyncStatuses.Sync:
						overview[content.Value.Status].Sync++;
						if (content.Value.CanCheck && selectedObjects.Contains(content.Key)) overview[content.Value.Status].Selected++;
						break;
					case SyncStatuses.Empty:
						overview[content.Value.Status].NoSync++;
						break;
					default:
						// Only Sync and Empty are expected; any other sync status stops the whole
						// count with an exception instead of being dropped.
						throw new ApplicationException("Wrong logical branch.");
				}
			return overview;
		}

		#region Instance fields

		/// <summary>
		/// Assigned only in the body of the public four-argument constructor, which every public
		/// constructor reaches; friendly names, Platform and GetChildren read it.
		/// </summary>
		private readonly ISinglePairModel m_model;
		/// <summary>
		/// The pair tree that row, selection, overview and node queries walk; Template reads it and
		/// re-initializes it directly.
		/// </summary>
		private readonly ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> m_view;
		/// <summary>
		/// Per-side trees built from model.Source and model.Target with the same name resolver as
		/// the pair tree; callers only ever receive their clones.
		/// </summary>
		private readonly ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> m_sourceView;
		private readonly ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> m_targetView;
		/// <summary>
		/// GetObjectScripts reads both generators, and returns no scripts at all when the source
		/// generator is null.
		/// </summary>
		private readonly ObjectScriptGenerator m_sourceScriptGenerator;
		private readonly ObjectScriptGenerator m_targetScriptGenerator;

		#endregion Instance fields

		#region Constructors

		#region Constructor: SinglePairModelViewManager

		/// <summary>
		/// Passes a null divisor, so each generator falls back to the divisor of its own side.
		/// </summary>
		public SinglePairModelViewManager(ISinglePairModel model, ProviderPlatforms platform) : this(model, platform, null) { }

		#endregion Constructor: SinglePairModelViewManager

		#region Constructor: SinglePairModelViewManager

		/// <summary>
		/// Gets the name resolver from the SchemaService registered for the platform; the divisor
		/// passed on only affects script generation.
		/// </summary>
		public SinglePairModelViewManager(ISinglePairModel model, ProviderPlatforms platform, Divisor scriptGenerationDivisor) : this(model, GlobalServices.Get<SchemaService>(platform).SearchLevelsNameResolver, scriptGenerationDivisor) { }

		#endregion Constructor: SinglePairModelViewManager

		#region Constructor: SinglePairModelViewManager

		/// <summary>
		/// Passes model.Target.Divisor, so unlike the null-divisor path, both the source and the
		/// target generator use the target divisor.
		/// </summary>
		public SinglePairModelViewManager(ISinglePairModel model, ISearchLevelsLocalizer nameResolver) : this(model, nameResolver, model.Target.Divisor) { }

		#endregion Constructor: SinglePairModelViewManager

		#region Constructor: SinglePairModelViewManager

		/// <summary>
		/// Builds all three views with one name resolver. A null scriptGenerationDivisor makes the
		/// source generator use model.Source.Divisor and the target generator use
		/// model.Target.Divisor. The model is stored here after the chained call, because the
		/// private constructor takes only views and generators.
		/// </summary>
		public SinglePairModelViewManager(ISinglePairModel model, ISearchLevelsLocalizer nameResolver, Divisor scriptGenerationDivisor) : this(model.GetTreeView(nameResolver), model.Source.GetTreeView(nameResolver), model.Target.GetTreeView(nameResolver)
			, new SinglePairSourceModelObjectScriptGenerator(model, scriptGenerationDivisor ?? model.Source.Divisor)
			, new SinglePairTargetModelObjectScriptGenerator(model, scriptGenerationDivisor ?? model.Target.Divisor)
			)
		{
			m_model = model;
		}

		#endregion Constructor: SinglePairModelViewManager

		#region Constructor: SinglePairModelViewManager (private)

		private SinglePairModelViewManager(ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> view, ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> sourceView, ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> targetView, ObjectScriptGenerator sourceScriptGenerator, ObjectScriptGenerator targetScriptGenerator)
		{
			m_view = view; m_sourceScriptGenerator = sourceScriptGenerator; m_targetScriptGenerator = targetScriptGenerator;
			m_sourceView = sourceView; m_targetView = targetView;
		}

		#endregion Constructor: SinglePairModelViewManager (private)

		#endregion Constructors

		#region Implementation of IModelViewManager

		#region Property: SupportTreeView

		public bool SupportTreeView
		{
			[DebuggerStepThrough]
			get { return true; }
		}

		#endregion Property: SupportTreeView

		#region Property: SourceScriptGenerator

		public ObjectScriptGenerator SourceScriptGenerator
		{
			[DebuggerStepThrough]
			get { return m_sourceScriptGenerator; }
		}

		#endregion Property: SourceScriptGenerator

		#region Property: TargetScriptGenerator

		public ObjectScriptGenerator TargetScriptGenerator
		{
			[DebuggerStepThrough]
			get { return m_targetScriptGenerator; }
		}

		#endregion Property: TargetScriptGenerator

		#region Method: GetTreeView

		public ITreeView<string, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> GetTreeView()
		{
			return m_view.Clone();
		}

		#endregion Method: GetTreeView

		#region Method: GetSourceView

		public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetSourceView()
		{
			return m_sourceView.Clone();
		}

		#endregion Method: GetSourceView

		#region Method: GetTargetView

		public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTargetView()
		{
			return m_targetView.Clone();
		}

		#endregion Method: GetTargetView

		#region Method: GetSourceDependenciesView

		/// <summary>
		/// Initializes the cloned source view, not m_sourceView, with DependenciesTemplate, or with
		/// the platform's default Depends template when that property is null.
		/// </summary>
		public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetSourceDependenciesView(ProviderPlatforms platform)
		{
			var view = GetSourceView();
			view.Initialize(DependenciesTemplate ?? GlobalServices.Get<SchemaViewerService>(platform).DefaultTemplates.Depends);
			return view;
		}

		#endregion Method: GetSourceDependenciesView

		#region Method: GetTargetDependenciesView

		/// <summary>
		/// Same steps as GetSourceDependenciesView, applied to a clone of the target view.
		/// </summary>
		public ITreeView<string, ModelTreeViewNodeContent, ModelTreeViewNodeOverviewContent> GetTargetDependenciesView(ProviderPlatforms platform)
		{
			var view = GetTargetView();
			view.Initialize(DependenciesTemplate ?? GlobalServices.Get<SchemaViewerService>(platform).DefaultTemplates.Depends);
			return view;
		}

		#endregion Method: GetTargetDependenciesView

		#region Property: SourceFriendlyName

		public FriendlyName SourceFriendlyName
		{
			get { return m_model.Source.FriendlyName; }
		}

		#endregion Property: SourceFriendlyName

		#region Property: TargetFriendlyName

		public FriendlyName TargetFriendlyName
		{
			get { return m_model.Target.FriendlyName; }
		}

		#endregion Property: TargetFriendlyName

		#endregion Implementation of IModelViewManager

		#region Implementation of ISinglePairModelViewManager

		#region Method: GetOverview

		/// <summary>
		/// Uses every checkable object under the same roots as the selection. Ignored types still
		/// drop out, because the filtering happens in GetContents, which drives the count.
		/// </summary>
		public IDictionary<CompareStatuses, PairObjectCounter> GetOverview(int[] ignoredTypes, params byte[] rootBeginTreeLevels)
		{
			return GetOverview(GetAllSelectedObjects(rootBeginTreeLevels), ignoredTypes, rootBeginTreeLevels);
		}

		#endregion Method: GetOverview

		#region Method: GetOverview

		public IDictionary<CompareStatuses, PairObjectCounter> GetOverview(SelectedObjectCollection selectedObjects, int[] ignoredTypes, params byte[] rootBeginTreeLevels)
		{
			// GetContents is lazy, so the tree is walked only while the static GetOverview
			// enumerates it.
			return GetOverview(selectedObjects, GetContents(ignoredTypes, rootBeginTreeLevels));
		}

		#endregion Method: GetOverview

		#region Method: GetAllSelectedObjects

		/// <summary>
		/// For each root level, walks the items under that root node and keeps the levels of those
		/// whose content, read relative to the root, can be checked. An empty argument list gives
		/// an empty collection.
		/// </summary>
		public SelectedObjectCollection GetAllSelectedObjects(params byte[] rootBeginTreeLevels)
		{
			var selectedObjects = new SelectedObjectCollection();
			foreach (var beginTreeLevel in rootBeginTreeLevels)
			{
				var rootNode = m_view.GetNode(beginTreeLevel);
				foreach (var view in m_view.GetItems(rootNode, true))
				{
					var content = m_view.GetContent(view, rootNode);
					if (content.CanCheck) selectedObjects.Add(new SelectedObject(view.Levels));
				}
			}
			return selectedObjects;
		}

		#endregion Method: GetAllSelectedObjects

		#region Method: GetObjects

		/// <summary>
		/// Unlike GetAllSelectedObjects, this lists every item under each root, checkable or not,
		/// and adds the results in argument order.
		/// </summary>
		public IEnumerable<SelectedRowObject<PairModelTreeViewNodeContent>> GetObjects(params byte[] beginTreeLevels)
		{
			var objects = new List<SelectedRowObject<PairModelTreeViewNodeContent>>();
			foreach (var beginTreeLevel in beginTreeLevels)
			{
				var rootNode = m_view.GetNode(beginTreeLevel);
				objects.AddRange(GetObjects(rootNode));
			}
			return objects;
		}

		#endregion Method: GetObjects

		#region Method: GetObjects

		/// <summary>
		/// Builds the whole list eagerly, pairing each item under rootNode with its content read
		/// relative to that root.
		/// </summary>
		public IEnumerable<SelectedRowObject<PairModelTreeViewNodeContent>> GetObjects(TreeViewNode<string> rootNode)
		{
			var objects = new List<SelectedRowObject<PairModelTreeViewNodeContent>>();
			foreach (var view in m_view.GetItems(rootNode, true))
			{
				var content = m_view.GetContent(view, rootNode);
				objects.Add(new SelectedRowObject<PairModelTreeViewNodeContent>(view, content));
			}
			return objects;
		}

		#endregion Method: GetObjects

		#region Method: CanCheckNode

		public bool CanCheckNode(TreeViewNode<string> node)
		{
			// A null node counts as not checkable and is never passed to the view.
			if (ReferenceEquals(node, null)) return false;
			var content = m_view.GetContent(node);
			return content.CanCheck;
		}

		#endregion Method: CanCheckNode

		#region Method: GetObjectScripts

		/// <summary>
		/// A null levels argument throws before anything else. If there is no source generator,
		/// both scripts come back null; otherwise each side's generator produces its own script for
		/// the same levels.
		/// </summary>
		public void GetObjectScripts(SearchLevels<string> levels, out string sourceScript, out string targetScript)
		{
			if (ReferenceEquals(levels, null)) throw new ArgumentNullException("levels");
			if (ReferenceEquals(m_sourceScriptGenerator, null))
			{
				sourceScript = null;
				targetScript = null;
				return;
			}
			sourceScript = m_sourceScriptGenerator.GetScript(levels);
			targetScript = m_targetScriptGenerator.GetScript(levels);
		}

		#endregion Method: GetObjectScripts

		#region Property: Platform

		public ProviderPlatforms Platform
		{
			// Always taken from the source side's divisor, whatever divisor the script generators
			// were given.
			get { return m_model.Source.Divisor.Platform; }
		}

		#endregion Property: Platform

		#region Method: GetChildren

		/// <summary>
		/// Iterator: m_model.GetObject runs only when enumeration starts, so a bad treeLevel fails
		/// at that point, not at the call.
		/// </summary>
		public IEnumerable<SearchLevels<string>> GetChildren(byte treeLevel, params int[] types)
		{
			var obj = m_model.GetObject(treeLevel);
			foreach (var child in obj.GetChildren(types)) yield return child.GetSearchLevels();
		}

		#endregion Method: GetChildren

		#region Method: TryGetNode

		public bool TryGetNode(SearchLevels<string> levels, out TreeViewNode<string> node)
		{
			return m_view.TryGetNode(levels, out node);
		}

		#endregion Method: TryGetNode

		#region Properties: Templates

		/// <summary>
		/// The getter reads the stored pair view's template, and the setter re-initializes that
		/// same stored view.
		/// </summary>
		public TreeViewTemplate Template
		{
			get { return m_view.Template; }
			set { m_view.Initialize(value); }
		}

		/// <summary>
		/// Null unless set; the dependencies views then use the platform's default Depends
		/// template.
		/// </summary>
		public TreeViewTemplate DependenciesTemplate { get; set; }

		#endregion Properties: Templates

		#region Methods: GetContents

		/// <summary>
		/// Lazy iterator over the items under each root. It skips any item whose last level type
		/// index matches ignoredTypes by BitWorker.ContainsBitMask, and pairs each remaining item's
		/// levels with its content relative to its root.
		/// </summary>
		private IEnumerable<KeyValuePair<SearchLevels<string>, PairModelTreeViewNodeContent>> GetContents(int[] ignoredTypes, params byte[] rootBeginTreeLevels)
		{
			foreach (var beginTreeLevel in rootBeginTreeLevels)
			{
				var rootNode = m_view.GetNode(beginTreeLevel);
				foreach (var view in m_view.GetItems(rootNode, true))
				{
					if (BitWorker.ContainsBitMask(view.Levels.LastLevelTypeIndex, ignoredTypes)) continue;
					yield return new KeyValuePair<SearchLevels<string>, PairModelTreeViewNodeContent>(view.Levels, m_view.GetContent(view, rootNode));
				}
			}
		}

		#endregion Methods: GetContents

		#region Implementation of IDisposable

		/// <summary>
		/// Does nothing and clears no field, so the manager behaves the same after Dispose.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion Implementation of IDisposable

		#endregion Implementation of ISinglePairModelViewManager
	}
}
