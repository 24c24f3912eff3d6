/*
 * Supplies the drop-down choices for flow properties shown in a property grid. GetStandardValues
 * picks a list of iBResource strings by the name of the property being edited. The other two
 * overrides make the grid show that list and accept only its entries. Most properties get No then
 * Yes, which the matching setters in iBFlowNodeProperties compare against iBResource.Yes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt;

namespace TorriMex.iBolt.NodeTypes.Flow
{
	/// <summary>
	/// This class create ComboBox for propery in flow property windows
	/// </summary>
	
	public class CreateFlowPropertyComboBox : StringConverter
	{
		/// <summary>
		/// Holds the list built by the latest GetStandardValues call. A property name that matches
		/// no case below reuses whatever list this field last held.
		/// </summary>
		private List<string> combStringArray;
		/// <summary>
		/// Returning true makes the grid offer a drop-down for every property that uses this
		/// converter.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Returning true limits input to the listed entries, so setters only receive one of these
		/// strings.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}


		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{

			// Keys on the descriptor's Name, which is the C# property name such as
			// "prop_autoStart", so renaming a property breaks its list.
			switch (context.PropertyDescriptor.Name)
			{
				// The order added here is the order shown, so No appears above Yes.
				case "prop_autoStart":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.No);
					combStringArray.Add(iBResource.Yes);

					break;

				case "prop_autoRepet":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.No);
					combStringArray.Add(iBResource.Yes);
					break;

				// These four entries match the codes 1, 4, 5 and 6 that the prop_RecoveryPolicy
				// getter turns into text.
				case "prop_RecoveryPolicy":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.Abort);
					combStringArray.Add(iBResource.Restart);
					combStringArray.Add(iBResource.SavePoint);
					combStringArray.Add(iBResource.None);
					break;

				// SavePoint is left out here, matching the prop_TimeoutPolicy getter, which only
				// knows codes 1, 4 and 6.
				case "prop_TimeoutPolicy":
					combStringArray = new List<string>();


					combStringArray.Add(iBResource.Abort);
					combStringArray.Add(iBResource.Restart);

					combStringArray.Add(iBResource.None);
					break;

				case "prop_DBTransaction":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.No);
					combStringArray.Add(iBResource.Yes);
					break;

				case "twophase_processing":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.No);
					combStringArray.Add(iBResource.Yes);
					break;
				case "prop_SubscribeOnce":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.No);
					combStringArray.Add(iBResource.Yes);
					break;
				case "prop_SecureCalledFlows":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.No);
					combStringArray.Add(iBResource.Yes);
					break;

				case "Activation Type":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.Always);
					combStringArray.Add(iBResource.Weekly);
					combStringArray.Add(iBResource.Monthly);
					break;

				case "prop_IsInactive":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.No);
					combStringArray.Add(iBResource.Yes);
					break;
				case "prop_Disable":
					combStringArray = new List<string>();
					combStringArray.Add(iBResource.No);
					combStringArray.Add(iBResource.Yes);
					break;
			}
			return new StandardValuesCollection(combStringArray);
		}
	}
}
