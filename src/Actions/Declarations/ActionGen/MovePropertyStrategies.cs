/*
 * Static strategies that each return the property value for a holder object, or null, taking a
 * property info, item type, holder and generation context. The simple strategies read the property
 * straight from the holder's own collection. The reference-field strategies pass stored
 * SearchLevels through the holder's resolver and wrap the result in a new PropertyValue. The
 * MoveFromReferencedObject factories return local functions matching MovePropertyDelegate. Each
 * first finds a source holder with a caller-supplied function, then reads the property there; when
 * the value is absent it returns null or, if required, throws.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types;
using Quest.Schema.Common.Actions.Declarations.ActionGen.Types.Concrete;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Schema.Common.Interfaces.Tree;
using Quest.Schema.Common.Interfaces.Tree.Search;

namespace Quest.Schema.Common.Actions.Declarations.ActionGen
{
    public abstract class MovePropertyStrategies<THolderContext, TGenerationContext>
        where THolderContext : PropertyHolderContextBase
        where TGenerationContext: GenerationContextBase
    {
        /// <summary>
        /// The success flag of TryGetNotNullProperty is ignored, so whatever the out parameter
        /// holds is cast and returned, found or not.
        /// </summary>
        public static IPropertyValue<TValue> Default<TValue>(PropertyInfo<TValue> info, ItemType<THolderContext, TGenerationContext> type, IPropertyHolder obj, TGenerationContext context)
        {
            IPropertyValue p;
            obj.Properties.TryGetNotNullProperty(info, out p);
            return (IPropertyValue<TValue>)p;
        }

        /// <summary>
        /// The stored value must be an IPropertyValue&lt;SearchLevels&gt;, or the cast below
        /// throws. The final "as" cast yields null unless TValue is SearchLevels.
        /// </summary>
        public static IPropertyValue<TValue> DefaultRefField<TValue>(PropertyInfo<TValue> info, ItemType<THolderContext, TGenerationContext> type, IPropertyHolder obj, TGenerationContext context)
        {
            IPropertyValue p;
            if (obj.Properties.TryGetNotNullProperty(info, out p))
            {
                var value = (IPropertyValue<SearchLevels>) p;
                // Values already in string form go through ResolveLevels; any other SearchLevels
                // value is resolved to the strong form instead.
                if (p.Value is SearchLevels<string>)
                {
                    return new PropertyValue<SearchLevels>((SearchLevels) obj.ResolveLevels(value.Value)) as IPropertyValue<TValue>;
                }
                else
                {
                    return new PropertyValue<SearchLevels>((SearchLevels) obj.ResolveLevelsToStrong(value.Value)) as IPropertyValue<TValue>;
                }
            }

            return (IPropertyValue<TValue>) p;
        }


        /// <summary>
        /// Every entry is resolved to strong form into a new list in the same order, so the stored
        /// list object is not modified here. An empty stored list gives an empty new list.
        /// </summary>
        public static IPropertyValue<List<SearchLevels>> ListOfRefFields(PropertyInfo<List<SearchLevels>> info, ItemType<THolderContext, TGenerationContext> type, IPropertyHolder obj, TGenerationContext context)
        {
            IPropertyValue<List<SearchLevels>> p;
            if (obj.Properties.TryGetNotNullProperty(info, out p))
            {
                var newPValue = new List<SearchLevels>();
                foreach (var levels in p.Value)
                {
                    newPValue.Add((SearchLevels) obj.ResolveLevelsToStrong(levels));
                }
                return new PropertyValue<List<SearchLevels>>(newPValue);
            }

            // Reached only when no non-null value was found, so the out value is returned
            // unchanged.
            return p;
        }

        /// <summary>
        /// Unlike Default, this returns an explicit null when the property is missing or null
        /// rather than the out value.
        /// </summary>
        public static IPropertyValue<bool> MoveBooleanProperty(PropertyInfo<bool> info, ItemType<THolderContext, TGenerationContext> type, IPropertyHolder obj, TGenerationContext context)
        {
            IPropertyValue<bool> p;
            if (obj.Properties.TryGetNotNullProperty(info, out p))
            {
                return p;
            }
            return null;
        }

        public static IPropertyValue<int> MoveIntegerProperty(PropertyInfo<int> info, ItemType<THolderContext, TGenerationContext> type, IPropertyHolder obj, TGenerationContext context)
        {
            if (obj.Properties.TryGetNotNullProperty(info, out IPropertyValue<int> p))
            {
                return p;
            }
            return null;
        }

        /// <summary>
        /// The stored property is ignored; the value is always rebuilt from the parent's search
        /// levels. This needs obj.Parent to be non-null.
        /// </summary>
        public static IPropertyValue<SearchLevels<string>> ParentObject(PropertyInfo<SearchLevels<string>> info, ItemType<THolderContext, TGenerationContext> type, IPropertyHolder obj, TGenerationContext context)
        {
            return new PropertyValue<SearchLevels<string>>(obj.Parent.GetSearchLevels());
        }

        /// <summary>
        /// Shorthand for the factory below with required set to false, so a missing value yields
        /// null.
        /// </summary>
        public static MovePropertyDelegate<TValue, THolderContext, TGenerationContext> MoveFromReferencedObject<TValue>(PropertyInfo<TValue> propertyInfo,
                                                                                                                       Func<IPropertyHolder, IPropertyHolder> findSourceObj)
        {
            return MoveFromReferencedObject(propertyInfo, findSourceObj, false);
        }

        public static MovePropertyDelegate<TValue, THolderContext, TGenerationContext> MoveFromReferencedObject<TValue>(PropertyInfo<TValue> propertyInfo,
                                                                                                                       Func<IPropertyHolder, IPropertyHolder> findSourceObj,
                                                                                                                       bool required)
        {
            // The lookup uses the captured propertyInfo, not the info argument, and it runs on the
            // holder returned by findSourceObj rather than on obj.
            IPropertyValue<TValue> MoveValue(PropertyInfo<TValue> info, ItemType<THolderContext, TGenerationContext> itemType, IPropertyHolder obj, TGenerationContext context)
            {
                IPropertyHolder propObj = findSourceObj(obj);

                // A null source holder is treated the same as a missing property. static
                // object.Equals is used for the null test.
                if (!Equals(propObj, null) && propObj.Properties.TryGetNotNullProperty(propertyInfo, out IPropertyValue<TValue> p))
                {
                    return p;
                }

                // With required set, a missing source or value becomes an ApplicationException
                // naming the property instead of a null result.
                if (required)
                {
                    throw new ApplicationException(
                        string.Format(@"{0} property doesn't found", propertyInfo.Name));
                }

                return null;
            }
            return MoveValue;
        }
        /// <summary>
        /// For a PropertyInfo&lt;SearchLevels&gt; with one bool, C# prefers this non-generic
        /// overload over the generic one, so the bool means convertToStrong, not required.
        /// </summary>
        public static MovePropertyDelegate<SearchLevels, THolderContext, TGenerationContext> MoveFromReferencedObject(PropertyInfo<SearchLevels> propertyInfo,
                                                                                                                       Func<IPropertyHolder, IPropertyHolder> findSourceObj,
                                                                                                                       bool convertToStrong)
        {
            return MoveFromReferencedObject(propertyInfo, findSourceObj, convertToStrong, false);
        }

        public static MovePropertyDelegate<SearchLevels, THolderContext, TGenerationContext> MoveFromReferencedObject(PropertyInfo<SearchLevels> propertyInfo,
                                                                                                                       Func<IPropertyHolder, IPropertyHolder> findSourceObj,
                                                                                                                       bool convertToStrong,
                                                                                                                       bool required)
        {
            // Same flow as the generic version, plus an optional strong-form resolution of the
            // found levels.
            IPropertyValue<SearchLevels> MoveValue(PropertyInfo<SearchLevels> info, ItemType<THolderContext, TGenerationContext> itemType, IPropertyHolder obj, TGenerationContext context)
            {
                IPropertyHolder propObj = findSourceObj(obj);

                if (!Equals(propObj, null) && propObj.Properties.TryGetNotNullProperty(propertyInfo, out IPropertyValue<SearchLevels> p))
                {
                    // Resolution goes through the source holder propObj, not obj, so relative
                    // levels are interpreted from the object they were read from.
                    return convertToStrong ? new PropertyValue<SearchLevels>((SearchLevels) propObj.ResolveLevelsToStrong(p.Value)) : p;
                }

                if (required)
                {
                    throw new ApplicationException(
                        string.Format(@"{0} property doesn't found", propertyInfo.Name));
                }

                return null;
            }
            return MoveValue;
        }
    }
}
