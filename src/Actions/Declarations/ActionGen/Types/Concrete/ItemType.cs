/*
 * Holds the pluggable behaviour of one item type in action generation: how an object gets its
 * name, how children are collected, how an action is built, and what runs after an action is
 * edited. The constructor installs a default for each strategy. The internal setters replace a
 * strategy and fall back to the same default when given null, so none of the strategy fields is
 * left null. Each public method forwards to whichever strategy is installed when it runs.
 * GenerateAction first checks its arguments and that the object's type index contains this item
 * type's Index bits.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.Common.ObjectProperties.Properties.BaseForModelAndActions;
using Quest.Schema.Common.Types.Interfaces.Properties.Common.Generators;
using Quest.Schema.Common.Types.Properties.Common;
using Quest.Shared.Collections;
using Quest.Shared.Reflection;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete
{
	public sealed class ItemType<THolderContext, TGenerationContext> : 
        global::Quest.Schema.Common.Types.Properties.Common.ItemType<IProperty<THolderContext, TGenerationContext>, global::Quest.Schema.Common.ObjectProperties.Collection.Common.PropertyDeclarationCollection<IProperty<THolderContext, TGenerationContext>, THolderContext>>
        where THolderContext : PropertyHolderContextBase
		where TGenerationContext : GenerationContextBase
	{
		#region Fields Section
        private ActionObjNameDelegate<TGenerationContext> m_nameStrategy; 
		private PostActionHandlingDelegate<TGenerationContext> m_postHandlingStrategy;
        private GenerateActionDelegate<THolderContext, TGenerationContext> m_generateActionStrategy;
        /// <summary>
        /// Child-collecting workers, visited in list order by GetChildren. Each worker declares the
        /// ChildrenTypes bits it answers for.
        /// </summary>
        private IList<ChildrenWorker<TGenerationContext>> m_subObjectWorkers;
		#endregion

		#region Constructors
		public ItemType()
		{
            m_nameStrategy = ActionObjNamingStrategies<TGenerationContext>.Default;
            m_postHandlingStrategy = PostHandlingStrategies<TGenerationContext>.Default;
            m_generateActionStrategy = GenerateActionStrategies<THolderContext, TGenerationContext>.Default;
            m_subObjectWorkers = NullList<ChildrenWorker<TGenerationContext>>.Instance;
		}
		#endregion

		#region Public Members
        /// <summary>
        /// Builds a new list on every call and appends the output of each worker whose Type shares
        /// at least one bit with the requested type. For example, a request of 0b0010 matches a
        /// worker of type 0b0110 but skips one of type 0b0001. Results are concatenated without
        /// removing duplicates. If no worker matches, the list is empty.
        /// </summary>
        public IList<IPropertyHolder> GetChildren(IPropertyHolder holder, ChildrenTypes type, TGenerationContext context)
        {
            var res = new List<IPropertyHolder>();
            foreach (var worker in m_subObjectWorkers)
            {
                if((type & worker.Type) != 0)
                {
                    res.AddRange(worker.GetChildren(type, holder, context));
                }
            }
            return res;
        }

		/// <summary>
		/// Unlike GenerateAction, this method does not check its arguments; they go straight to the
		/// naming strategy.
		/// </summary>
		public SearchLevels<string> GetActionObjName(IPropertyHolder obj, TGenerationContext context)
		{
			return m_nameStrategy(obj, context);
		}

        public void RunPostHandling(DDLPropActionEdit actionEdit, IPropertyHolder obj, TGenerationContext context)
        {
            m_postHandlingStrategy(actionEdit, obj, context);
        }

        /// <summary>
        /// The action argument is not checked for null; only obj, parent and context are.
        /// </summary>
        public void GenerateAction(ActionInfo action, ActionOwner parent, IPropertyHolder obj, TGenerationContext context)
        {
            if (ReferenceEquals(obj, null))
            {
                throw new ArgumentNullException("obj");
            }
            if (ReferenceEquals(parent, null))
            {
                throw new ArgumentNullException("parent");
            }
            if (ReferenceEquals(context, null))
            {
                throw new ArgumentNullException("context");
            }
            // Every bit of this item type's Index must be set in the object's TypeIndex. With
            // Index 0b0100, a TypeIndex of 0b0110 passes and 0b0010 throws. An Index of 0 lets
            // every object pass.
            if ((obj.TypeIndex & Index) != Index)
            {
                throw new ArgumentException("Object has different type index as strategy type", "obj");
            }
            // Passes this item type to the strategy, so one strategy delegate can serve several
            // item types.
            m_generateActionStrategy(action, this, parent, obj, context);
        }
		#endregion

		#region Configuraion Methods
        /// <summary>
        /// Passing null restores the default naming strategy instead of leaving the field empty.
        /// </summary>
        internal void SetNameStrategy(ActionObjNameDelegate<TGenerationContext> method)
		{
            m_nameStrategy = method ?? new ActionObjNameDelegate<TGenerationContext>(ActionObjNamingStrategies<TGenerationContext>.Default);
		}
		internal void SetPostHandling(PostActionHandlingDelegate<TGenerationContext> method)
		{
            m_postHandlingStrategy = method ?? new PostActionHandlingDelegate<TGenerationContext>(PostHandlingStrategies<TGenerationContext>.Default);
		}
        internal void SetGenerateActionStrategy(GenerateActionDelegate<THolderContext, TGenerationContext> method)
        {
            m_generateActionStrategy = method ?? new GenerateActionDelegate<THolderContext, TGenerationContext>(GenerateActionStrategies<THolderContext, TGenerationContext>.Default);
        }
        /// <summary>
        /// Stores the caller's list as given, without copying it. Later changes to that list show
        /// up in GetChildren.
        /// </summary>
        internal void SetChildrenWorkers(IList<ChildrenWorker<TGenerationContext>> workers)
        {
            m_subObjectWorkers = workers ?? NullList<ChildrenWorker<TGenerationContext>>.Instance;
        }
		#endregion
	}
}
