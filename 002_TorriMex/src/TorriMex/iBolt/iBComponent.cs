using TorriMex.iBolt.test;
using System.Collections.Generic;
using System.Windows;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utility;
using System.Windows.Documents;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.Component;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt
{
    /// <summary>
    /// Contains common functionalites to all Configuration Forms
    /// </summary>
    public abstract class iBComponent : Window, IiBGUI, IiBGeneric
    {
        #region Members

        /// <summary>
        /// Set by the derived dialog; Save calls SaveChanges and raises onSave only while it is
        /// true.
        /// </summary>
        private bool isScreenDirty;
        private bool okClicked;
        private iBStep stepRef;

        private iBStepConfigInfo stepConfigData;
        #endregion
        #region Properties

        public iBStepConfigInfo StepConfigData
        {
            get { return stepConfigData; }
            set { stepConfigData = value; }
        }
        public iBStep StepReference
        {
            get { return stepRef; }
            set { stepRef = value; }
        }
        public bool isDirty {

            set { isScreenDirty = value; }
            get { return isScreenDirty;}
        }
        public bool OKClicked
        {
            set { okClicked = value; }
            get { return okClicked; }
        }

        #endregion

        #region StepConfiguration

        /* Events to the subscribers to save data, and to cancle the Dialog
         * */
        public event SaveData onSave;
        public event CancelData onCancel;
        /// <summary>
        /// Set Initial data for UI
        /// </summary>
        /// <param name="_obj">The component object</param>
        public void SetConfigData(iBStep _obj, iBStepConfigInfo _stepconfigdata)
        {
            this.StepReference = _obj;
            this.StepConfigData = _stepconfigdata;
        }
        private List<iBUtilsData> _MoveToData;
        public List<iBUtilsData> MoveToData
        {
            get { return _MoveToData; }
            set { _MoveToData = value; }
        }
        
        #endregion
        #region Constructures
        public iBComponent()
        {
        }
        /// <summary>
        /// The step argument is not stored here, so StepReference stays null until SetConfigData is
        /// called.
        /// </summary>
        public iBComponent(iBStepConfigInfo stepConfigData, iBStep stepRef)
        {
            this.StepConfigData = stepConfigData;
        }

        #endregion
        #region UI DLL specific virtuals

        /// <summary>
        /// LoadComponentData Method which has to be implemented
        /// </summary>
        public abstract bool LoadData();
        public abstract void SaveChanges();

        /// <summary>
        /// DummyMethod for the starting point ass component custom data may not be named UI
        /// </summary>
        private void dummyMethod()
        {
            #region Child Methods
            /* This method Is used just for Intellisense,
               the Imported class considered as CBaseComponentUI
               but actually is CComponentUI */

            #endregion
            bool ret = false;
            if (ret)
            {
                onSave(null, isScreenDirty);
                onCancel();
            }
        }
        #endregion

        #region converting methods


        public string TextToBase64(string str)
        {
            return iBUtility.TextToBase64(str);
        }
        public string Base64ToText(string sbase64)
        {
            return iBUtility.Base64ToText(sbase64);
        }
        #endregion
        
        #region UI DLL inherit from CBase Component -functions:
        /// <summary>
        /// Marks the dialog as confirmed and closes it even when there was nothing to save; onSave
        /// is raised with false as the dirty value once the changes are saved. Always returns OK.
        /// </summary>
        public SaveStatus Save()
        { //use this to Save
            SaveStatus err = SaveStatus.OK;
            if (isScreenDirty)
            {

                SaveChanges();
                if (onSave != null)
                {
                    onSave(null, false);
                }
            }
            this.OKClicked = true;
            Close();
            return err;
        }

        /// <summary>
        /// Subscribers are told before the window closes, so they can still read its state.
        /// </summary>
        public void Cancel()
        { //use this to Cancel
            this.OKClicked = false;
            if(onCancel!=null)
                onCancel();
            Close();
        }

        public virtual void Validate()
        {
        }

        public string EADialog(iBExpression _Expression)
        {
            return null;
        }

        public string PickList(iBExpression _Expression)
        {
            return null;
        }
        
        #endregion
        
        #region IIBGeneric Members

        public void SetXMLData(object _dataXML, iBStep _Obj)  // eFlow get this object
        {           
        }
        
        /// <summary>
        /// Modal: it returns only after Save or Cancel, or the window itself, closes the dialog.
        /// </summary>
        public void ShowConfiguration()
        {
            /* The UI of the component will be shown by 'eFlow passing isomorphic of IiBGeneric 
             * 
             */
            this.ShowDialog();
        }
        #endregion

        #region IiBGUI Members
        public virtual void Print()
        {
        }

        public virtual void Checker()
        {
        }

        public virtual void TextSearch()
        {
        }

        public void MoveTo(NavigateArgs NaviArgs)
        {
        }

        public virtual void CrossReference()
        {
        }
        public string screenTitle
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion
    }




}
