/*
 * Presents a project's settings in the Visual Studio property grid as a NodeProperties object, and
 * nearly every property reads and writes straight through to the shared ProjPropertyData object.
 * The localized category attributes group the properties into Details, Environment, Security and
 * InterCommunication. ProjPropertyData must be assigned before the grid reads anything, since most
 * getters dereference it without checks. Picking an authentication system or middleware stores a
 * type code, then DynamicReadonlySecurity or DynamicReadonlyInterComm toggle the ReadOnlyAttribute
 * of the dependent properties by reflection and null their values when editing is turned off. The
 * constructor keeps the node in projNode, which CreateStepPropertyComboBox reads by reflection to
 * list encodings.
 */
using System;
using System.Text;
using System.ComponentModel;
using Microsoft.VisualStudio.Project;
using System.Runtime.InteropServices;
using System.Reflection;
namespace TorriMex.iBolt
{
	///<summary>
	/// iBProjectNodeProperties - Project properties of each attribute in the project properties
	///</summary>
	[ComVisible(true),CLSCompliant(false)]
	public class iBProjectNodeProperties : NodeProperties
	{
		#region Project Enums

		///<summary>
		///Project property Internal Ldap values
		///</summary> 
		[PropertyPageTypeConverter(typeof(AuthSystemConverter))]
		public enum AuthSystem
		{
			None,
			Internal,
			LDAP
		}

		///<summary>
		///Project property Internal JMS values
		///</summary> 
		[PropertyPageTypeConverter(typeof(InterCommConverter))]
		public enum InterComm
		{
			/// <summary>
			/// Internal is 0 and JMS is 1; the InterCommMiddleware setter tests the numeric value
			/// against 0, so this order decides which choice locks the JMS fields.
			/// </summary>
			Internal,
			JMS
		}

		///<summary>
		///Project property Audit Trail values
		///</summary> 
		[PropertyPageTypeConverter(typeof(AuditTrailConverter))]
		public enum AuditTrail
		{
			/// <summary>
			/// FullAudit is 0, FailedOnlyAudit 1 and NoAudit 2; AuditTrailMode casts
			/// SecurityInfo.AuditTrail to and from these, so the stored integer follows this order,
			/// and the reset to 0 in DynamicReadonlySecurity means FullAudit.
			/// </summary>
			FullAudit,
			FailedOnlyAudit,
			NoAudit
		}

		#endregion

		#region Fields

		///<summary>
		///Class data for project properties using here for project properties initialization - if Project settings file change this also change
		///</summary> 
		private TorriMex.iBolt.Repositories.iBProjectProperties _projPropertyData = null;
		/// <summary>
		/// Overwritten from ProjPropertyData on every get of ProjectDataEncodding, so it holds only
		/// the last value read.
		/// </summary>
		private string _projectDataEncodding;
		/// <summary>
		/// Last label computed by the AuthenticationSystem getter; a stored type outside 0 to 2
		/// makes that getter return whatever this held before, which is null on the first read.
		/// </summary>
		private string _authSystem;
		/// <summary>
		/// Last value computed by the InterCommMiddleware getter.
		/// </summary>
		private InterComm _intercomm;
		/// <summary>
		/// Found by name through reflection in CreateStepPropertyComboBox, so renaming this field
		/// breaks the encoding drop-down.
		/// </summary>
		private iBProjectNode projNode;
		#endregion

		#region Properties
		///<summary>
		///Project property data / information
		///</summary> 
		[Browsable(false)]
		public Repositories.iBProjectProperties ProjPropertyData
		{
			get { return _projPropertyData; }
			set { _projPropertyData = value; }
		}
		///<summary>
		///Project name
		///</summary>
		#region ProjName
		[iBLocCategory("Details"), iBLocDescription("ProjProperty_NameDesc"), iBLocDisplayName("Name", 8)]
		public string ProjName
		{
			get
			{

				// With no setter the grid shows the name as read-only; the getter assumes that
				// ProjPropertyData and its Properties are set.
				return ProjPropertyData.Properties.Name;
			}
		}

		#endregion

