/*
 * Holds environment settings as plain web-monitor and error-mail property objects with no
 * notification, and defines PSSRepositoryItem, a repository item whose Type is always PSS and
 * which a static factory creates.
 */
using TorriMex.iBolt.Classes;
using System;
using System.Collections;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Repositories
{
    public class EnvironmentProperties
    {
        /// <summary>
        /// Both references are null until assigned, so callers must check them before reading
        /// nested settings.
        /// </summary>
        private WebMonitorProperties webMonitor;
        private ErrMailProperties errMail;

        public WebMonitorProperties WebMonitor
        {
            get { return webMonitor; }
            set { webMonitor = value; }
        }

        public ErrMailProperties ErrMail
        {
            get { return errMail; }
            set { errMail = value; }
        }
    }

	public class PSSRepositoryItem : RepositoryBaseItem
	{
		// Override
		[XmlIgnore]
		public override RepositoryType Type 
		{
			get 
			{
				return RepositoryType.PSS;
			}
		}

		/// <summary>
		/// Each call returns a separate new item with every inherited field at its default, and the
		/// caller is the one who adds it to a repository list.
		/// </summary>
		public static PSSRepositoryItem CreateDefaultPSS(IList _repList)
		{
            PSSRepositoryItem pss = new PSSRepositoryItem();
			
			return pss;
		}		
	
		#region
		private void subclass_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			OnPropertyChanged(e.PropertyName);
		}
		#endregion
	}
}
