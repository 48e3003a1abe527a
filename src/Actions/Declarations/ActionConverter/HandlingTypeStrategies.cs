/*
 * Applies an item type's declared properties to an action edit and reports a saving status.
 * Default chooses the status for an empty edit from whether the edit has suspended sub-actions,
 * then hands off to the protected overload. That overload walks the type's properties, converts
 * each non-null value found on the edit, and drops every property whose conversion is Wrong.
 * HandlingPropertiesWithoutDrop runs the same walk but reports AllPropertiesApplied even when the
 * edit ends up empty. ErrorStrategy always throws.
 */
using Quest.Schema.Common.Actions.Declarations.ActionConverter.Types.Concrete;
using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.ObjectProperties;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;

namespace Quest.Schema.Common.Actions.Declarations.ActionConverter
{
    public abstract class HandlingTypeStrategies<THolderContext, TConvertContext>
        where THolderContext: PropertyHolderContextBase
    {
        public static SavingActionStatuses Default(ItemType<THolderContext, TConvertContext> type, DDLPropActionEdit actionEdit,
            TConvertContext context)
        {
            // An edit with suspended sub-actions counts as applied even when it carries no
            // properties; otherwise an empty edit reports NoActionData.
            return Default(type, actionEdit, context,
                    actionEdit.HasSuspendedSubActions ?
                        SavingActionStatuses.AllPropertiesApplied:
                        SavingActionStatuses.NoActionData);
        }

        protected static SavingActionStatuses Default(ItemType<THolderContext, TConvertContext> type, DDLPropActionEdit actionedit,
            TConvertContext context, SavingActionStatuses emptyStatus)
        {
            // An edit that starts empty returns at once, so no converter is called.
            if (actionedit.Properties.Count == 0)
            {
                return emptyStatus;
            }

            foreach (var property in type.Properties)
            {
                SavingActionPropertyStatuses status;
                IPropertyValue value;
                // Properties the edit lacks, or holds as null, are skipped without a status.
                if (actionedit.Properties.TryGetNotNullProperty(property.Info, out value))
                {
                    status = property.ConvertProperty(value, actionedit, context);

                    if (status == SavingActionPropertyStatuses.Wrong)
                    {
                        // Dropping a Wrong property does not stop the loop, so later properties
                        // still convert; the status is only returned early once the edit is
                        // emptied.
                        actionedit.Properties.RemoveProperty(property.Info);
                        if (actionedit.Properties.Count == 0)
                            return emptyStatus;
                    }
                }
            }
            // Reached when at least one property is left, even if none of the type's properties
            // matched.
            return SavingActionStatuses.AllPropertiesApplied;
        }

        public static SavingActionStatuses HandlingPropertiesWithoutDrop(ItemType<THolderContext, TConvertContext> type, DDLPropActionEdit actionEdit, TConvertContext context)
        {
            return Default(type, actionEdit, context, SavingActionStatuses.AllPropertiesApplied);
        }

        public static SavingActionStatuses ErrorStrategy(ItemType<THolderContext, TConvertContext> type, DDLPropActionEdit actionEdit, TConvertContext context)
        {
            throw new System.ApplicationException("Error action found");
        }
    }
}