		///<summary>
		///Project description
		///</summary>
		#region Description
		[iBLocDescription("ProjProperty_DescriptionDesc"), iBLocCategory("Details"), iBLocDisplayName("Description", 7)]
		public string Description
		{
			get
			{
				return ProjPropertyData.Properties.Description;
			}
			set
			{
				ProjPropertyData.Properties.Description = value;
			}

		}
		#endregion

		///<summary>
		///Project Modified
		///</summary>
		#region Modified
		[iBLocDisplayName("Modified", 6), iBLocCategory("Details"),
		iBLocDescription("ProjProperty_ModifiedDesc")]
		public string Modified { get { return null; } }

		#endregion

		///<summary>
		///Project owner
		///</summary>
		#region Owner
		[iBLocDisplayName("Owner", 5), iBLocCategory("Details"), iBLocDescription("ProjProperty_OwnerDesc")]
		public string Owner { get { return null; } }
		#endregion

		///<summary>
		///Project Version
		///</summary>
		#region Version
		[iBLocDescription("ProjProperty_VersionDesc"), iBLocDisplayName("Version", 4), iBLocCategory("Details")]
		public string Version
		{
			// Reads and writes only the first InternalVer entry, so that list must hold at least
			// one item.
			get { return ProjPropertyData.InternalVer[0].Ver; }
			set { ProjPropertyData.InternalVer[0].Ver = value; }
		}
		#endregion

		///<summary>
		///Project Encoding
		///</summary>
		#region ProjectDataEncodding
		[PropertyPageTypeConverter(typeof(CreateStepPropertyComboBox)), iBLocCategory("Details"), iBLocDisplayName("ProjectEncoding", 3), iBLocDescription("ProjProperty_EncodingDesc")]
		public string ProjectDataEncodding
		{
			// The drop-down comes from CreateStepPropertyComboBox, which switches on this
			// property's name, "ProjectDataEncodding"; renaming the property would leave that list
			// empty.
			get
			{
				_projectDataEncodding = ProjPropertyData.Properties.Encoding;
				return _projectDataEncodding;
			}
			set
			{
				ProjPropertyData.Properties.Encoding = value;
			}
		}
		#endregion

		///<summary>
		///Project Resource File Name
		///</summary>
		#region ResourceFileName
		[iBLocDisplayName("ResourceFileName", 2), iBLocCategory("Details"),
		iBLocDescription("ProjProperty_ResourceFileNameDesc")]
		public string ResorceFileName
		{
			get { return ProjPropertyData.Properties.ResourceFile; }
			set { ProjPropertyData.Properties.ResourceFile = value; }
		}
		#endregion

		///<summary>
		///Project Service File Name
		///</summary>
		#region ServiceFileName
		[iBLocDisplayName("ServiceFileName", 1), iBLocCategory("Details"),
		iBLocDescription("ProjProperty_ServiceFileNameDesc")]
		public string ServiceFileName
		{
			get { return ProjPropertyData.Properties.ServiceFile; }
			set { ProjPropertyData.Properties.ServiceFile = value; }
		}
		#endregion


		#region Environment
		///<summary>
		///Email to deliver when sending error mails
		///</summary>
		#region SendErrorMail
		[iBLocDescription("ProjProperty_SendErrorMailDesc"), iBLocDisplayName("SendErrorMail", 5), iBLocCategory("Environment")]
		public string SendErrorMail
		{
			get
			{

				// The getters tolerate a missing EnvInfo or ErrMail by returning null, but the
				// setter below does not check, so both objects must exist before a value is
				// written.
				if (ProjPropertyData.EnvInfo != null)
					if (ProjPropertyData.EnvInfo.ErrMail != null)
						return ProjPropertyData.EnvInfo.ErrMail.Email;
				return null;
			}
			set
			{
				ProjPropertyData.EnvInfo.ErrMail.Email = value;
			}
		}
		#endregion

		///<summary>
		///Web Monitor user
		///</summary>
		#region WebMonitorUser
		[iBLocDescription("ProjProperty_WebMonitorUserDesc"), iBLocCategory("Environment"), iBLocDisplayName("WebMonitorUser", 4)]
		public string WebMonitorUser
		{
			get
			{
				// Same null guard as SendErrorMail; the setter needs EnvInfo and WebMonitor to
				// exist.
				if (ProjPropertyData.EnvInfo != null)
					if (ProjPropertyData.EnvInfo.WebMonitor != null)
						return ProjPropertyData.EnvInfo.WebMonitor.User;
				return null;
			}
			set
			{
				ProjPropertyData.EnvInfo.WebMonitor.User = value;
			}
		}
		#endregion

