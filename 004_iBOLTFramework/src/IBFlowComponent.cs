namespace iBOLT.Framework
{
	/// <summary>
	/// This is the base IFC class. 
	/// This class is inherited by each IFC.
	/// </summary>
	public class IBFlowComponent
	{

		/// <summary>
		/// All lifecycle methods do nothing by default, so a component overrides only those it
		/// needs.
		/// </summary>
		public IBFlowComponent()
		{
		}

		public virtual void Definition(IBComponentDefinition Def)
		{
		}

		public virtual void Config(IBComponentConfig Config)
		{
		}

		public virtual void Invoke(IBFlowContext Context)
		{
		}
		
		public virtual void Commit(IBFlowContext Context)
		{
		}

		public virtual void Rollback(IBFlowContext Context)
		{
		}
		public virtual void Emulate(IBFlowContext Context)
		{
		}



	}
}
