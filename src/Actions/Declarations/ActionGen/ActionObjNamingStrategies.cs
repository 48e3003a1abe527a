/*
 * Static naming strategies that turn a property holder into SearchLevels<string>. Every strategy
 * except Default and Empty casts the holder to IModelCommonObject, so it throws
 * InvalidCastException for other holders. The OneLevel variants shrink the levels down to the last
 * one and place it at the depth where it sits in the tree. Default throws and Empty returns null.
 */
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen
{
    public abstract class ActionObjNamingStrategies<TGenerationContext> where TGenerationContext : GenerationContextBase
    {
        public static SearchLevels<string> Default(IPropertyHolder obj, TGenerationContext context)
        {
            // Reaching this strategy is treated as an error, so a real strategy has to be chosen
            // before names are generated.
            throw new System.ApplicationException("Try use default action name stategy!");
        }

        public static SearchLevels<string> OneLevel(IPropertyHolder obj, TGenerationContext context)
        {
            SearchLevels<string> levels = ((IModelCommonObject)obj).GetSearchLevels();

            // A single level already is the last level, so it is returned unchanged.
            if (levels.Count == 1)
            {
                return levels;
            }

            // The tree depth of the last level: with BeginTreeLevel 2 and Count 3 the levels cover
            // depths 2, 3 and 4, so the result starts at 4.
            var level = (byte)(levels.BeginTreeLevel + levels.Count - 1);
            return new SearchLevels<string>(level, levels.LastLevel);
        }
        public static SearchLevels<string> OneLevelSystemNamed(IPropertyHolder obj, TGenerationContext context)
        {
            SearchLevels<string> levels = ((IModelCommonObject)obj).GetSearchLevels();
            // The index stays null only when the object is real and the context reports it as
            // system named, so in that case only the TypeIndex is kept.
            string index = null;
            if (obj.IsFake)
            {
                index = levels.LastLevel.Index;
            }
            else if (!context.IsSystemNamed(obj))
            {
                index = levels.LastLevel.Index;
            }
            // Unlike OneLevel, this strategy rebuilds the level even when there is only one.
            var level = (byte)(levels.BeginTreeLevel + levels.Count - 1);
            return new SearchLevels<string>(level,
                                            new SearchLevel<string>(index, levels.LastLevel.TypeIndex));
        }
        public static SearchLevels<string> AllLevels(IPropertyHolder obj, TGenerationContext context)
        {
            return ((IModelCommonObject)obj).GetSearchLevels();
        }

        public static SearchLevels<string> OneLevelStrong(IPropertyHolder obj, TGenerationContext context)
        {
            // Same as OneLevel, but built from the strong search levels.
            SearchLevels<string> levels = ((IModelCommonObject)obj).GetStrongSearchLevels();

            if (levels.Count == 1)
            {
                return levels;
            }

            var level = (byte)(levels.BeginTreeLevel + levels.Count - 1);
            return new SearchLevels<string>(level, levels.LastLevel);
        }

        public static SearchLevels<string> AllLevelsStrong(IPropertyHolder obj, TGenerationContext context)
        {
            return ((IModelCommonObject)obj).GetStrongSearchLevels();
        }

        public static SearchLevels<string> Empty(IPropertyHolder obj, TGenerationContext context)
        {
            return null;
        }
    }
}
