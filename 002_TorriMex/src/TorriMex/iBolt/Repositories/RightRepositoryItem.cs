using System;
using System.Xml.Serialization;

namespace TorriMex.iBolt.Repositories
{
    /// <summary>
    /// Repository item for a right; only the lower-case right name is stored beyond the base item
    /// data.
    /// </summary>
    public class RightRepositoryItem: RepositoryBaseItem
    {
        private string rightNameLower;

        #region public properties
        [XmlIgnore]
        public override RepositoryType Type { get { return RepositoryType.Right; } }
        
        public string RightNameLower { get { return this.rightNameLower; } set { this.rightNameLower = value; OnPropertyChanged("RightNameLower"); } }
        #endregion
    }
}
