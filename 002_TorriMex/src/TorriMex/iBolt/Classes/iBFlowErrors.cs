/*
 * Holds one flow error-handling entry: a component ID, two error IDs (FromErrID and ToErrID), a
 * description, a numeric error policy, a step ID and a notification setting. It is a bindable
 * object that raises PropertyChanged through OnPropertyChanged when its properties are set.
 * ErrorPolicyString and NotificationDisplay translate between the stored values and display text.
 * Each reads and writes the same field as ErrorPolicy and Notification. CreateDefaultFErrorsData
 * builds a starting instance whose policy reads as "Retry" and whose notification is "No action".
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace TorriMex.iBolt.Classes
{
    public class iBFlowErrors : INotifyPropertyChanged
    {
        #region Fields

        private int componentID;
        private int fromErrID;
        private int toErrID;
        private string description;
        /// <summary>
        /// Numeric policy code; only 1 through 5 have text in ErrorPolicyString.
        /// </summary>
        private int errorPolicy;
        private int stepID;
        /// <summary>
        /// Stored form of the notification, where email is kept as "Email" while
        /// NotificationDisplay shows "eMail".
        /// </summary>
        private string notification;

        #endregion

        #region Properties

        public int ComponentID 
        { 
            get { return componentID; }
            set
            {
                componentID = value;
                OnPropertyChanged("ComponentID");
            }


        }

        public string ComponentName
        {
            get { return "CompExample"; }
        }
        public int FromErrID { get { return fromErrID; }

            set
            {
                fromErrID = value;
                OnPropertyChanged("FromErrID");
            }


        }
        public int ToErrID { get { return toErrID; }
            set
            {
                toErrID = value;
                OnPropertyChanged("ToErrID");
            }


        }
        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }
        public int ErrorPolicy { get { return errorPolicy; }
            set
            {
                errorPolicy = value;
                OnPropertyChanged("ErrorPolicy");
            }


        }
        /// <summary>
        /// Maps errorPolicy to its text, for example 3 gives "Restart Flow". Any code outside 1 to
        /// 5, including the 0 of a new instance, gives an empty string.
        /// </summary>
        public string ErrorPolicyString
        {
            get
            {
                string strPolicy = string.Empty;

                switch (errorPolicy)
                {
                    case 1:
                        strPolicy = "Abort";
                        break;
                    case 2:
                        strPolicy = "Ignore";
                        break;
                    case 3:
                        strPolicy = "Restart Flow";
                        break;
                    case 4:
                        strPolicy = "Retry";
                        break;
                    case 5:
                        strPolicy = "Jump";
                        break;
                }

                return strPolicy;
            }
            // Matching is exact and case-sensitive. Text that matches no case leaves errorPolicy
            // as it was, yet the change event for ErrorPolicyString is still raised.
            set
            {
                switch (value)
                {
                    case "Abort":
                        errorPolicy = 1;
                        break;
                    case "Ignore":
                        errorPolicy = 2;
                        break;
                    case "Restart Flow":
                        errorPolicy = 3;
                        break;
                    case "Retry":
                        errorPolicy = 4;
                        break;
                    case "Jump":
                        errorPolicy = 5;
                        break;
                }

                OnPropertyChanged("ErrorPolicyString");
            }

        }
        public int StepID { get { return stepID; }

            set
            {
                stepID = value;
                OnPropertyChanged("StepID");
            }

        }
        /// <summary>
        /// Holds the raw stored value that NotificationDisplay translates. Only "No action", "SNMP"
        /// or "Email" produce display text.
        /// </summary>
        public string Notification { get { return notification; }
            set
            {
                notification = value;
            }
        }

        /// <summary>
        /// Display text equals the stored text except for email, where stored "Email" becomes
        /// "eMail". A null or unknown stored value gives an empty string.
        /// </summary>
        public string NotificationDisplay
        {
            get
            {
                string strNotification = string.Empty;

                switch (notification)
                {
                    case "No action":
                        strNotification = "No action";
                        break;
                    case "SNMP":
                        strNotification = "SNMP";
                        break;
                    case "Email":
                        strNotification = "eMail";
                        break;
                }

                return strNotification;
            }
            // Reverses the display mapping, so "eMail" is stored as "Email". Any other text leaves
            // notification unchanged but still raises the NotificationDisplay event.
            set
            {
                switch (value)
                {
                    case "No action":
                        notification = "No action";
                        break;
                    case "SNMP":
                        notification = "SNMP";
                        break;
                    case "eMail":
                        notification = "Email";
                        break;
                }

                OnPropertyChanged("NotificationDisplay");
            }

        }




        #endregion

        #region Constructors

        #endregion

        /// <summary>
        /// Policy 4 is what ErrorPolicyString reports as "Retry". Fields not set here keep their
        /// defaults: zero for the IDs and null for the description.
        /// </summary>
        public static iBFlowErrors CreateDefaultFErrorsData()
        {
            var newErrorData = new iBFlowErrors();
            newErrorData.ComponentID = 0;
            newErrorData.ErrorPolicy = 4;
            newErrorData.Notification = "No action";

            return newErrorData;
        }


        #region NotifyPropertyChanged Interface


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Checks for subscribers first, so setting a property on an unbound instance does not
        /// throw.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }





        #endregion Nofity PropertyChanged
    }
}
