/*
 * Models a web service trigger as an XML tree. The WebService root carries a resource ID, a name,
 * two expression strings and an OperationsData element, which holds repeated Operation elements
 * that each hold repeated Argument elements. Every setter stores its value and then calls
 * OnPropertyChanged with the property name. When a class is nested, its XmlRoot name is not used;
 * the enclosing property's XmlElement name decides the tag, and those names match here.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Triggers
{
    [XmlRoot("WebService")]
    public class iBWebServicesTrigger : iBBaseData
	{
        int _ResourceID;
        [XmlElement("ResourceID")]
        public int ResourceID
        {
            get
            {
                return _ResourceID;
            }
            set
            {
                _ResourceID = value;
                OnPropertyChanged("ResourceID");
            }
        }

        string _Name;
        [XmlElement("Name")]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

		iBWSTOperationCollection _Operations;
		/// <summary>
		/// This value is serialized under the element name "OperationsData". Renaming the property
		/// leaves saved XML readable, but changing this string does not.
		/// </summary>
		[XmlElement("OperationsData")]
		public iBWSTOperationCollection Operations
		{
			get
			{
				return _Operations;
			}
			set
			{
				_Operations = value;
				OnPropertyChanged("Operations");
			}
        }

		string _PutArgumentXMLExp;
		[XmlElement("PutArgumentXMLExp")]
		public string PutArgumentXMLExp
		{
			get
			{
				return _PutArgumentXMLExp;
			}
			set
			{
				_PutArgumentXMLExp = value;
				OnPropertyChanged("PutArgumentXMLExp");
			}
		}

		string _FaultExp;
		[XmlElement("FaultExp")]
		public string FaultExp
		{
			get
			{
				return _FaultExp;
			}
			set
			{
				_FaultExp = value;
				OnPropertyChanged("FaultExp");
			}
		}

        /// <summary>
        /// Returns the same instance rather than a copy, so changes made through the result change
        /// this trigger.
        /// </summary>
        public iBWebServicesTrigger GetValues()
        {
            return this;
        }
	}

	[XmlRoot("OperationsData")]
	public class iBWSTOperationCollection : iBBaseData
	{
		List<iBWSTOperation> _Operation;
		/// <summary>
		/// XmlElement on a list writes each item as its own Operation element directly inside
		/// OperationsData, with no extra wrapper. A null list writes no Operation elements.
		/// </summary>
		[XmlElement("Operation")]
		public List<iBWSTOperation> Operation
		{
			get
			{
				return _Operation;
			}
			set
			{
				_Operation = value;
				OnPropertyChanged("Operation");
			}
		}
	}

	[XmlRoot("Operation")]
	public class iBWSTOperation : iBBaseData
	{
		int _ID;

		/// <summary>
		/// The property is ID but the element is OperationID, so the XML and the code use different
		/// names for this field.
		/// </summary>
		[XmlElement("OperationID")]
		public int ID
		{
			get
			{
				return _ID;
			}
			set
			{
				_ID = value;
				OnPropertyChanged("ID");
			}
		}

		string _OperationName;
		[XmlElement("OperationName")]
		public string OperationName
		{
			get
			{
				return _OperationName;
			}
			set
			{
				_OperationName = value;
				OnPropertyChanged("OperationName");
			}
		}

		List<iBWSTOprAgrs> _Arguments;
		[XmlElement("Argument")]
		public List<iBWSTOprAgrs> Arguments
		{
			get
			{
				return _Arguments;
			}
			set
			{
				_Arguments = value;
				OnPropertyChanged("Arguments");
			}
		}
	}

	[XmlRoot("Argument")]
	public class iBWSTOprAgrs : iBBaseData
	{
		
		int _ArgumentID;
		/// <summary>
		/// ArgumentID is written as ID, ArgumentName as Name, ArguementType as Type and
		/// DataTypePicture as Picture. Only Direction and DataType keep their property names.
		/// </summary>
		[XmlElement("ID")]
		public int ArgumentID
		{
			get
			{
				return _ArgumentID;
			}
			set
			{
				_ArgumentID = value;
				OnPropertyChanged("ArgumentID");
			}
		}

		string _ArgumentName;
		[XmlElement("Name")]
		public string ArgumentName
		{
			get
			{
				return _ArgumentName;
			}
			set
			{
				_ArgumentName = value;
				OnPropertyChanged("ArgumentName");
			}
		}

		string _ArguementType;
		[XmlElement("Type")]
		public string ArguementType
		{
			get
			{
				return _ArguementType;
			}
			set
			{
				_ArguementType = value;
				OnPropertyChanged("ArguementType");
			}
		}

		string _Direction;
		[XmlElement("Direction")]
		public string Direction
		{
			get
			{
				return _Direction;
			}
			set
			{
				_Direction = value;
				OnPropertyChanged("Direction");
			}
		}

		string _DataType;
		[XmlElement("DataType")]
		public string DataType
		{
			get
			{
				return _DataType;
			}
			set
			{
				_DataType = value;
				OnPropertyChanged("DataType");
			}
		}

		string _DataTypePicture;
		[XmlElement("Picture")]
		public string DataTypePicture
		{
			get
			{
				return _DataTypePicture;
			}
			set
			{
				_DataTypePicture = value;
				OnPropertyChanged("DataTypePicture");
			}
		}
	} 
	
}
