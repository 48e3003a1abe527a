/*
 * Predicates over a CompiledSearchInstance that decide whether a search strategy applies. Some are
 * plain checks on text options, system inclusion and date criteria. Others are factories that
 * build closures matching the instance's object filter against a set of type codes.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.ObjectSearch;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.ObjectSearch.Strategies
{
    public static class Checkers
    {
        public static bool SearchInName(CompiledSearchInstance instance)
        {
            // Each flag test uses (x & F) == F, so an option counts only when all bits of the flag
            // are set; either name flag enables name search.
            return (instance.Options.SearchTextOption & SearchOptions.SearchInNames) == SearchOptions.SearchInNames 
                || (instance.Options.SearchTextOption & SearchOptions.SearchInActionNames) == SearchOptions.SearchInActionNames;
        }

        public static bool SearchInNameNotEmptyNames(CompiledSearchInstance instance)
        {
            return SearchInName(instance) && instance.SearchNames.Length != 0;
        }

        public static bool SearchInBody(CompiledSearchInstance instance)
        {
            // Body search reads the SearchInDeclaration bit from Options.Option, not from
            // SearchTextOption, and also needs non-empty body text.
            return (instance.Options.Option & SearchOptions.SearchInDeclaration) == SearchOptions.SearchInDeclaration
                   && !String.IsNullOrEmpty(instance.SearchBody);
        }

        public static bool SearchInNameOrBody(CompiledSearchInstance instance)
        {
            return SearchInName(instance) || SearchInBody(instance);
        }

        public static bool True(CompiledSearchInstance instance)
        {
            return true;
        }

        public static bool ExcludeSystem(CompiledSearchInstance instance)
        {
            return !instance.Options.IncludeSystem;
        }

        public static Func<CompiledSearchInstance, bool> StrongType(params int[] types)
        {
            // The params array is captured as an IList so the closure can call Contains on it; it
            // is evaluated on every call of the returned predicate.
            IList<int> _types = types;
            return instance =>
            {
                foreach (SearchObjType p in instance.ObjFilter)
                {
                    // Each filter entry's type is masked with StrongTypeMask before the lookup, so
                    // only its strong-type bits must match a given code; an empty filter yields
                    // false.
                    if (_types.Contains(p.Type & SearchLevels.StrongTypeMask))
                    {
                        return true;
                    }
                }

                return false;
            };
        }

        public static Func<CompiledSearchInstance, bool> Type(params int[] types)
        {
            IList<int> _types = types;
            return instance =>
            {
                foreach (SearchObjType p in instance.ObjFilter)
                {
                    // Unlike StrongType, the full unmasked type code must equal one of the given
                    // values.
                    if (_types.Contains(p.Type))
                    {
                        return true;
                    }
                }

                return false;
            };
        }

        public static bool HasCreateDate(CompiledSearchInstance instance)
        {
            return instance.Options.HasCreationDateCriteria;
        }

        public static bool HasModifiedDate(CompiledSearchInstance instance)
        {
            return instance.Options.HasLastModifiedDateCriteria;
        }
    }
}