		///<summary>
		///Web Monitor Password
		///</summary>
		#region WebMonitorPassword
		[iBLocDescription("ProjProperty_WebMonitorPasswordDesc"), iBLocCategory("Environment")]
		[PasswordPropertyText(true), iBLocDisplayName("WebMonitorPassword", 3)]
		public string WebMonitorPassword
		{
			// PasswordPropertyText makes the grid mask this value.
			get
			{
				if (ProjPropertyData.EnvInfo != null)
					if (ProjPropertyData.EnvInfo.WebMonitor != null)
						return ProjPropertyData.EnvInfo.WebMonitor.Password;
				return null;
			}
			set
			{
				ProjPropertyData.EnvInfo.WebMonitor.Password = value;
			}
		}
		#endregion

		///<summary>
		///Resource name of the current error stream
		///</summary>
		#region ResourceName
		[iBLocDescription("ProjProperty_ResourceNameDesc"), iBLocDisplayName("ResourceName", 2), iBLocCategory("Environment")]
		public string ResourceName
		{
			get
			{
				// Reads from ErrMail, the same object SendErrorMail uses, so both properties are
				// null together when ErrMail is missing.
				if (ProjPropertyData.EnvInfo != null)
					if (ProjPropertyData.EnvInfo.ErrMail != null)
						return ProjPropertyData.EnvInfo.ErrMail.ResourceName;
				return null;
			}
			set
			{
				ProjPropertyData.EnvInfo.ErrMail.ResourceName = value;
			}
		}
		#endregion
		#endregion

		#region Security

		///<summary>
		///Authentication system
		///</summary>
		#region AuthenticationSystem
		[iBLocDisplayName("AuthenticationSystem", 7), iBLocDescription("ProjProperty_AuthenticationSystemDesc")]
		[PropertyPageTypeConverter(typeof(CreateStepPropertyComboBox)), iBLocCategory("Security")]
		public string AuthenticationSystem
		{
			get
			{
				// Maps the stored type code to the same resource labels that
				// CreateStepPropertyComboBox offers for this property; for example, Type 2 gives
				// the LDAP label. The setter below maps the labels back by string equality.
				switch (ProjPropertyData.SecurityInfo.Type)
				{
					case 0:
						_authSystem = Resources.iBResource.None;
						break;
					case 1:
						_authSystem = Resources.iBResource.Internal;
						break;
					case 2:
						_authSystem = Resources.iBResource.LDAP;
						break;

				}
				return _authSystem;
			}
			set
			{
				// The type is stored before DynamicReadonlySecurity runs, so the clear that
				// follows cannot undo it. None locks and clears the security
				// fields; Internal and LDAP unlock them. A string matching none of the three changes
				// nothing.
				if (value == Resources.iBResource.None)
				{
					ProjPropertyData.SecurityInfo.Type = 0;
					// Passing false locks User, Password, ConnString, IPAddress, Port and
					// AuditTrailMode and resets them, setting Port to 0 and the audit mode to
					// FullAudit.
					DynamicReadonlySecurity(false);
				}
				else if (value == Resources.iBResource.Internal)
				{
					ProjPropertyData.SecurityInfo.Type = 1;
					DynamicReadonlySecurity(true);
				}
				else if (value == Resources.iBResource.LDAP)
				{
					ProjPropertyData.SecurityInfo.Type = 2;
					DynamicReadonlySecurity(true);
				}
			}
		}
		#endregion

		///<summary>
		///User
		///</summary>
		#region User
		[ReadOnly(false), iBLocDescription("ProjProperty_SecurityUserDesc"), iBLocCategory("Security"), iBLocDisplayName("User", 6)]
		public string User
		{
			// The ReadOnly(false) declared here and on the other security and JMS properties is
			// the attribute that SetReadOnlyEdit toggles, so the grid shows the state left by the
			// last toggle rather than this literal.
			get
			{
				return ProjPropertyData.SecurityInfo.User;
			}
			set
			{
				ProjPropertyData.SecurityInfo.User = value;
			}
		}
		#endregion

