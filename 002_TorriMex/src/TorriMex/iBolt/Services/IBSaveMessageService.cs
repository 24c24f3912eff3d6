/*
 * Holds the settings of a save-message step and serializes them as SaveMSG. The settings are an
 * Alpha message expression, a BLOB expression and a plain file extension string. Both expression
 * getters create a missing input expression of the right type on first read and turn a null value
 * into an empty string. Because of this, the screen builder and Build always get a usable object.
 * Build resolves both expressions against a data provider and reports any exception as false.
 */
using System;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Resources;
using System.Windows;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utils;
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Utility;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using TorriMex.iBolt.DataProviders;


namespace TorriMex.iBolt.Services
{
    #region ----- SaveMessageService -------

    [iBScreenTitle("SaveMSGConfiguration")]
    [XmlRoot("SaveMSG")]
    public class iBSaveMessageService : iBBaseData, IBuildable
    {
        private iBExpression msgString;

        private iBExpression msgBLOB;

        private string blobExtn;

        public iBSaveMessageService()
        {
        }

        /// <summary>
        /// Copies the settings, cloning each expression that exists so the copy can be edited apart
        /// from the source; a null expression stays null and is rebuilt lazily on first read.
        /// </summary>
        public iBSaveMessageService(iBSaveMessageService originalSaveMSG)
        {
            if (originalSaveMSG.msgString != null)
            {
                msgString = (iBExpression) originalSaveMSG.msgString.Clone();
            }
            if (originalSaveMSG.msgBLOB != null)
            {
                msgBLOB = (iBExpression) originalSaveMSG.msgBLOB.Clone();
            }
            blobExtn = originalSaveMSG.blobExtn;
        }

        
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor)]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]        
        [XmlElement("MSGString")]        
        public iBExpression Message
        {
            get
            {
                // First read creates an Alpha input expression, so an XML file without MSGString
                // still yields a usable one.
                if (this.msgString == null)
                {
                    msgString = new iBExpression();
                    msgString.Direction = "I";
                    msgString.ExpectedType = MagicType.Alpha;
                }

                // A null value becomes an empty string, so callers of ExpressionVal get a string
                // rather than null.
                if (this.msgString.ExpressionVal == null)
                    msgString.ExpressionVal = string.Empty;

                return this.msgString;
            }
            set
            {
                this.msgString = value;
                OnPropertyChanged("Message");
            }
        }

        
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilderExpression(MagicType.BLOB, Direction.Input)]
        [iBScreenBuilder(2, ControlType.ExpressionAssistor)]
        [XmlElement("MSGBLOB")]
        public iBExpression Blob
        {
            get
            {
                if (this.msgBLOB == null)
                {
                    msgBLOB = new iBExpression();
                    msgBLOB.Direction = "I";
                    // Same lazy creation as Message, but typed BLOB to match the screen builder
                    // attribute.
                    msgBLOB.ExpectedType = MagicType.BLOB;
                }

                if (this.msgBLOB.ExpressionVal == null)
                    msgBLOB.ExpressionVal = string.Empty;

                return this.msgBLOB;
            }
            set
            {
                this.msgBLOB = value;
                OnPropertyChanged("Blob");
            }
        }

        
        /// <summary>
        /// Plain text with no expression; it is serialized under its property name, BLOBExtn.
        /// </summary>
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilder(3, ControlType.TextBox)]
        [iBUtils(iBTool.TextSearch | iBTool.CrossReference, "txtBoxExtension")]        
        public string BLOBExtn
        {
            get { return this.blobExtn; }
            set { this.blobExtn = value;
                  OnPropertyChanged("BLOBExtn");
                }
        }

        #region IBuildable Members
    

        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return this.Build(dataProvider);
        }

        /// <summary>
        /// Message is resolved first; if it throws, Blob is skipped and the result is false. Both
        /// getters create missing expressions, so neither call runs on null.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            bool rVal = true;
            try
            {
                
                Message.setRuntimeExpression(dataProvider);
                Blob.setRuntimeExpression(dataProvider);
            }
            catch (Exception)
            {
                return false;
            }
            
            return rVal;
        }

        #endregion
    }
    #endregion
}
