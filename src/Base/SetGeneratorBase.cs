/*
 * Builds sets of concrete objects from a registry of common objects for one or several divisors,
 * with subclass hooks around each build. Common objects are registered through AddCommonObject and
 * kept in m_commonObjects, while m_context is supplied once at construction and passed to every
 * build and to each common object that asks for it. A single-divisor request goes through m_cache,
 * which was given GenerateNew to build its values. An array request runs the same prepare,
 * collect, finalize and wrap steps directly on each call. Either way the result is a new TSet
 * initialized with the collected list and the divisors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Declarations;
using Quest.Shared.Memorizing;
using Quest.Shared.Reflection;

namespace Quest.Schema.Common.Base
{
    [DebuggerTypeProxy(typeof(SetGeneratorBase<,,,,,>.DebugView))]
    [DebuggerDisplay("Common objects count:{m_commonObjects.Count}")]
    public abstract class SetGeneratorBase<TDvsr, TSet, TIndex, TCommonObject, TObject, TContext> : ISetGenerator<TDvsr, TIndex, TObject>, ICommonObjectContainer<TDvsr, TIndex>, ISetGenerator
        where TDvsr : Divisor
        where TSet : Set<TIndex, TObject>, new()
        where TCommonObject : CommonObjectBase<TDvsr, TIndex, TObject, TContext>, new()
        where TObject : ConcreteObjectBase<TIndex>, new()
    {
        /// <summary>
        /// Registry of common objects, filled only by AddCommonObject and read whenever a set is
        /// built.
        /// </summary>
        private readonly CommonObjectCollection<TIndex, TCommonObject, TDvsr, TObject, TContext> m_commonObjects;
        /// <summary>
        /// Serves single-divisor requests, with GenerateNew as the function that produces a set for
        /// a divisor.
        /// </summary>
        private readonly ObjectCache<TDvsr, TSet> m_cache;

        /// <summary>
        /// Shared context handed to the prepare and finalize hooks, to object collection, and to
        /// common objects whose NeedContext is true.
        /// </summary>
        private readonly TContext m_context;

        // ReSharper disable UnusedMember.Local
        protected SetGeneratorBase(TContext context)
            // ReSharper restore UnusedMember.Local
            : this(0, context)
        {

        }

        protected SetGeneratorBase(int capacity, TContext context)
        {
            m_context = context;
            m_commonObjects = new CommonObjectCollection<TIndex, TCommonObject, TDvsr, TObject, TContext>(capacity);
            // GenerateNew is an instance method, so m_context and m_commonObjects must already be
            // assigned before this line, as they are here.
            m_cache = new ObjectCache<TDvsr, TSet>(GenerateNew);
        }

        protected TContext Context
        {
            [DebuggerStepThrough]
            get
            {
                return m_context;
            }
        }

        protected CommonObjectCollection<TIndex, TCommonObject, TDvsr, TObject, TContext> CommonObjects
        {
            [DebuggerStepThrough]
            get
            {
                return m_commonObjects;
            }
        }

        /// <summary>
        /// Unlike the array overload, this path goes through m_cache rather than building the set
        /// inline.
        /// </summary>
        public TSet GetSet(TDvsr divisor)
        {
            return m_cache.GetValue(divisor);
        }

        /// <summary>
        /// Runs the same steps as GenerateNew but for several divisors together, and never through
        /// m_cache, so every call builds and returns a new TSet.
        /// </summary>
        public TSet GetSet(TDvsr[] divisors)
        {
            PrepareGenerateSet(divisors, m_context);
            var list = m_commonObjects.GetConcreteObjects(m_context, divisors);
            FinalizeGenerateSet(divisors, m_context, list);
            return GenerateTypeSet(list, divisors);
        }

        public TCommonObject GetCommonObject(TIndex index)
        {
            // ReferenceEquals boxes a value-type index, so this check only ever fires for a null
            // reference-type index.
            if (ReferenceEquals(index, null))
            {
                throw new ArgumentNullException("index");
            }
            return m_commonObjects[index];
        }

        public bool TryGetCommonObject(TIndex index, out TCommonObject obj)
        {
            if (ReferenceEquals(index, null))
            {
                throw new ArgumentNullException("index");
            }
            return m_commonObjects.TryGetValue(index, out obj);
        }

        /// <summary>
        /// Creates the object, initializes it with its condition and index, and registers it before
        /// any context is attached. Context is attached only when the object reports NeedContext,
        /// so other objects never see m_context.
        /// </summary>
        public TCommonObject AddCommonObject(Condition<TDvsr> condition, TIndex index)
        {
            var commonObject = new TCommonObject();
            commonObject.Initialize(condition, index);
            m_commonObjects.Add(commonObject);
            if (commonObject.NeedContext)
            {
                commonObject.SetContext(m_context);
            }
            return commonObject;
        }

        void ICommonObjectContainer<TDvsr, TIndex>.AddCommonObject(Condition<TDvsr> condition, TIndex index)
        {
            AddCommonObject(condition, index);
        }

        ISet<TIndex, TObject> ISetGenerator<TDvsr, TIndex, TObject>.GetSet(TDvsr divisor)
        {
            return GetSet(divisor);
        }

        /// <summary>
        /// Non-generic entry point: a divisor that is not a TDvsr fails the cast before any lookup
        /// happens.
        /// </summary>
        ISet ISetGenerator.GetSet(Divisor divisor)
        {
            return GetSet((TDvsr)divisor);
        }

        /// <summary>
        /// Build order matters: the prepare hook runs before objects are collected, and the
        /// finalize hook receives the collected list before it is wrapped, so it can change the
        /// list that ends up in the set.
        /// </summary>
        private TSet GenerateNew(TDvsr divisor)
        {
            PrepareGenerateSet(divisor, m_context);
            var list = m_commonObjects.GetConcreteObjects(m_context, divisor);
            FinalizeGenerateSet(divisor, m_context, list);
            return GenerateTypeSet(list, divisor);
        }

        protected virtual void FinalizeGenerateSet(TDvsr divisor, TContext context, IList<TObject> objects)
        {
            //override it for special cases
        }

        protected virtual void PrepareGenerateSet(TDvsr divisor, TContext context)
        {
            //override it for special cases
        }

        protected virtual void FinalizeGenerateSet(IEnumerable<TDvsr> divisors, TContext context, IList<TObject> objects)
        {
            //override it for special cases
        }

        protected virtual void PrepareGenerateSet(IEnumerable<TDvsr> divisors, TContext context)
        {
            //override it for special cases
        }

        /// <summary>
        /// A single divisor arrives as a one-element array through params. The divisors are
        /// converted to a plain Divisor array because that is what the set's Initialize accepts.
        /// </summary>
        private static TSet GenerateTypeSet(IList<TObject> list, params TDvsr[] divisors)
        {
            var typeSet = new TSet();
            typeSet.Initialize(list, divisors.Cast<Divisor>().ToArray());
            return typeSet;
        }

        /// <summary>
        /// Defaults to the code name of the runtime type, so each subclass reports its own name
        /// unless it overrides this.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return ReflectionHelper.GetTypeFullCodeName(GetType());
            }
        }

        /// <summary>
        /// Debugger proxy that exposes the private registry, cache and context as browsable
        /// properties.
        /// </summary>
        protected sealed class DebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly SetGeneratorBase<TDvsr, TSet, TIndex, TCommonObject, TObject, TContext> m_generator;

            public DebugView(SetGeneratorBase<TDvsr, TSet, TIndex, TCommonObject, TObject, TContext> generator)
            {
                m_generator = generator;
            }

            public CommonObjectCollection<TIndex, TCommonObject, TDvsr, TObject, TContext> Objects
            {
                [DebuggerStepThrough]
                get { return m_generator.m_commonObjects; }
            }

            public ObjectCache<TDvsr, TSet> SetCache
            {
                [DebuggerStepThrough]
                get { return m_generator.m_cache; }
            }

            public TContext Context
            {
                [DebuggerStepThrough]
                get { return m_generator.m_context; }
            }
        }
    }
}
