/*
 * A WPF UserControl that serves as a base for step configuration screens: it holds a step's XML
 * node and reports saves and cancels through the onSave and onCancel events. SetXMLData supplies
 * the node and the step, and subclasses override LoadData, SaveChanges and the other virtual
 * hooks. ShowConfiguration builds OK and Cancel buttons, shows this control in a modal
 * DialogWindow, and sends the dialog result to Save or Cancel. Save runs SaveChanges only when the
 * dirty flag is set, then raises onSave with the node and the flag, and then clears the flag.
 */
namespace TorriMex.iBolt.Classes
{
    using TorriMex.Common.Forms;
    using TorriMex.iBolt.Interfaces;
    using TorriMex.iBolt.ScreenBuilder;
    using TorriMex.iBolt.Utility;
    using TorriMex.iBolt.Utils;

    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Xml;

    public class iBService : UserControl, IiBGUI, IiBGeneric, IDialogContentProvider
    {
        /// <summary>
        /// Filled by ShowConfiguration and returned by ButtonsData, so it is null until that method
        /// has run.
        /// </summary>
        public List<DialogButtonData> buttonsData;

        public string _screenTitle;
        private XmlNode _doc;
        private iBStep _StepReference;
        /// <summary>
        /// Set from outside through IsDirty; Save reads it to decide whether SaveChanges runs and
        /// resets it afterwards.
        /// </summary>
        private bool _isDirty;
        protected List<iBUtilsData> _MoveToData;

        public iBStep StepReference
        {
            get { return this._StepReference; }
        }

        public XmlNode ServiceData
        {
            get
            {
                return this._doc;
            }
            set
            {

                this._doc = value;
            }
        }

        public bool IsDirty
        {
            get
            {
                return this._isDirty;
            }
            set
            {
                this._isDirty = value;
            }
        }

        public string TextToBase64(string str)
        {
            return iBUtility.TextToBase64(str);
        }

        public string Base64ToText(string sbase64)
        {
            return iBUtility.Base64ToText(sbase64);
        }

        /// <summary>
        /// Returns the inner text of the first node the XPath selects under ServiceData, or null
        /// when nothing matches or the expression is rejected; for example, a malformed path such
        /// as "a[" is absorbed by the catches and yields null.
        /// </summary>
        public string GetElementValue(string xpath)
        {
            string retVal = null;

            XmlNode node = null;
            //protection from Illegal XPath epression
            try
            {
                node = this.ServiceData.SelectSingleNode(xpath);
            }
            catch (System.Xml.XmlException)
            {
            }
            catch (System.Xml.XPath.XPathException)
            {
            }
            if (node != null)
            {
                retVal = node.InnerText;
            }

            return retVal;
        }

        public SaveStatus Save()
        {
            // Never reassigned below, so Save returns OK in every case.
            SaveStatus stauts = SaveStatus.OK;

            if (_isDirty)
            {
                SaveChanges();
            }

            // call the default behavior sending the data and state.
            this.onSave(this.ServiceData, this._isDirty);

            // Cleared only after onSave has received it, so handlers can tell whether changes were
            // made.
            this._isDirty = false;

            return stauts;
        }

        public void Cancel()
        {
            this.onCancel();
        }

        public virtual void SaveChanges()
        {
        }

        public virtual object LoadData()
        {
            return null;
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

        public event SaveData onSave;

        public event CancelData onCancel;

        public List<iBUtilsData> MoveToData
        {
            get
            {
                return this._MoveToData;
            }

            set
            {
                this._MoveToData = value;
            }
        }

        public void ShowConfiguration()
        {
            try
            {
                // Recreated on each call, so repeated calls do not pile up duplicate buttons.
                this.buttonsData = new List<DialogButtonData>();
                // change here also in case the button order change (also change the result logic...)
                // Order: OK, CANCEL
                this.buttonsData.Add(new DialogButtonData(ButtonFlags.DefaultButton, DockSide.Default, "OK", Commands.AcceptCommand));
                this.buttonsData.Add(new DialogButtonData(ButtonFlags.Default, DockSide.Default, "Cancel", Commands.CancelCommand));

                // A new Window that is never shown is wrapped here only so its handle can be
                // passed to DialogWindow.
                System.Windows.Window parent = new System.Windows.Window();
                WindowInteropHelper wih = new WindowInteropHelper(parent);

                DialogWindow dlg = new DialogWindow(this, wih.Handle, true);
                // ShowDialog returns a nullable bool: true leads to Save and false to Cancel. A
                // null result makes Value throw InvalidOperationException, which the catch below
                // absorbs, so neither Save nor Cancel runs.
                if (dlg.ShowDialog().Value)
                {
                    this.Save();
                }
                else
                {
                    this.Cancel();
                }
            }
            catch (System.InvalidOperationException ioe)
            {
                string message = ioe.Message;
            }
        }

        public virtual void SetXMLData(object _dataXML, iBStep stepobj)
        {

            // Uses as, so an object that is not an XmlNode leaves ServiceData null, which
            // GetElementValue then reads.
            this.ServiceData = _dataXML as XmlNode;
            this._StepReference = stepobj;
        }

        public virtual void Print()
        {
        }



        public virtual void Checker()
        {
        }

        /// <summary>
        /// Hands whatever LoadData returns (null unless overridden) to iBUtilsParse.Find, together
        /// with the step stored by SetXMLData.
        /// </summary>
        public virtual void TextSearch()
        {
            object objectToSearch = this.LoadData();
            iBUtilsParse.Find(objectToSearch, this._StepReference);
        }

        public void MoveTo(test.NavigateArgs args) { }

        public virtual void CrossReference()
        {

        }

        #region IDialogContentProvider Members

        /// <summary>
        /// Maps the Accept command to Succeeded and the Cancel command to Canceled; any other
        /// command yields ActionRequested.
        /// </summary>
        public CommandResult ExecuteCommand(DialogWindow d, ICommand cmd)
        {
            if (cmd == Commands.AcceptCommand)
            {
                return CommandResult.Succeeded;
            }
            else if (cmd == Commands.CancelCommand)
            {
                return CommandResult.Canceled;
            }
            else
            {
                return CommandResult.ActionRequested;
            }
        }

        public bool CanExecuteCommand(ICommand cmd)
        {
            return true;
        }

        #endregion

        #region IDialogContentProvider Members


        /// <summary>
        /// The control itself is the dialog's content.
        /// </summary>
        public Control ContentPresenter
        {
            get { return this;}
        }

        public List<DialogButtonData> ButtonsData
        {
            get
            {
                return this.buttonsData;
            }
            
            set
            {
                throw new NotImplementedException();
            }
        }


        public Size PreferredSize
        {
            get
            {
                // Adds 15 on each side horizontally and 25 above and below; for example, a 400 by
                // 300 control asks for 430 by 350.
                return new Size(this.Width + 15 + 15, this.Height + 2 * 25);

            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Title
        {
            get
            {
                return this._screenTitle;
            }
        }

        public object Data
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
        #region IDialogContentProvider Members

        public CallDefaultButtonCommandDelegate CallDefaultButtonCommand
        {
            get;set;
        }

        #endregion
        #region IiBGUI Members

        /// <summary>
        /// Explicit interface member backed by the same field that Title returns, so setting it
        /// here changes the dialog title.
        /// </summary>
        string Interfaces.IiBGUI.screenTitle
        {
            get
            {
                return this._screenTitle;
            }

            set
            {
                this._screenTitle = value;
            }
        }
        #endregion
    }
}
