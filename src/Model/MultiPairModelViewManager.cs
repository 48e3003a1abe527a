/*
 * Builds tree-view overviews and object scripts for a model that pairs one source with several
 * targets. Constructors resolve a tree view and two script generators from the model, then select
 * target 0, which pushes the real target index into the target generator and the view. Overview
 * methods walk the view items under the given root levels lazily through GetContents. They tally
 * each item into per-status PairObjectCounter buckets, for one target through Status or for every
 * valid target through TargetStatuses. Selection helpers, node lookups and script retrieval all
 * read through the same view and model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.Model;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.Model.Pair.Multi;
using Quest.Schema.Common.Interfaces.Model.Pair.Single;
using Quest.Schema.Common.Interfaces.ObjectScript;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template;
using Quest.Schema.Common.Model.ScriptGenerators;
using Quest.Shared;
using Quest.Shared.Utils;

namespace Quest.Schema.Common.Model
{
    public sealed class MultiPairModelViewManager : MarshalByRefObject, IMultiPairModelViewManager
    {
        private static readonly
            SelectedObjectCollection ms_emptySelectedObjects = new SelectedObjectCollection();

        /// <summary>
        /// Passed to EnumHelper when seeding each overview dictionary; items whose status has no
        /// seeded key are skipped rather than counted.
        /// </summary>
        private static readonly
            CompareStatuses[] ms_overviewExcludedStatuses = { CompareStatuses.None, CompareStatuses.Updated };

        private readonly IMultiPairModel m_model;
        private readonly ITreeView<string, MultiPairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> m_view;

        private readonly MultiPairSourceModelObjectScriptGenerator m_sourceScriptGenerator;
        private readonly MultiPairTargetModelObjectScriptGenerator m_targetScriptGenerator;

        /// <summary>
        /// Counts items per Status. Synchronized items add to Sync, and also to Selected when
        /// checkable and present in the selection; N_A and NotSynchronized both add to NoSync.
        /// </summary>
        public static IDictionary<CompareStatuses, PairObjectCounter> GetOverview(SelectedObjectCollection selectedObjects,
            IEnumerable<KeyValuePair<SearchLevels<string>, MultiPairModelTreeViewNodeContent>> contents)
        {
            selectedObjects = selectedObjects ?? ms_emptySelectedObjects;
            Dictionary<CompareStatuses, PairObjectCounter> xResult
                = new Dictionary<CompareStatuses, PairObjectCounter>(EnumHelper.GetCount(ms_overviewExcludedStatuses));
            foreach (CompareStatuses xStatus in EnumHelper.GetValues(ms_overviewExcludedStatuses))
                xResult.Add(xStatus, new PairObjectCounter());
            
            // Statuses without a seeded bucket are filtered out before the switch, so the indexers
            // below cannot miss.
            foreach(KeyValuePair<SearchLevels<string>, MultiPairModelTreeViewNodeContent> xContent in contents.Where(c => xResult.ContainsKey(c.Value.Status)))
                switch(xContent.Value.SyncStatus)
                {
                    case SyncStatuses.Synchronized:
                        xResult[xContent.Value.Status].Sync++;
                        if(xContent.Value.CanCheck && selectedObjects.Contains(xContent.Key))
                            xResult[xContent.Value.Status].Selected++;
                        break;
                    
                    case SyncStatuses.N_A:
                    case SyncStatuses.NotSynchronized:
                        xResult[xContent.Value.Status].NoSync++;
                        break;
                        
                    // Any SyncStatuses value other than the three handled ones aborts the whole
                    // overview with an ApplicationException.
                    default:
                        throw new ApplicationException("Wrong logical branch.");
                }
            return xResult;
        }

        /// <summary>
        /// Builds one overview per target, read from TargetStatuses[idx], so each item's
        /// TargetStatuses must have at least targets.Length entries in the same order as targets.
        /// </summary>
        public static IDictionary<StorageIndex, IDictionary<CompareStatuses, PairObjectCounter>> GetMultiOverview(SelectedObjectCollection selectedObjects,
            StorageDescriptor[] targets, IEnumerable<KeyValuePair<SearchLevels<string>, MultiPairModelTreeViewNodeContent>> contents)
        {
            selectedObjects = selectedObjects ?? ms_emptySelectedObjects;

            IDictionary<CompareStatuses, PairObjectCounter>[] result = new IDictionary<CompareStatuses, PairObjectCounter>[targets.Length];
            for(Int32 idx = 0; idx < targets.Length; ++idx)
            {
                Dictionary<CompareStatuses, PairObjectCounter> xTargetOverview
                    = new Dictionary<CompareStatuses, PairObjectCounter>(EnumHelper.GetCount(ms_overviewExcludedStatuses));
                foreach (CompareStatuses xStatus in EnumHelper.GetValues(ms_overviewExcludedStatuses))
                    xTargetOverview.Add(xStatus, new PairObjectCounter());
                result[idx] = xTargetOverview;
            }

            // Contents is enumerated once, with the inner loop over targets; with the lazy
            // GetContents this walks the view only a single time.
            foreach(KeyValuePair<SearchLevels<string>, MultiPairModelTreeViewNodeContent> xContent in contents)
                for(Int32 idx = 0; idx < targets.Length; ++idx)
                {
                    IDictionary<CompareStatuses, PairObjectCounter> xTargetOverview = result[idx];
                    CompareStatuses status = xContent.Value.TargetStatuses[idx];
                    if(!xTargetOverview.ContainsKey(status))
                        continue;

                    switch(xContent.Value.SyncStatus)
                    {
                        // Unlike the single-target GetOverview, N_A items are left out of every
                        // counter here rather than added to NoSync.
                        case SyncStatuses.N_A:
                            break;

                        case SyncStatuses.Synchronized:
                            xTargetOverview[status].Sync++;
                            if(xContent.Value.CanCheck && selectedObjects.Contains(xContent.Key))
                                xTargetOverview[status].Selected++;
                            break;

                        case SyncStatuses.NotSynchronized:
                            xTargetOverview[status].NoSync++;
                            break;

                        default:
                            throw new ApplicationException("Wrong logical branch.");
                    }
                }

            // Keyed by each descriptor's Index; two descriptors sharing an Index would make
            // Dictionary.Add throw.
            Dictionary <StorageIndex, IDictionary<CompareStatuses, PairObjectCounter>> xResult
                = new Dictionary<StorageIndex,IDictionary<CompareStatuses, PairObjectCounter>>(result.Length);
            for(Int32 idx = 0; idx < targets.Length; ++idx)
                xResult.Add(targets[idx].Index, result[idx]);
            return xResult;
        }



        public MultiPairModelViewManager([NotNull]IMultiPairModel model, ProviderPlatforms platform)
            :this(model, platform, null)
        {}

        /// <summary>
        /// Takes the name resolver from the platform's SchemaService and then continues like the
        /// resolver-based constructor.
        /// </summary>
        public MultiPairModelViewManager([NotNull]IMultiPairModel model, ProviderPlatforms platform, Divisor scriptGenerationDivisor)
            :this(model, GlobalServices.Get<SchemaService>(platform).SearchLevelsNameResolver, scriptGenerationDivisor)
        {}

        public MultiPairModelViewManager([NotNull]IMultiPairModel model, [NotNull]ISearchLevelsLocalizer nameResolver)
            :this(model, nameResolver, null)
        {}

        /// <summary>
        /// A null divisor falls back to the source model's divisor for the source generator only;
        /// the target generator receives the argument as given.
        /// </summary>
        public MultiPairModelViewManager([NotNull]IMultiPairModel model, [NotNull]ISearchLevelsLocalizer nameResolver, Divisor scriptGenerationDivisor)
            :this(model, model.GetTreeView(nameResolver),
                  new MultiPairSourceModelObjectScriptGenerator(model, scriptGenerationDivisor ?? model.Source.Divisor),
                  new MultiPairTargetModelObjectScriptGenerator(model, scriptGenerationDivisor))
        {}

        private MultiPairModelViewManager([NotNull]IMultiPairModel model,
            [NotNull]ITreeView<string, MultiPairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> view,
            [NotNull]MultiPairSourceModelObjectScriptGenerator sourceScriptGenerator,
            [NotNull]MultiPairTargetModelObjectScriptGenerator targetScriptGenerator)
        {
            m_model = model;
            m_view = view;
            m_sourceScriptGenerator = sourceScriptGenerator;
            m_targetScriptGenerator = targetScriptGenerator;
            // m_targetIndex starts at -1, so assigning 0 passes the equality check and runs the
            // setter body, syncing the generator and view with target 0.
            TargetIndex = 0;
        }

        private Int32 m_targetIndex = -1;

        public Boolean SupportTreeView { [DebuggerStepThrough] get { return true; } }

        public ObjectScriptGenerator SourceScriptGenerator { [DebuggerStepThrough] get { return m_sourceScriptGenerator; } }
        public ObjectScriptGenerator TargetScriptGenerator { [DebuggerStepThrough] get { return m_targetScriptGenerator; } }

        /// <summary>
        /// Stores the valid-target index the caller uses, but the model's real index is what
        /// reaches the target generator and the view content argument. For example, setting 1 may
        /// push a different real index if the model skips invalid targets.
        /// </summary>
        public Int32 TargetIndex
        {
            get { return m_targetIndex; }
            set
            {
                // Repeating the current value is ignored, so the generator and view are not reset
                // needlessly.
                if(m_targetIndex == value)
                    return;
                
                m_targetIndex = value;
                Int32 index = m_model.GetRealTargetIndex(value);
                m_targetScriptGenerator.TargetIndex = index;
                m_view.ContentArgument = index;
            }
        }

        ITreeView<String, PairModelTreeViewNodeContent, PairModelTreeViewNodeOverviewContent> IPairModelViewManager.GetTreeView()
        {
            // Callers receive a clone, not the managed view, whose ContentArgument this class
            // keeps in step with TargetIndex.
            return m_view.Clone();
        }

        public FriendlyName SourceFriendlyName { get { return m_model.Source.FriendlyName; } }

        /// <summary>
        /// TargetIndex of -1 means no target is selected, so no descriptor lookup is attempted.
        /// </summary>
        public FriendlyName TargetFriendlyName
        { get { return TargetIndex == -1 ? null : m_model.GetValidTargetDescriptor(TargetIndex).FriendlyName; }}

        public IDictionary<StorageIndex, IDictionary<CompareStatuses, PairObjectCounter>>
        GetMultiOverview(SelectedObjectCollection selectedObjects, Int32[] ignoredTypes, params Byte[] rootBeginTreeLevels)
        {
            return GetMultiOverview(selectedObjects, GetTargetDescriptors(),GetContents(ignoredTypes, rootBeginTreeLevels));
        }

        public StorageDescriptor[] GetTargetDescriptors()
        {
            return m_model.GetValidTargetDescriptors();
        }

        /// <summary>
        /// With no explicit selection, every checkable item under the roots counts as selected.
        /// ignoredTypes still filters the counted contents, so ignored items never add to Selected.
        /// </summary>
        public IDictionary<CompareStatuses, PairObjectCounter> GetOverview(Int32[] ignoredTypes, params Byte[] rootBeginTreeLevels)
        {
            return GetOverview(GetAllSelectedObjects(rootBeginTreeLevels), ignoredTypes, rootBeginTreeLevels);
        }

        public IDictionary<CompareStatuses, PairObjectCounter> GetOverview(SelectedObjectCollection selectedObjects, Int32[] ignoredTypes, params Byte[] rootBeginTreeLevels)
        {
            return GetOverview(selectedObjects, GetContents(ignoredTypes, rootBeginTreeLevels));
        }

        /// <summary>
        /// Collects the levels of each checkable item under each root, with content read relative
        /// to that root; duplicates across overlapping roots are added as the collection handles
        /// them.
        /// </summary>
        public SelectedObjectCollection GetAllSelectedObjects (params Byte[] rootBeginTreeLevels)
        {
            SelectedObjectCollection result = new SelectedObjectCollection();
            foreach(Byte beginTreeLevel in rootBeginTreeLevels)
            {
                TreeViewNode<String> xRootNode = m_view.GetNode(beginTreeLevel);
                foreach (TreeViewNode<String> xChild in m_view.GetItems(xRootNode, true))
                {
                    MultiPairModelTreeViewNodeContent xChildContent = m_view.GetContent(xChild, xRootNode);
                    if (xChildContent.CanCheck)
                        result.Add(new SelectedObject(xChild.Levels));
                }
            }
            return result;
        }

        /// <summary>
        /// Concatenates the rows for each root level in the order given; an empty argument list
        /// yields an empty list.
        /// </summary>
        public IEnumerable<SelectedRowObject<MultiPairModelTreeViewNodeContent>> GetObjects(params Byte[] beginTreeLevels)
        {
            var result = new List<SelectedRowObject<MultiPairModelTreeViewNodeContent>>();
            foreach(Byte xBeginTreeLevel in beginTreeLevels)
            {
                TreeViewNode<String> xRootNode = m_view.GetNode(xBeginTreeLevel);
                result.AddRange(GetObjects(xRootNode));
            }
            return result;
        }

        public IEnumerable<SelectedRowObject<MultiPairModelTreeViewNodeContent>> GetObjects(TreeViewNode<String> rootNode)
        {
            List<SelectedRowObject<MultiPairModelTreeViewNodeContent>> result
                = new List<SelectedRowObject<MultiPairModelTreeViewNodeContent>>();
            foreach (TreeViewNode<String> xChild in m_view.GetItems(rootNode, true))
            {
                MultiPairModelTreeViewNodeContent xChildContent = m_view.GetContent(xChild, rootNode);
                // Rows are built with false as their third argument, whatever the node's content
                // says.
                result.Add(new SelectedRowObject<MultiPairModelTreeViewNodeContent>(xChild, xChildContent, false));
            }
            return result;
        }

        public Boolean CanCheckNode(TreeViewNode<String> node)
        {
            // A null node is reported as not checkable instead of failing in the view lookup.
            if(ReferenceEquals(node, null))
                return false;
            MultiPairModelTreeViewNodeContent content = m_view.GetContent(node);
            return content.CanCheck;
        }

        /// <summary>
        /// Reads children from the model object at that level, not from the view, so the template
        /// and ignore filters play no part here.
        /// </summary>
        public IEnumerable<SearchLevels<string>> GetChildren(Byte treeLevel, params Int32[] types)
        {
            return m_model.GetObject(treeLevel).GetChildren(types).Select(_child => _child.GetSearchLevels());
        }

        public Boolean TryGetNode(SearchLevels<String> levels, out TreeViewNode<String> node)
        {
            return m_view.TryGetNode(levels, out node);
        }

        ///<summary>
        /// Получить код объекта на стороне источника и приёмника
        ///</summary>
        public void GetObjectScripts(SearchLevels<String> levels, out String sourceScript, out String targetScript)
        {
            if(ReferenceEquals(levels, null))
                throw new ArgumentNullException("levels");

            // Both outputs are assigned on this early path, as out parameters require.
            if(ReferenceEquals(m_sourceScriptGenerator, null))
            {
                sourceScript = null;
                targetScript = null;
                return;
            }

            // The target script follows whatever real target index the TargetIndex setter last
            // pushed into the target generator.
            sourceScript = m_sourceScriptGenerator.GetScript(levels);
            targetScript = m_targetScriptGenerator.GetScript(levels);
        }

        /// <summary>
        /// Get the index of the target .
        /// </summary>
        /// <param name="validTargetIndex">A valid index of the target .</param>
        /// <returns> If the target not found, return -1 .</returns>
        public Int32 GetRealTargetIndex(Int32 validTargetIndex)
        {
            return m_model.GetRealTargetIndex(validTargetIndex);
        }

        public ProviderPlatforms Platform
        {
            // Taken from the source model's divisor, not from the platform given to a constructor.
            get { return m_model.Source.Divisor.Platform; }
        }

        public TreeViewTemplate Template
        {
            get { return m_view.Template; }
            // Assigning a template re-initializes the view with it instead of storing it directly.
            set { m_view.Initialize(value); }
        }

        public TreeViewTemplate DependenciesTemplate { get; set; }

        /// <summary>
        /// Lazy iterator that re-walks the view each time it is enumerated, yielding each item's
        /// levels with content computed relative to its root.
        /// </summary>
        private IEnumerable<KeyValuePair<SearchLevels<String>, MultiPairModelTreeViewNodeContent>>
        GetContents(Int32[] ignoredTypes, params Byte[] rootBeginTreeLevels)
        {
            foreach(Byte beginTreeLevel in rootBeginTreeLevels)
            {
                TreeViewNode<String> xRootNode = m_view.GetNode(beginTreeLevel);
                // An item is skipped when BitWorker.ContainsBitMask matches its last level's type
                // index against ignoredTypes.
                foreach(TreeViewNode<String> xNode in m_view.GetItems(xRootNode, true))
                {
                    // Skip to the next
                    if (BitWorker.ContainsBitMask(xNode.Levels.LastLevelTypeIndex, ignoredTypes))
                        continue;
                    yield return new KeyValuePair<SearchLevels<string>, MultiPairModelTreeViewNodeContent>(xNode.Levels, m_view.GetContent(xNode, xRootNode));
                }
            }
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Releases nothing; the model, view and generators are not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
