/*
 * Supplies the fixed drop-down lists for string properties on project property objects. It reads a
 * field named projNode from the edited instance by reflection, then builds a fresh list on each
 * call, keyed on the property's name: encoding item names from the project's encoding repository,
 * or the None, Internal and LDAP resource labels for the authentication system. Returning true for
 * supported and exclusive makes the grid offer a closed list. Any other property name gets an
 * empty list.
 */
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using System.Windows;

namespace TorriMex.iBolt
{
	public class CreateStepPropertyComboBox : StringConverter
	{
		List<string> combStringArray;
		private List<Repositories.RepositoryBaseItem> encodingList;
#pragma warning disable 612
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
#pragma warning restore 612
		{
			return true;
		}
#pragma warning disable 612
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
#pragma warning restore 612
		{
			return true;
		}

#pragma warning disable 612
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
#pragma warning restore 612
		{
			// context.Instance must declare an instance field named projNode holding an
			// iBProjectNode; the lookup accepts the field whether it is public or not.
			iBProjectNode projNode = (iBProjectNode)context.Instance.GetType().GetField("projNode", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(context.Instance);
			combStringArray = new List<string>();
			switch (context.PropertyDescriptor.Name)
			{
				case "ProjectDataEncodding":
					
					encodingList = projNode.ProjectRepository[RepositoryType.Encoding].BaseRepositoryList;
					foreach (Repositories.RepositoryBaseItem encodingItem in encodingList)
					{
						combStringArray.Add(encodingItem.Name);
					}
					break;

				case "AuthenticationSystem":

					combStringArray.Add(Resources.iBResource.None);
					combStringArray.Add(Resources.iBResource.Internal);
					combStringArray.Add(Resources.iBResource.LDAP);
					break;
			}
			return new TypeConverter.StandardValuesCollection(combStringArray);

		}
	}
}
