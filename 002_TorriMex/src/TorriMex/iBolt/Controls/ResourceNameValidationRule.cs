/*
 * Checks the name in the first item of a binding group, cast to ResourceDuplicateItem. An empty,
 * null or space-led CreateAs fails and calls RaiseError. A name found in the static
 * takenResousesNames fails as a duplicate and leaves the item's error state as it was. Any other
 * name passes and calls DroppError.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;
using TorriMex.iBolt.NodeTypes.FileManagerNode;

namespace TorriMex.iBolt.Controls
{
    public class ResourceNameValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var bindingGroup = value as BindingGroup;

            ResourceDuplicateItem ApplicationItem;

            ApplicationItem = bindingGroup.Items[0] as ResourceDuplicateItem;
            
            // The null test comes before StartsWith, so a null name is rejected here. " abc" fails
            // this test, while "abc " passes it.
            if (ApplicationItem.CreateAs == "" || ApplicationItem.CreateAs == null || ApplicationItem.CreateAs.StartsWith(" "))
            {
                ApplicationItem.RaiseError();
                return new ValidationResult(false, "New resource name can't be empty or start with spaces");
            }
            if (ApplicationItem.CreateAs != null)
            {
                if (!ResourceDuplicateItem.takenResousesNames.Contains(ApplicationItem.CreateAs))
                {
                    ApplicationItem.DroppError();
                    return ValidationResult.ValidResult;
                }
                else
                {
                    return new ValidationResult(false, "Resource name must be uniqe");
                }
            }
            ApplicationItem.DroppError();
            return ValidationResult.ValidResult;
        }
    }
}
