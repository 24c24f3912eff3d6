using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;
using Xunit;

namespace StudioUI.Tests
{
    public class PickListAttributeTests
    {
        /// <summary>
        /// The data classes a generic screen lays out.
        /// </summary>
        private static IEnumerable<Type> DataTypes()
        {
            Type[] types;
            try { types = typeof(iBBaseData).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            // Mono has no WPF: asking about a class whose base is a WPF control throws (those are no data classes).
            Func<Type, bool> isData = t => { try { return typeof(iBBaseData).IsAssignableFrom(t) && !t.IsAbstract; } catch (TypeLoadException) { return false; } };
            return types.Where(isData);
        }

        [Fact]
        public void EachLaidOutPickListNamesAListDataProvider()
        {
            // The layout hands a field's pick-list class to PickList, whose button creates it and casts it
            // to ListDataProvider (PickList.PickerButton_Click).
            int checkedFields = 0;
            foreach (Type type in DataTypes())
            {
                iBScreenLayout layout = new iBScreenLayout();
                layout.ReadLayout(FormatterServices.GetUninitializedObject(type));
                foreach (PropertyInfo prop in layout.Fields.Select(f => f.Propitem))
                {
                    Attribute pick = Attribute.GetCustomAttributes(prop).SingleOrDefault(a => a.GetType().Name == "iBScreenBuilderPickListAttribute");
                    Type provider = pick == null ? null : (Type)pick.GetType().GetProperty("PickListClass").GetValue(pick, null);
                    if (provider == null)
                        continue;
                    Assert.True(typeof(ListDataProvider).IsAssignableFrom(provider), type.Name + "." + prop.Name + ": " + provider.Name);
                    checkedFields++;
                }
            }
            Assert.True(checkedFields > 16, checkedFields.ToString());
        }

        [Fact]
        public void EachLaidOutComboValueFitsItsField()
        {
            // The layout binds the combo's SelectedValue (SelectedValue_String when its list fills that)
            // to the field; a field that is no expression must take the value as it is.
            MethodInfo comboItems = typeof(iBScreenLayout).GetMethod("GetComboItems", BindingFlags.NonPublic | BindingFlags.Static);
            int checkedFields = 0;
            foreach (Type type in DataTypes())
            {
                object data = FormatterServices.GetUninitializedObject(type);
                iBScreenLayout layout = new iBScreenLayout();
                layout.ReadLayout(data);
                foreach (PropertyInfo prop in layout.Fields.Select(f => f.Propitem).Where(p => !typeof(iBExpression).IsAssignableFrom(p.PropertyType)))
                {
                    IEnumerable items = (IEnumerable)comboItems.Invoke(null, new object[] { prop, data });
                    if (items == null)
                        continue;
                    foreach (iBCombo item in items.OfType<iBCombo>())
                    {
                        object value = item.SelectedValue_String ?? item.SelectedValue;
                        Assert.True(prop.PropertyType.IsInstanceOfType(value), type.Name + "." + prop.Name + ": " + value);
                    }
                    checkedFields++;
                }
            }
            Assert.True(checkedFields > 0);
        }
    }
}
