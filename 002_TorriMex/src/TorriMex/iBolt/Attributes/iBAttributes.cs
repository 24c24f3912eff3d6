using System;
using System.ComponentModel;

namespace TorriMex.iBolt.Attributes
{
    /// <summary>
    /// Carries the data context (a CommonDataProvider) that a property editor such as the
    /// expression assistor works in.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class iBGenericAttribute : Attribute
    {
        private readonly object dataContext;

        public iBGenericAttribute(object dataContext)
        {
            this.dataContext = dataContext;
        }

        public object DataContext
        {
            get { return dataContext; }
        }
    }

    /// <summary>
    /// Describes a RepositoryType member: its file name (also its Description, which
    /// iBUtility.GetRepositoryEnum matches file names against), the type name of its
    /// RepositoryData class and the type name of its ListDataProvider.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RepositoryInfoAttribute : DescriptionAttribute
    {
        private readonly string type;
        private readonly string dataProviderName;

        public RepositoryInfoAttribute(string fileName, string type, string dataProviderName)
            : base(fileName)
        {
            this.type = type;
            this.dataProviderName = dataProviderName;
        }

        public string FileName
        {
            get { return Description; }
        }

        public string Type
        {
            get { return type; }
        }

        public string DataProviderName
        {
            get { return dataProviderName; }
        }
    }
}
