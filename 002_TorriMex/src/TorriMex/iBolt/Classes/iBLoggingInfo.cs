/*
 * Holds the logging settings for a step: two integer codes, Scope and Option, and an optional
 * iBSaveMessageService, serialized under the XML root LoggingInfo. Each property setter raises
 * PropertyChanged with the property's own name for any listeners. Build passes the data provider
 * on to the message service when one is set and turns its outcome, or any exception, into a true
 * or false result.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Services;

namespace TorriMex.iBolt.Classes
{
    [XmlRoot("LoggingInfo")]
    public class iBLoggingInfo : INotifyPropertyChanged, IBuildable
    {
        #region Private variables
        private int scope;
        private int option;
        private iBSaveMessageService msgDetails;
        #endregion
        #region CTOR
        public iBLoggingInfo()
        {
        }
        /// <summary>
        /// Copy CTOR.
        /// </summary>
        /// <param name="originalStepDataLogging">iBLoggingInfo</param>
        public iBLoggingInfo(iBLoggingInfo originalStepDataLogging)
        {
            // The original must not be null; its PropertyChanged listeners are not carried over,
            // since the event starts empty in the new object.
            scope = originalStepDataLogging.scope;
            option = originalStepDataLogging.Option;
            if (originalStepDataLogging.msgDetails != null)
            {
                // The copy gets a new service built from the original's, not the same reference; a
                // null service stays null.
                msgDetails = new iBSaveMessageService(originalStepDataLogging.msgDetails);

            }

        }
        #endregion
        #region Properties
        public int Scope
        {
            get { return scope; }
            set
            {
                scope = value;
                OnPropertyChanged("Scope");
            }
        }
        public int Option
        {
            get { return option; }
            set
            {
                option = value;
                OnPropertyChanged("Option");
            }
        }
        public iBSaveMessageService MSGDetails
        {
            get { return msgDetails; }
            set
            {
                msgDetails = value;
                OnPropertyChanged("MSGDetails");
            }
        }
       
        #endregion
        #region INotifyPropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no listener is subscribed.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #region Public methods
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
               
                // A missing message service counts as success; this Build fails only when the
                // service's own Build returns false.
                if (
                     this.MSGDetails != null  &&
                     !this.MSGDetails.Build(dataProvider)
                    )
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user in an error box and reported as false instead
                // of being rethrown.
                Utility.iBMessageBox.ErrorMessage(ex.Message);
                return false;
            }
        }
        #endregion
    }
}
