using System;

namespace iBOLT.Framework
{
	/// <summary>
	/// This class defines all sort specific properties of an IFC instance.
	/// It also contains information about the runtime and design-time behaviar of the IFC in the iBOLT BizFlow.
	/// </summary>
	public class IBComponentDefinition
	{

		
		

		/// <summary>
		/// Fields are internal so other framework classes can read them without going through the
		/// properties.
		/// </summary>
		internal string IFCName, IFCDescription, IFCIcon, IFCGroup;
		/// <summary>
		/// Defaults to Linear; Trans keeps the enum's zero value until set.
		/// </summary>
		internal SyncEnum IFCSync=SyncEnum.Linear;
		internal LogicEnum IFCTrans;



		public IBComponentDefinition()
		{
		}

		public String Name {
			get {return IFCName;}
			set {IFCName = value;}
		}

		public String Description {
			get {return IFCDescription;}
			set {IFCDescription = value;}
		}

		public String Icon {
			get {return IFCIcon;}
			set {IFCIcon = value;}
		}

		public String Group {
			get {return IFCGroup;}
			set {IFCGroup = value;}
		}

		public SyncEnum Sync 
		{
			get {return (IFCSync);}
			set {IFCSync=value;}
		}

		public LogicEnum Trans 
		{
			get {return (IFCTrans);}
			set {IFCTrans=value;}
		}
		
	}
}