		///<summary>
		///Password
		///</summary>
		#region Password
		[ReadOnly(false), iBLocCategory("Security"), iBLocDisplayName("Password", 5), iBLocDescription("ProjProperty_SecurityPasswordDesc")]
		public string Password
		{
			get
			{
				return ProjPropertyData.SecurityInfo.Password;
			}
			set
			{
				ProjPropertyData.SecurityInfo.Password = value;
			}
		}
		#endregion

		///<summary>
		///Connection string for LDAP
		///</summary>
		#region ConnString
		[ReadOnly(false), iBLocCategory("Security"), iBLocDisplayName("ConnString", 4), iBLocDescription("ProjProperty_ConnStringDesc")]
		public string ConnString
		{
			get
			{
				return ProjPropertyData.SecurityInfo.ConnString;
			}
			set
			{
				ProjPropertyData.SecurityInfo.ConnString = value;
			}
		}
		#endregion

		///<summary>
		///IP Address of internal authentication system
		///</summary>
		#region IPAddress
		[iBLocDescription("ProjProperty_IPAddressDesc"), iBLocDisplayName("IPAddress", 3), iBLocCategory("Security"), ReadOnly(false)]
		public string IPAddress
		{
			get
			{
				return ProjPropertyData.SecurityInfo.IPAddr;
			}
			set
			{
				ProjPropertyData.SecurityInfo.IPAddr = value;
			}
		}
		#endregion

		///<summary>
		///IP Port of internal authentication system
		///</summary>
		#region Port
		[ReadOnly(false), iBLocDisplayName("Port", 2), iBLocCategory("Security"), iBLocDescription("ProjProperty_PortDesc")]
		public int Port
		{
			get
			{
				// Becomes 0 when the authentication system is set to None.
				return ProjPropertyData.SecurityInfo.IPPort;
			}
			set
			{
				ProjPropertyData.SecurityInfo.IPPort = value;
			}
		}
		#endregion

		///<summary>
		///Audit Trail mode
		///</summary>
		#region AuditTrailMode
		[iBLocDescription("ProjProperty_AuditTrailModeDesc"), iBLocCategory("Security"), iBLocDisplayName("AuditTrailMode", 1), ReadOnly(false)]
		public AuditTrail AuditTrailMode
		{
			get
			{
				// The cast does not check range, so a stored integer outside 0 to 2 is returned as
				// an unnamed AuditTrail value.
				return (AuditTrail)ProjPropertyData.SecurityInfo.AuditTrail;
			}
			set
			{
				ProjPropertyData.SecurityInfo.AuditTrail = (int)value;
			}
		}
		#endregion
		#endregion

		#region Intercommunication

		///<summary>
		///Inter component communication
		///</summary>
		#region InterCommMiddleware
		[iBLocDisplayName("InterCommMiddleware", 8), iBLocCategory("InterCommunication"), iBLocDescription("ProjProperty_InterCommMiddlewareDesc")]
		public InterComm InterCommMiddleware
		{
			get
			{
				// Only type 1 reads as JMS; 0 and any other stored value read as Internal.
				if (ProjPropertyData.InterCompInfo.Type == 1)
					_intercomm = InterComm.JMS;
				else
					_intercomm = InterComm.Internal;

				return _intercomm;
			}
			set
			{
				// Compares the enum's number: Internal (0) stores 0 and locks and clears the seven
				// JMS properties, while JMS stores 1 and unlocks them. The type is written first,
				// and the clear never touches it.
				if ((int)value == 0)
				{
					ProjPropertyData.InterCompInfo.Type = 0;
					DynamicReadonlyInterComm(false);
				}
				else
				{
					ProjPropertyData.InterCompInfo.Type = 1;
					DynamicReadonlyInterComm(true);
				}

			}
		}
		#endregion

		///<summary>
		///Context factory
		///</summary>
		#region ContextFactory
		[ReadOnly(false), iBLocDescription("ProjProperty_ContextFactoryDesc"), iBLocDisplayName("ContextFactory", 7), iBLocCategory("InterCommunication")]
		public string ContextFactory
		{
			get
			{
				// This property and the six after it are named in DynamicReadonlyInterComm, so
				// their names must stay in step with that list.
				return ProjPropertyData.InterCompInfo.ContextFactory;
			}
			set
			{
				ProjPropertyData.InterCompInfo.ContextFactory = value;
			}
		}
		#endregion

