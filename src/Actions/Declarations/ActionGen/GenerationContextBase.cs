/*
 * Abstract base for action generation contexts. It keeps the target platform, an options store and
 * a per-action record of objects already generated. Subclasses supply the mode, ignore rules, name
 * bracketing, property mappings and the GenerateAction step itself. Callers should test
 * IsObjectCompleted before calling AddCompletedObject, because recording the same levels twice for
 * one action throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Shared;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.ObjectToAction;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Shared.Memorizing;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen
{
    public abstract class GenerationContextBase
    {
        /// <summary>
        /// For each ActionInfo, a dictionary used as a set of finished object paths; its values are
        /// always null, since AddCompletedObject writes only null.
        /// </summary>
        readonly ObjectCache<ActionInfo, Dictionary<SearchLevels<string>, SearchLevels<string>>> m_completedObjects;


        readonly OptionsStorage m_options;

        protected GenerationContextBase(ProviderPlatforms platform, OptionsStorage options)
        {
            // Platform is assigned first because the fallback OptionsStorage on the next line is
            // built from it.
            Platform = platform;
            // When options is null, a store holding only the object-to-action script option group
            // is created for this platform.
            m_options = options ?? new OptionsStorage(Platform, new OptionGroupInfo[] { OptionGroups.Script.ObjectToAction });
            // The factory gives each action its own empty dictionary, so completion is tracked
            // separately per action.
            m_completedObjects = new ObjectCache<ActionInfo, Dictionary<SearchLevels<string>, SearchLevels<string>>>(value => new Dictionary<SearchLevels<string>, SearchLevels<string>>());
        }

        public ProviderPlatforms Platform { get; private set; }

        public OptionsStorage Options { [DebuggerStepThrough] get { return m_options; } }



        public abstract DDLPropActionEdit CurrentActionEdit { get; set; }

        public abstract GenerationModes Mode { get; }
        public abstract ChildrenTypes Required { get; }

        public abstract bool IsPropertyIgnored(IPropertyHolder holder, Int16 property);
        public abstract bool IsSystemNamed(IPropertyHolder obj);
        public abstract bool IsEncrypted(IPropertyHolder obj);

        public abstract string GetBrackedName(SearchLevels<string> levels);

        public abstract IPropertyValue GetMapping(IPropertyHolder holder, PropertyInfo info);
        public abstract bool IsChildrenTypeIndexIgnored(IPropertyHolder obj, int typeIndex);

        public abstract void GenerateAction(ActionInfo info, DDLPropActionEdit parent, IPropertyHolder child);


        public bool IsObjectCompleted(ActionInfo action, SearchLevels<string> levels)
        {
            return m_completedObjects.GetValue(action).ContainsKey(levels);
        }

        public void AddCompletedObject(ActionInfo action, SearchLevels<string> levels)
        {
            // Dictionary.Add throws ArgumentException if these levels are already recorded for
            // this action.
            m_completedObjects.GetValue(action).Add(levels, null);
        }

        public IEnumerable<SearchLevels<string>> GetCompletedObjects()
        {
            // Flattens across all actions, so levels recorded under two actions are yielded twice.
            // The iteration is lazy, so adding completed objects while enumerating throws
            // InvalidOperationException.
            foreach (var _completedObjDict in m_completedObjects.Values)
                foreach (var _key in _completedObjDict.Keys)
                    yield return _key;
        }

        public bool IsPropertyIgnored(IPropertyHolder holder, PropertyInfo property)
        {
            // Reduces the PropertyInfo to its Index and defers to the subclass's Int16 overload.
            return IsPropertyIgnored(holder, property.Index);
        }


        public void CheckActionInfo(ActionInfo info)
        {
            // Only the three indices below pass; any other index, including other negative ones,
            // raises ApplicationException.
            switch (info.Index)
            {
                case -4: //ActInstanceDomainOrTable:    Begin
                case -3: //ActInstanceIndex:           Begin
                case -2: //ActInstanceTrigger:         Begin
                    return;
            }
            throw new ApplicationException(string.Format("Action type {0} doesn't supported", info));
        }

        public CommentActionEdit GenerateCommentActionEdit(Schema.Common.Interfaces.Actions.ActionOwner parent)
        {
            // The cast throws InvalidCastException if the action created from Infos[-6] is not a
            // CommentActionEdit.
            return (CommentActionEdit)parent.CreateAction(parent.Infos[-6]);
        }

        public void SetObject(DDLPropActionEdit actionEdit, SearchLevels<string> obj)
        {
            actionEdit.SetObject(obj);
        }
    }
}
