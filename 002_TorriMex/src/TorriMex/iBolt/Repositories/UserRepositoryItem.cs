/*
 * Describes a user repository entry: a user ID plus a list of right IDs, each raising change
 * notification when replaced.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Repositories
{
	public class UserRepositoryItem : RepositoryBaseItem
	{
        #region private properties
        private string userID;
        private List<iBUsersRightID> rightID;
        #endregion

        #region properties
        [XmlIgnore]
        public override RepositoryType Type { get { return RepositoryType.User; } }
        
        public string UserID { get { return this.userID; } set { this.userID = value; OnPropertyChanged("UserID"); } }

		/// <summary>
		/// Serialized as one UserRightId element per entry directly under the user, with no
		/// wrapping list element.
		/// </summary>
		[XmlElement("UserRightId")]
		public List<iBUsersRightID> RightID 
        {
            get { return this.rightID; }
            set { this.rightID = value; OnPropertyChanged("RightID"); }
		}
        #endregion

        #region public methods
        public static UserRepositoryItem CreateDefaultUsers(System.Collections.IList _repList)
        {
            return null;
        } 
        #endregion
    }

    /// <summary>
    /// Holds one integer right ID, serialized as a RightID child of each UserRightId element.
    /// </summary>
    public class iBUsersRightID
    {
        private int rightID;
        public int RightID { get { return this.rightID; } set { this.rightID = value; } }
    }
}