		///<summary>
		///Provider URL
		///</summary>
		#region ProviderURL
		[iBLocCategory("InterCommunication"), iBLocDisplayName("ProviderURL", 6), ReadOnly(false), iBLocDescription("ProjProperty_ProviderURLDesc")]
		public string ProviderURL
		{
			get
			{
				return ProjPropertyData.InterCompInfo.URL;
			}
			set
			{
				ProjPropertyData.InterCompInfo.URL = value;
			}
		}
		#endregion

		///<summary>
		///Connection factory name
		///</summary>
		#region ConnFactoryName
		[iBLocDisplayName("ConnFactoryName", 5), iBLocCategory("InterCommunication"), iBLocDescription("ProjProperty_ConnFactoryNameDesc")]
		[ReadOnly(false)]
		public string ConnFactoryName
		{
			get
			{
				return ProjPropertyData.InterCompInfo.ConnFactoryName;
			}
			set
			{
				ProjPropertyData.InterCompInfo.ConnFactoryName = value;
			}
		}
		#endregion

		///<summary>
		///Recieve queue name
		///</summary>
		#region ReceiveQName
		[ReadOnly(false), iBLocDescription("ProjProperty_ReceiveQNameDesc"), iBLocDisplayName("ReceiveQName", 4), iBLocCategory("InterCommunication")]
		public string ReceiveQName
		{
			get
			{
				return ProjPropertyData.InterCompInfo.ReceiveQName;
			}
			set
			{
				ProjPropertyData.InterCompInfo.ReceiveQName = value;
			}
		}
		#endregion

		///<summary>
		///Request queue name
		///</summary>
		#region RequestQName
		[iBLocCategory("InterCommunication"), iBLocDisplayName("RequestQName", 3), ReadOnly(false), iBLocDescription("ProjProperty_RequestQNameDesc")]
		public string RequestQName
		{
			get
			{
				return ProjPropertyData.InterCompInfo.RequestQName;
			}
			set
			{
				ProjPropertyData.InterCompInfo.RequestQName = value;
			}
		}
		#endregion

		///<summary>
		///JMS User
		///</summary>
		#region JMSUserName
		[iBLocCategory("InterCommunication"), iBLocDescription("ProjProperty_JMSUserNameDesc"), ReadOnly(false), iBLocDisplayName("JMSUserName", 2)]
		public string JMSUserName
		{
			get
			{
				return ProjPropertyData.InterCompInfo.User;
			}
			set
			{
				ProjPropertyData.InterCompInfo.User = value;
			}
		}
		#endregion

		///<summary>
		///JMS Password
		///</summary>
		#region JMSPassword
		[ReadOnly(false), iBLocCategory("InterCommunication"), iBLocDisplayName("JMSPassword", 1), iBLocDescription("ProjProperty_JMSPasswordDesc")]
		public string JMSPassword
		{
			get
			{
				return ProjPropertyData.InterCompInfo.Password;
			}
			set
			{
				ProjPropertyData.InterCompInfo.Password = value;
			}
		}
		#endregion
		#endregion

		#endregion

		/// <summary>
		/// Each name must be a property of this class, since SetReadOnlyEdit looks it up by name.
		/// When editing is turned off, the values are cleared directly on InterCompInfo, bypassing
		/// the property setters, and the Type field is left alone.
		/// </summary>
		internal void DynamicReadonlyInterComm(bool allowEdit)
		{
			string[] InterCommAttributeName = new string[] { "ContextFactory", "ProviderURL", "ConnFactoryName", "ReceiveQName", "RequestQName", "JMSUserName", "JMSPassword" };

			foreach (string currentAttribute in InterCommAttributeName)
			{
				SetReadOnlyEdit(allowEdit, currentAttribute);
			}

			if (!allowEdit)
			{
				ProjPropertyData.InterCompInfo.ContextFactory = null;
				ProjPropertyData.InterCompInfo.URL = null;
				ProjPropertyData.InterCompInfo.ConnFactoryName = null;
				ProjPropertyData.InterCompInfo.ReceiveQName = null;
				ProjPropertyData.InterCompInfo.RequestQName = null;
				ProjPropertyData.InterCompInfo.User = null;
				ProjPropertyData.InterCompInfo.Password = null;
			}
		}

