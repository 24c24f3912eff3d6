/*
 * Exposes a flow node's settings to a property grid, with every property reading and writing
 * FlowNode.FlowProperties. Boolean flags appear as iBResource Yes/No text chosen through
 * CreateFlowPropertyComboBox, and numeric policy codes map to resource names. The External flow
 * references create any missing expression objects when read and hook GetDataProvider into them.
 * When one is set, it resolves the chosen flow's BPID through FlowListDataProvider and then calls
 * SaveFlowProperties_Objects. The constructor supplies the node and the CommonDataProvider that
 * all of this depends on.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Project;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Picklist;
using System.Reflection;



namespace TorriMex.iBolt.NodeTypes.Flow
{
	public class iBFlowNodeProperties : Microsoft.VisualStudio.Project.NodeProperties
	{

		#region Fields
		/// <summary>
		/// The node whose FlowProperties every property below reads and writes; the constructor
		/// assigns it.
		/// </summary>
		iBFlowNode flowNode;
       
        /// <summary>
        /// Browsable(false) keeps this and DataProvider out of the grid, so only the prop_ members
        /// are shown.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
		public iBFlowNode FlowNode
		{
			get { return this.flowNode; }
			set { this.flowNode = value; }
		}
        /// <summary>
        /// Built once in the constructor and handed to every expression object through
        /// GetDataProvider.
        /// </summary>
        private CommonDataProvider FDataProvider;

        [System.ComponentModel.Browsable(false)]
        public CommonDataProvider DataProvider
        {
            get { return FDataProvider; }
        }


		#endregion
        #region Flow Properties
		#region General Properties
        /// <summary>
        /// The leading tab characters make this category sort ahead of "External" when the grid
        /// orders categories by name.
        /// </summary>
        [iBLocCategory(@"		General")]
        [iBLocDisplayName("ID",12)]
        [iBLocDescription("FlowProperty_FlowIDDesc")]
        public int prop_ID
		{
			// ID and Name have no setter, so the grid shows them read-only.
			get { return FlowNode.FlowProperties.ID; }
            
		}
        
		[iBLocCategory(@"		General")]
        [iBLocDisplayName("Name",11)]
        [iBLocDescription("FlowProperty_FlowNameDesc")]
        
        public string prop_FlowName
        {
            get { return FlowNode.FlowProperties.Name; }
            
        }

		[iBLocCategory(@"		General")]
        [iBLocDisplayName("Description",10)]
        [iBLocDescription("FlowProperty_DescriptionDesc")]

        public string prop_FlowDesc
		{
			
			// Description is passed straight through, with no conversion or save call.
			get 
			{ 
				return FlowNode.FlowProperties.Description; 
            
			}
            set 
			{
				FlowNode.FlowProperties.Description = value;
            }
		}

		[iBLocCategory(@"		General")]
        [iBLocDisplayName("AutoStart", 9)]
        [iBLocDescription("FlowProperty_AutoStartDesc")]
        [PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]
        
		public string prop_autoStart
		{
            // Turns the stored bool into resource text so it matches one of the converter's
            // drop-down entries.
            get
            {
                string autoStart = string.Empty;
                if (FlowNode.FlowProperties.isAutoStart == true)
                {
                    autoStart = iBResource.Yes;
                }
                else
                {
                    autoStart = iBResource.No;
                }
                return autoStart;
            }
            set
            {
                // Only an exact match with iBResource.Yes stores true. Any other text, including
                // an empty string, stores false.
                if (value == iBResource.Yes)
                    FlowNode.FlowProperties.isAutoStart = true;
                else
                    FlowNode.FlowProperties.isAutoStart = false;
            }
		}

		[iBLocCategory(@"		General")]
        [iBLocDisplayName("MaxInstance",8)]
        [iBLocDescription("FlowProperty_MaxInstanceDesc")]
        
        public int prop_maxInstance
        {
            get
            {
                // MaxInstances is passed through unchecked, so any int the grid accepts, zero or
                // negative included, is stored.
                return FlowNode.FlowProperties.MaxInstances;
            }
            set
            {
                FlowNode.FlowProperties.MaxInstances = value;
            }
        }
		[iBLocCategory(@"		General")]
        [PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]
        [iBLocDisplayName("AutoRepeat",7)]
        [iBLocDescription("FlowProperty_AutoRepeatDesc")]
        
        public string prop_autoRepet
        {
            get
            {
                string autoRepeat = string.Empty;
                if (FlowNode.FlowProperties.isAutoRepeat == true)
                {
                    autoRepeat = iBResource.Yes;
                }
                else
                {
                    autoRepeat = iBResource.No;
                }
                return autoRepeat;
            }
            set
            {
                if (value == iBResource.Yes)
                    FlowNode.FlowProperties.isAutoRepeat = true;
                else
                    FlowNode.FlowProperties.isAutoRepeat = false;
            }
        }

		[iBLocCategory(@"		General")]
        
		[PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]
        [iBLocDisplayName("RecoveryPolicy",6)]
        [iBLocDescription("FlowProperty_RecoveryPolicyDesc")]
        public string prop_RecoveryPolicy
		{
            get
            {
                string policy = string.Empty;
                // Maps the stored code to text: 1 is Abort, 4 is Restart, 5 is SavePoint and 6 is
                // None. Any other code leaves policy empty, so the grid shows a blank value.
                switch(FlowNode.FlowProperties.RecoveryPolicy)
                {
                    case 1:
                        policy = iBResource.Abort;
                        break;
                   
                    case 4:
                        policy = iBResource.Restart;
                        break;
                    case 5:
                        policy = iBResource.SavePoint;
                        break;
                    case 6:
                        policy = iBResource.None;
                        break;
                }
                return policy;
            }
            set
            {
                // The setter matches literal strings, while the getter and the combo box use
                // iBResource values. A picked value is stored only when its text equals one of
                // these literals. Unmatched values leave the stored code unchanged.
                switch (value)
                {
                    case "Abort":
                        FlowNode.FlowProperties.RecoveryPolicy = 1;
						break;
                    case "Restart":
                        FlowNode.FlowProperties.RecoveryPolicy = 4;
						break;
                    case "Save Point":
                        FlowNode.FlowProperties.RecoveryPolicy = 5;
						break;
                    case "None":
                        FlowNode.FlowProperties.RecoveryPolicy = 6;
						break;
                }

            }
		}

		[iBLocCategory(@"		General")]
        
		[PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]
        [iBLocDisplayName("TimeoutPolicy",5)]
        [iBLocDescription("FlowProperty_TimeoutPolicyDesc")]
        public string prop_TimeoutPolicy
		{
            get
            {
                string policy = string.Empty;
                // Same mapping as the recovery policy, except that code 5 has no entry here and so
                // shows blank.
                switch (FlowNode.FlowProperties.TimeoutPolicy)
                {
                    case 1:
                        policy = iBResource.Abort;
                        break;
                    
                    case 4:
                        policy = iBResource.Restart;
                        break;
                    
                    case 6:
                        policy = iBResource.None;
                        break;
                }
                return policy;
            }
            set
            {
                // Each recognised value calls SetTimeoutEdit(true), so prop_Timeout becomes
                // editable whichever policy is picked. A value that is not recognised changes
                // neither the code nor the editable state.
                switch (value)
                {
                    case "Abort":
                        FlowNode.FlowProperties.TimeoutPolicy = 1;
						SetTimeoutEdit(true);
						break;
                   
                    case "Restart":
                        FlowNode.FlowProperties.TimeoutPolicy = 4;
						SetTimeoutEdit(true);
						break;
                    
                    case "None":
                        FlowNode.FlowProperties.TimeoutPolicy = 6;
                        SetTimeoutEdit(true);
						break;
                }

            }
		}

		[iBLocCategory(@"		General")]
        [iBLocDisplayName("TimeoutValue",4)]
        [iBLocDescription("FlowPropsTimeoutValueDesc")]
        
		public int prop_Timeout
        {
            get
            {
                // TimeOutVal is passed straight through, with no range check.
                return FlowNode.FlowProperties.TimeOutVal;
            }
            set
            {
                FlowNode.FlowProperties.TimeOutVal = value;
            }
        }
		/// <summary>
		/// Looks up the ReadOnlyAttribute that the type descriptor reports for prop_Timeout. It
		/// then writes the opposite of allowEdit into the attribute's private isReadOnly field. For
		/// example, allowEdit true stores false, and the grid then treats prop_Timeout as editable.
		/// </summary>
		public void SetTimeoutEdit(bool allowEdit)
		{
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(this.GetType())["prop_Timeout"];
			ReadOnlyAttribute attribute = (ReadOnlyAttribute)descriptor.Attributes[typeof(ReadOnlyAttribute)];
			// Reflection is used because ReadOnlyAttribute exposes IsReadOnly only as a getter.
			FieldInfo fieldToChange = attribute.GetType().GetField("isReadOnly", BindingFlags.NonPublic | BindingFlags.Instance);
			fieldToChange.SetValue(attribute, !allowEdit);
		}


		/// <summary>
		/// This property's name must stay "twophase_processing", because the converter matches that
		/// exact string to offer No/Yes.
		/// </summary>
		[iBLocCategory(@"		General")]
        [PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]
        [iBLocDisplayName("TwoPhaseProcessing",3)]
        [iBLocDescription("FlowProperty_TwoPhaseProcessingDesc")]
        public string twophase_processing
		{

            get
            {
                string processing = string.Empty;
                // Same Yes/No mapping as prop_autoStart, applied to isTwoPhase.
                if (FlowNode.FlowProperties.isTwoPhase == true)
                {
                    processing = iBResource.Yes;
                }
                else
                {
                    processing = iBResource.No;
                }
                return processing;
            }
            set
            {
                if (value == iBResource.Yes)
                    FlowNode.FlowProperties.isTwoPhase = true;
                else
                    FlowNode.FlowProperties.isTwoPhase = false;
            }
		}
		[PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]
        [iBLocDisplayName("InActive",2)]
		[iBLocCategory(@"		General")]
		[iBLocDescription("FlowProperty_InActiveDesc")]
						
		public string prop_IsInactive
		{
			get
			{
                string active = string.Empty;
                // Yes means isInactive is true. This is the reverse of an "active" reading,
                // despite the local variable's name.
                if (FlowNode.FlowProperties.isInactive == true)
                {
                    active = iBResource.Yes;
                }
                else
                {
                    active = iBResource.No;
                }
                return active;
			}
			set
			{
                if (value == iBResource.Yes)
                    FlowNode.FlowProperties.isInactive = true;
                else
                    FlowNode.FlowProperties.isInactive = false;
			}
		}

		[PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]
        [iBLocDisplayName("Disable",1)]
		[iBLocCategory(@"		General")]
		[iBLocDescription("FlowProperty_DisableDesc")]
        
		public string prop_Disable
		{
			get
			{
                string disable = string.Empty;
                // Yes in the grid stores isDisabled as true, and anything else stores false.
                if (FlowNode.FlowProperties.isDisabled == true)
                {
                    disable = iBResource.Yes;
                }
                else
                {
                    disable = iBResource.No;
                }
                return disable;
			}
			set
			{
                if (value == iBResource.Yes)
                    FlowNode.FlowProperties.isDisabled = true;
                else
                    FlowNode.FlowProperties.isDisabled = false;
			}
		}
        #endregion
        #region External Properties
		/// <summary>
		/// The value is chosen through UIPickListEditor, with the list supplied by
		/// FlowListDataProvider.
		/// </summary>
		[iBLocDisplayName("ErrorFlow")]
		[iBLocCategory("External")]
		[iBScreenBuilderPickList(typeof(FlowListDataProvider))]
		[Editor(typeof(UIPickListEditor), typeof(UITypeEditor))]
		[iBLocDescription("FlowProperty_ErrorFlowDesc")]
        
		public string prop_ErrorFlow
        {
            get
            {
                // Reading the property first creates any missing ErrorFlow, FlowID or
                // ExpressionVal, so reading alone changes FlowProperties. A new FlowID gets
                // Direction "I" and a Numeric expected type. The getter then hooks FlowID's
                // getDataProvider to GetDataProvider before returning the display text.
                if (FlowNode.FlowProperties.ErrorFlow == null)
                {
                    FlowNode.FlowProperties.ErrorFlow = new iBRefFlow();
                }
                if (FlowNode.FlowProperties.ErrorFlow.FlowID == null)
                {
                    FlowNode.FlowProperties.ErrorFlow.FlowID = new iBExpression();
                    FlowNode.FlowProperties.ErrorFlow.FlowID.Direction = "I";
                    
                    FlowNode.FlowProperties.ErrorFlow.FlowID.ExpectedType = MagicType.Numeric;
                }
                if (FlowNode.FlowProperties.ErrorFlow.FlowID.ExpressionVal == null)
                {
                    FlowNode.FlowProperties.ErrorFlow.FlowID.ExpressionVal = string.Empty;
                    
                }
                (FlowNode.FlowProperties.ErrorFlow.FlowID).getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);

                return FlowNode.FlowProperties.ErrorFlow.FlowID.DisplayExpVal;
            }
            set
            {
                
                // Expects ErrorFlow and FlowID to exist already, as the getter creates them.
                FlowNode.FlowProperties.ErrorFlow.FlowID.DisplayExpVal = value;
                // The BPID is looked up again on every change, so a flow of another process
                // replaces the old BPID.
                if (FlowNode.FlowProperties.ErrorFlow != null && FlowNode.FlowProperties.ErrorFlow.FlowID != null && FlowNode.FlowProperties.ErrorFlow.FlowID.ExpressionVal != null && FlowNode.FlowProperties.ErrorFlow.FlowID.ExpressionVal != string.Empty && FlowNode.FlowProperties.ErrorFlow.FlowID.DataProvider != null)
                {

                    // Runs only when the expression text is non-empty and a data provider is
                    // attached. An empty selection therefore skips the lookup and leaves the
                    // previous BPID in place.
                    FlowListDataProvider fdp = new FlowListDataProvider(FlowNode.FlowProperties.ErrorFlow.FlowID.DataProvider);
                    
                    double flowId = Convert.ToDouble(fdp.GetExpressionFlowID(FlowNode.FlowProperties.ErrorFlow.FlowID.ExpressionVal));
                    FlowNode.FlowProperties.ErrorFlow.BPID = fdp.GetBPIDForFlow(flowId);
                }
                // Saves the flow's property objects on every set, whether or not the BPID lookup
                // ran.
                FlowNode.SaveFlowProperties_Objects();
            }
        }

        

		[iBLocDisplayName("LogicFlow")]
		[iBLocCategory("External")]
		[Editor(typeof(UIPickListEditor), typeof(UITypeEditor))]
		[iBScreenBuilderPickList(typeof(FlowListDataProvider))]
		[iBLocDescription("FlowProperty_LogicFlowDesc")]
        
		public string prop_LogicFlow
		{
			get
			{
                // Works like prop_ErrorFlow, applied to LogicFlow: missing objects are created as
                // Numeric input expressions and the data provider hook is added.
                if (FlowNode.FlowProperties.LogicFlow == null)
                {
                    FlowNode.FlowProperties.LogicFlow = new iBRefFlow();
                }
                if (FlowNode.FlowProperties.LogicFlow.FlowID == null)
                {
                    FlowNode.FlowProperties.LogicFlow.FlowID = new iBExpression();
                    FlowNode.FlowProperties.LogicFlow.FlowID.Direction = "I";
                    FlowNode.FlowProperties.LogicFlow.FlowID.ExpectedType = MagicType.Numeric;
                }
                if (FlowNode.FlowProperties.LogicFlow.FlowID.ExpressionVal == null)
                {
                    FlowNode.FlowProperties.LogicFlow.FlowID.ExpressionVal = string.Empty;
                    
                }
                (FlowNode.FlowProperties.LogicFlow.FlowID).getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);

                return FlowNode.FlowProperties.LogicFlow.FlowID.DisplayExpVal;
			}
			set
			{
                // Expects LogicFlow and FlowID to exist, as the getter creates them.
                FlowNode.FlowProperties.LogicFlow.FlowID.DisplayExpVal = value;
                if (FlowNode.FlowProperties.LogicFlow != null && FlowNode.FlowProperties.LogicFlow.FlowID != null && FlowNode.FlowProperties.LogicFlow.FlowID.ExpressionVal != null && FlowNode.FlowProperties.LogicFlow.FlowID.ExpressionVal != string.Empty && FlowNode.FlowProperties.LogicFlow.FlowID.DataProvider != null)
                {

                    // Resolves the BPID of the flow picked for LogicFlow through its expression
                    // text. This step is skipped when the text is empty or no data provider is
                    // attached.
                    FlowListDataProvider fdp = new FlowListDataProvider(FlowNode.FlowProperties.LogicFlow.FlowID.DataProvider);

                    double flowId = Convert.ToDouble(fdp.GetExpressionFlowID(FlowNode.FlowProperties.LogicFlow.FlowID.ExpressionVal));
                    FlowNode.FlowProperties.LogicFlow.BPID = fdp.GetBPIDForFlow(flowId);
                }
                FlowNode.SaveFlowProperties_Objects();
			}
		}
		
		[iBLocDisplayName("CleanUpRecoveryFlow")]
		[iBLocCategory("External")]	
		[iBScreenBuilderPickList(typeof(FlowListDataProvider))]
		[Editor(typeof(UIPickListEditor), typeof(UITypeEditor))]
		[iBLocDescription("FlowProperty_CleanUpRecoveryFlowDesc")]
        
		public string prop_CleanupRecoveryFlow
		{
			get
			{
                // Works like prop_ErrorFlow, applied to CleanupFlow.
                if (FlowNode.FlowProperties.CleanupFlow == null)
                {
                    FlowNode.FlowProperties.CleanupFlow = new iBRefFlow();
                }
                if (FlowNode.FlowProperties.CleanupFlow.FlowID == null)
                {
                    FlowNode.FlowProperties.CleanupFlow.FlowID = new iBExpression();
                    FlowNode.FlowProperties.CleanupFlow.FlowID.Direction = "I";
                    FlowNode.FlowProperties.CleanupFlow.FlowID.ExpectedType = MagicType.Numeric;
                }
                if (FlowNode.FlowProperties.CleanupFlow.FlowID.ExpressionVal == null)
                {
                    FlowNode.FlowProperties.CleanupFlow.FlowID.ExpressionVal = string.Empty;
                    
                }
                (FlowNode.FlowProperties.CleanupFlow.FlowID).getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);
                return FlowNode.FlowProperties.CleanupFlow.FlowID.DisplayExpVal;

			}
			set
			{
                FlowNode.FlowProperties.CleanupFlow.FlowID.DisplayExpVal = value;
                if (FlowNode.FlowProperties.CleanupFlow != null && FlowNode.FlowProperties.CleanupFlow.FlowID != null && FlowNode.FlowProperties.CleanupFlow.FlowID.ExpressionVal != null && FlowNode.FlowProperties.CleanupFlow.FlowID.ExpressionVal != string.Empty && FlowNode.FlowProperties.CleanupFlow.FlowID.DataProvider != null)
                {

                    FlowListDataProvider fdp = new FlowListDataProvider(FlowNode.FlowProperties.CleanupFlow.FlowID.DataProvider);

                    // Turns the expression text into a flow ID and then a BPID, as in the other
                    // flow references.
                    double flowId = Convert.ToDouble(fdp.GetExpressionFlowID(FlowNode.FlowProperties.CleanupFlow.FlowID.ExpressionVal));
                    FlowNode.FlowProperties.CleanupFlow.BPID = fdp.GetBPIDForFlow(flowId);
                }
                // Saves the property objects after every change, even when no BPID was resolved.
                FlowNode.SaveFlowProperties_Objects();
			}
		}
		
		/// <summary>
		/// Picks a subscription from PSSListDataProvider rather than a flow list.
		/// </summary>
		[iBLocCategory("External")]
		[iBScreenBuilderPickList(typeof(PSSListDataProvider))]
		[iBLocDisplayName("SubscribeName")]
                [iBLocDescription("FlowProperty_SubscribeNameDesc")]
		[Editor(typeof(UIPickListEditor), typeof(UITypeEditor))]
        public string prop_SubscribeName
		{
			get
			{
                // Unlike the flow references, this expression is created with an Alpha expected
                // type and sits directly on FlowProperties.
                if (FlowNode.FlowProperties.PSSSubGUID == null)
                {
                    FlowNode.FlowProperties.PSSSubGUID = new iBExpression();
                    FlowNode.FlowProperties.PSSSubGUID.Direction = "I";
                    FlowNode.FlowProperties.PSSSubGUID.ExpectedType = MagicType.Alpha;
                }
                if (FlowNode.FlowProperties.PSSSubGUID.ExpressionVal == null)
                {
                    FlowNode.FlowProperties.PSSSubGUID.ExpressionVal = string.Empty;
                    
                }
                (FlowNode.FlowProperties.PSSSubGUID).getDataProvider += new iBExpression.getOBJDataProvider(GetDataProvider);
                return FlowNode.FlowProperties.PSSSubGUID.DisplayExpVal;
			}
			set
			{
                // Stores only the display text and saves. No BPID is looked up for a subscription.
                FlowNode.FlowProperties.PSSSubGUID.DisplayExpVal = value;
                FlowNode.SaveFlowProperties_Objects();
              
			}
		}

        [PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]
        [iBLocCategory("External")]
        [iBLocDisplayName("SubscribeOnce")]
        [iBLocDescription("FlowProperty_SubscribeOnceDesc")]
        
        public string prop_SubscribeOnce
        {
            get
            {
                string subscriptionOnce = string.Empty;
                // Maps isPSSSubOnce to the converter's Yes/No entries.
                if (FlowNode.FlowProperties.isPSSSubOnce == true)
                {
                    subscriptionOnce = iBResource.Yes;                    
                }
                else
                {
                    subscriptionOnce = iBResource.No;                    
                }
                return subscriptionOnce;
            }
            set
            {
                if (value == iBResource.Yes)
                    FlowNode.FlowProperties.isPSSSubOnce = true;
                else
                    FlowNode.FlowProperties.isPSSSubOnce = false;
            }
        }

		[iBLocCategory("External")]
		[iBLocDisplayName("ActivationRight")]
		[iBLocDescription("FlowProperty_ActivationRightDesc")]
        
        public string prop_Right
		{
			get
            { return FlowNode.FlowProperties.RightGUID; }
			set
			{
                
                // RightGUID is stored as plain text, with no picker, conversion or save call.
                FlowNode.FlowProperties.RightGUID = value;

			}
		}

		[iBLocDisplayName("SecureCalledFlows")]
		[iBLocCategory("External")]
		[PropertyPageTypeConverter(typeof(CreateFlowPropertyComboBox))]  
		[iBLocDescription("FlowProperty_SecureCalledFlowstDesc")]
        
        public string prop_SecureCalledFlows
		{
			get 
			{
                string secure = string.Empty;
                // Maps isSecuredCall to the converter's Yes/No entries.
                if (FlowNode.FlowProperties.isSecuredCall == true)
                {
                    secure = iBResource.Yes;
                }
                else
                {
                    secure = iBResource.No;
                }
                return secure;
			}
			set
			{
                if (value == iBResource.Yes)
                    FlowNode.FlowProperties.isSecuredCall = true;
                else
                    FlowNode.FlowProperties.isSecuredCall = false;
			}
		}

        #endregion

        #endregion
        #region Initialization
        /// <summary>
        /// The cast throws if the hierarchy node is not an iBFlowNode. The data provider is built
        /// from the node's project manager, cast to iBProjectNode, and its FlowDataObj, with null
        /// as the third argument.
        /// </summary>
        public iBFlowNodeProperties(Microsoft.VisualStudio.Project.HierarchyNode node)
			: base(node)
		{
			this.FlowNode = (iBFlowNode)node;
            FDataProvider = new CommonDataProvider((iBProjectNode)FlowNode.ProjectMgr , FlowNode.FlowDataObj, null);
           
		}

		/// <summary>
		/// Returns a fixed string as this object's class name; it is not localised through
		/// iBResource.
		/// </summary>
		public override string GetClassName()
		{
			return "Flow Properties";
		}
        #endregion
        /// <summary>
        /// Matches the iBExpression.getOBJDataProvider delegate, letting each hooked expression
        /// obtain this object's CommonDataProvider.
        /// </summary>
        private object GetDataProvider()
        {
            return DataProvider;
        }
		
    }

}
