/*
 * Holds one flow error-handling rule: a component ID, two error IDs (FromErrID and ToErrID), an
 * error policy code, a step ID and a notification kind. Most setters raise the inherited
 * OnPropertyChanged with their own property name. The policy and the notification each have a
 * second, text-facing property that translates to and from the stored field. Both views of a field
 * write the same storage, so whichever is set last wins. iBFlowErrorsList collects these items as
 * rows.
 */
using TorriMex.iBolt.Repositories;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Classes
{
    public class FlowErrorRepositoryItem : RepositoryBaseItem
    {
        int componentID;
        int fromErrID;
        int toErrID;
        int errorPolicy;
        int stepID;
        string notification;

        public int ComponentID
        {
            get {return componentID;}
            set { componentID = value; OnPropertyChanged("ComponentID"); }
        }

        public string ComponentName
        {
            get { return "CompExample"; }
        }

        public int FromErrID
        {
            get { return fromErrID;}
            set { fromErrID=value; OnPropertyChanged("FromErrID"); }
        }

        public int ToErrID
        {
            get { return toErrID; }
            set { toErrID = value; OnPropertyChanged("ToErrID");  }
        }

        public int ErrorPolicy
        {
            get { return errorPolicy; }
            set { errorPolicy = value;  OnPropertyChanged("ErrorPolicy"); }
        }
        /// <summary>
        /// 1 - Abort
        /// 2 - Ignore
        /// 3 - Restart Flow
        /// 4 - Retry
        /// 5 - jump
        /// </summary>
        public string ErrorPolicyString
        {
            get 
            {
                // Any code outside 1 to 5, including the 0 of a fresh item, reads back as an empty
                // string.
                string temp = string.Empty;

                switch (errorPolicy)
                {
                    case 1:
                        temp = "Abort";
                        break;
                    case 2:
                        temp = "Ignore";
                        break;
                    case 3:
                        temp = "Restart Flow";
                        break;
                    case 4:
                        temp = "Retry";
                        break;
                    case 5:
                        temp = "Jump";
                        break;
                }

                return temp;
            }
            set
            { 
                // Matching is exact and case-sensitive, so unknown text such as "abort" leaves
                // errorPolicy unchanged, yet the notification below still fires. Example: setting
                // "Retry" stores 4, which ErrorPolicy then returns.
                switch(value)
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
                // Only this name is announced, so listeners on ErrorPolicy get no notice that the
                // numeric code changed.
                OnPropertyChanged("ErrorPolicyString");
            }
        }

        public int StepID
        {
            get { return stepID; }
            set { stepID = value; OnPropertyChanged("StepID"); }
        }

        public string Notification
        {
            get { return notification; }
            // This setter raises no notification; only a change made through NotificationDisplay
            // is announced.
            set { notification = value; }
        }

        public string NotificationDisplay
        {
            get {

            string temp = string.Empty;

                    // Stored and shown text differ only for email: stored "Email" reads as
                    // "eMail", and null or any other value reads as empty.
                    switch (notification)
                    {
                        case "No action":
                            temp = "No action";
                            break;
                        case "SNMP":
                            temp = "SNMP";
                            break;
                        case "Email":
                            temp = "eMail";
                            break;
                    }

                    return temp;
                }

            set {
                // Reverses the mapping, so "eMail" is stored as "Email". Unknown text, including
                // "Email" itself, leaves notification as it was.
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
    }
}