		/// <summary>
		/// Security counterpart of DynamicReadonlyInterComm: it locks or unlocks six properties,
		/// and on locking it nulls the strings and zeroes IPPort and AuditTrail, leaving
		/// SecurityInfo.Type as the caller set it.
		/// </summary>
		internal void DynamicReadonlySecurity(bool allowEdit)
		{
			string[] InterCommAttributeName = new string[] { "User", "Password", "ConnString", "IPAddress", "Port", "AuditTrailMode" };

			foreach (string currentAttribute in InterCommAttributeName)
			{
				SetReadOnlyEdit(allowEdit, currentAttribute);
			}

			if (!allowEdit)
			{
				ProjPropertyData.SecurityInfo.User = null;
				ProjPropertyData.SecurityInfo.Password = null;
				ProjPropertyData.SecurityInfo.ConnString = null;
				ProjPropertyData.SecurityInfo.IPAddr = null;
				ProjPropertyData.SecurityInfo.IPPort = 0;
				ProjPropertyData.SecurityInfo.AuditTrail = 0;
			}
		}
		/// <summary>
		/// Looks the property up on the type rather than on this object and overwrites the private
		/// isReadOnly field of the ReadOnlyAttribute it carries, so the change shows for any
		/// instance that shares that attribute. An allowEdit of true gives an isReadOnly of false.
		/// propertyname must name a public property of this class, or property is null and the next
		/// step fails.
		/// </summary>
		public void SetReadOnlyEdit(bool allowEdit, string propertyname)
		{
			// get the descriptor i.e. Attributes of the property name
			PropertyDescriptor property = TypeDescriptor.GetProperties(this.GetType())[propertyname];

			// get the ReadOnlyAttribute attribute for the property name
			ReadOnlyAttribute attribute =
				(ReadOnlyAttribute)property.Attributes[typeof(ReadOnlyAttribute)];

			// get the isReadOnly field of the ReadOnlyAttribute attribute class
			FieldInfo isReadOnly = attribute.GetType().
				GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);

			// set the isReadOnly field to the opposite of allowEdit
			isReadOnly.SetValue(attribute, !allowEdit);
		}

		#region Overrider Methods
		///<summary>
		///       Overrider for GetClassName
		///</summary>
		public override string GetClassName()
		{
			// The grid shows this localized string as the class name of the selected object.
			return Resources.iBResource.ProjectProperties;
		}
		#endregion


		///<summary>
		///       Constructor - Do screen initilization assign value / object here
		///</summary>
		public iBProjectNodeProperties(HierarchyNode node)
			: base(node)
		{
			// The node must be an iBProjectNode, or the cast throws InvalidCastException.
			projNode = (iBProjectNode)node;
		}

		#region ComboBoxClass
		///<summary>
		///Authentication class to use a dropdown box
		///</summary> 
		public class AuthSystemConverter : EnumConverter
		{
			/// <summary>
			/// The PropertyPageTypeConverter attribute on AuthSystem selects this converter, and
			/// EnumConverter lists the enum's member names as drop-down values.
			/// </summary>
			public AuthSystemConverter()
				: base(typeof(AuthSystem))
			{
			}
		}

		///<summary>
		///Intercommunication class to use a dropdown box
		///</summary> 
		public class InterCommConverter : EnumConverter
		{
			/// <summary>
			/// Same as AuthSystemConverter but for InterComm, giving the Internal and JMS choices.
			/// </summary>
			public InterCommConverter()
				: base(typeof(InterComm))
			{
			}
		}

		///<summary>
		///Audit trail class to use a dropdown box
		///</summary> 
		public class AuditTrailConverter : EnumConverter
		{
			/// <summary>
			/// Same again for AuditTrail, offering its three modes.
			/// </summary>
			public AuditTrailConverter()
				: base(typeof(AuditTrail))
			{
			}
		}
		#endregion
	}

}
