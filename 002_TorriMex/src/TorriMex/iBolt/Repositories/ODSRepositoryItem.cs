/*
 * Represents an ODS repository item with one integer setting, GlobalLocal, and raises a change
 * notification only when that value actually changes.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Repositories
{
	public class ODSRepositoryItem : RepositoryBaseItem
	{
		private int globalLocal;

		// Override
		[XmlIgnore]
		public override RepositoryType Type 
		{
			get 
			{
				return RepositoryType.ODS;
			}
		}

		public int GlobalLocal
		{
			get { return globalLocal; }
			set
			{
				// Because of this check, assigning the current value again raises no GlobalLocal
				// event.
				if(globalLocal != value)
				{
					globalLocal = value;
					OnPropertyChanged("GlobalLocal");
				}
			}
		}

		#region
		private void subclass_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName);
		}
		#endregion
	}
}
