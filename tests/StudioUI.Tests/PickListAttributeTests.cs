using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using TorriMex.iBolt;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.ScreenBuilder;
using Xunit;

namespace StudioUI.Tests
{
    public class PickListAttributeTests
    {
        [Fact]
        public void EachLaidOutPickListNamesAListDataProvider()
        {
            // The layout hands a field's pick-list class to PickList, whose button creates it and casts it
            // to ListDataProvider (PickList.PickerButton_Click).
            Type[] types;
            try { types = typeof(iBBaseData).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            // Mono has no WPF: asking about a class whose base is a WPF control throws (those are no data classes).
            Func<Type, bool> isData = t => { try { return typeof(iBBaseData).IsAssignableFrom(t) && !t.IsAbstract; } catch (TypeLoadException) { return false; } };
            int checkedFields = 0;
            foreach (Type type in types.Where(isData))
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
    }
}
