/*
 * Model-level type-set generator over main types that own item types. Through explicit interface
 * implementations, it exposes the same common main-type object under each setter interface, each a
 * plain GetCommonObject lookup by TypeInfo. GetSet builds the view-edit tree set. It adds one
 * holder per item type. When no item type's index lies fully inside SearchLevels.StrongTypeMask,
 * it also adds a holder for the main type itself, carrying the merged groups and loads of all its
 * item types.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Schema.Common.Base;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Types.TreeTypes;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Schema.Common.Types.Interfaces.Tree;
using Quest.Schema.Common.Types.Interfaces.Types;

namespace Quest.Schema.Common.Types.Model
{
    public class TypeSetGenerator<TDvsr, TCMainType, TMainType, TCItemType, TItemType, TContext> :
        Quest.Schema.Common.Types.TypeSetGenerator<TDvsr, TypeSet<TDvsr, TMainType, TItemType>, TCMainType, TMainType, TContext>,
        ITypeSetGeneratorItemTypeSetter<TDvsr>,
        ITreeSetGeneratorWithItemTypes<TDvsr>,
        ITreeSetGenerator<TDvsr>,
        ISetGeneratorWithItemTypesFiller<TDvsr, Quest.Schema.Common.Interfaces.Types.TypeInfo, ViewSupportedLoad>,
        ISetGeneratorFiller<Quest.Schema.Common.Interfaces.Types.TypeInfo, ISetterWithItemTypes<TDvsr, ViewSupportedLoad>>,
        ISetGeneratorFiller<TDvsr, Quest.Schema.Common.Interfaces.Types.TypeInfo, int>,
        ISetGeneratorFiller<Quest.Schema.Common.Interfaces.Types.TypeInfo, ISetter<TDvsr, int>>,
        IViewEditTreeSetGenerator
        where TDvsr : Divisor
        where TCMainType : CommonMainType<TDvsr, TMainType, TCItemType, TItemType, TContext>, new()
        where TMainType : MainType<TItemType>, new()
        where TCItemType : CommonItemType<TDvsr, TItemType, TContext>, new()
        where TItemType : ItemType, new()
    {
        /// <summary>
        /// Delegates with an initial capacity of 0.
        /// </summary>
        public TypeSetGenerator(TContext context)
            : this(0, context)
        {
        }

        public TypeSetGenerator(int capacity, TContext context)
            : base(capacity, context)
        {
        }

        #region Implementation of ISetGeneratorFiller<Types.TypeInfo,ISetterWithItemTypes<TDvsr,ViewSupportedLoad>>

        ISetterWithItemTypes<TDvsr, ViewSupportedLoad> ISetGeneratorFiller<Quest.Schema.Common.Interfaces.Types.TypeInfo, ISetterWithItemTypes<TDvsr, ViewSupportedLoad>>.GetSetter(Quest.Schema.Common.Interfaces.Types.TypeInfo index)
        {
            return GetCommonObject(index);
        }

        #endregion

        #region Implementation of ISetGeneratorFiller<Types.TypeInfo,ISetter<TDvsr,int>>

        ISetter<TDvsr, int> ISetGeneratorFiller<Quest.Schema.Common.Interfaces.Types.TypeInfo, ISetter<TDvsr, int>>.GetSetter(Quest.Schema.Common.Interfaces.Types.TypeInfo index)
        {
            return GetCommonObject(index);
        }

        #endregion

        #region Implementation of ITreeSetGenerator<TDvsr>

        ITreeCommonMainTypeSetter<TDvsr> ITreeSetGenerator<TDvsr>.GetSetter(Quest.Schema.Common.Interfaces.Types.TypeInfo info)
        {
            return GetCommonObject(info);
        }

        bool ITreeSetGenerator<TDvsr>.TryGetSetter(Quest.Schema.Common.Interfaces.Types.TypeInfo info, out ITreeCommonMainTypeSetter<TDvsr> setter)
        {
            // An out argument must match the parameter type exactly, so the TCMainType result goes
            // through a local before it is assigned to the interface-typed out.
            TCMainType tempSetter;
            var ret = TryGetCommonObject(info, out tempSetter);
            setter = tempSetter;
            return ret;
        }

        #endregion

        #region Implementation of ITreeSetGeneratorWithItemTypes<TDvsr>

        ITreeCommonMainTypeWithItemTypesSetter<TDvsr> ITreeSetGeneratorWithItemTypes<TDvsr>.GetSetter(Quest.Schema.Common.Interfaces.Types.TypeInfo info)
        {
            return GetCommonObject(info);
        }

        #endregion

        #region Implementation of ITypeSetGeneratorItemTypeSetter<TDvsr>

        IItemTypeCommonContainer<TDvsr> ITypeSetGeneratorItemTypeSetter<TDvsr>.GetMainType(Quest.Schema.Common.Interfaces.Types.TypeInfo info)
        {
            return GetCommonObject(info);
        }

        #endregion

        #region Implementation of IViewEditTreeSetGenerator

        IViewEditTreeSet IViewEditTreeSetGenerator.GetSet()
        {
            // The capacity is only an initial size; each main type can add several holders.
            var viewEditTypeHolders = new List<IViewEditTypeHolder>(CommonObjects.Count);
            SortedList<GroupInfo, List<int>> groups;
            List<ViewSupportedLoad> loads;
            bool mainTypeNotDefined;
            List<int> groupTypes;
            List<SupportedGroup> supportedGroups;
            foreach (var commonObject in CommonObjects)
            {
                // Groups and loads are collected afresh for each main type.
                groups = new SortedList<GroupInfo, List<int>>();
                loads = new List<ViewSupportedLoad>();
                mainTypeNotDefined = true;
                foreach (var item in commonObject.ItemTypes)
                {
                    // Stays true only while every item index has bits outside the mask, e.g. with
                    // a mask of 0xFF, index 0x112 keeps it true and 0x12 clears it.
                    mainTypeNotDefined &= ((item.Index & SearchLevels.StrongTypeMask) != item.Index);
                    viewEditTypeHolders.Add(new ViewEditTypeHolder(item.Index, commonObject.Info, commonObject.TreeGroups, item.SupportedGroups, item.CustomLoads));
                    foreach (var itemGroup in item.SupportedGroups)
                    {
                        // The same group from several item types merges into the union of their
                        // masks; the entry is replaced by removing it and adding it back.
                        if (groups.TryGetValue(itemGroup.Group, out groupTypes))
                        {
                            groupTypes = new List<int>(groupTypes.Union(itemGroup.TypeIndexMasks));
                            groups.Remove(itemGroup.Group);
                        }
                        else
                        {
                            groupTypes = new List<int>(itemGroup.TypeIndexMasks);
                        }
                        groups.Add(itemGroup.Group, groupTypes);
                    }
                    foreach (var customLoad in item.CustomLoads)
                    {
                        // Loads are deduplicated by Equals, keeping first-seen order.
                        if (!loads.Contains(customLoad))
                            loads.Add(customLoad);
                    }
                }
                // SortedList iterates in GroupInfo order, so the merged groups come out sorted.
                supportedGroups = new List<SupportedGroup>(groups.Count);
                foreach (var keyValuePair in groups)
                {
                    // Distinct is still needed, since a group seen only once keeps its masks as
                    // given, duplicates included.
                    supportedGroups.Add(new SupportedGroup(keyValuePair.Key, keyValuePair.Value.Distinct().ToArray()));
                }
                if (mainTypeNotDefined)
                {
                    // The synthetic holder uses the main type's own index with the merged groups
                    // and loads.
                    viewEditTypeHolders.Add(new ViewEditTypeHolder(commonObject.Info.Index, commonObject.Info, commonObject.TreeGroups, supportedGroups, loads));
                }
            }
            return new ViewEditTreeSet(viewEditTypeHolders, true);
        }

        #endregion
    }
}
