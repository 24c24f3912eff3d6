/*
 * A database-column field that adds an error-logging flag and read-only storage details to a
 * simple field. When user data is restored from a saved field, the base copy runs first and then
 * only LogError is carried over.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.ExpressionAssistor;
using System.Drawing.Design;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using System.Windows;

namespace TorriMex.iBolt.MapperNS.Schemas.FieldNS
{
    public class FieldDataBase : SimpleField
    {
        public Boolean LogError
        {
            get;
            set;
        }
        
        public Boolean isDateTime
        {
            get;set;
        }

        [ReadOnly(true)]
        public string StorageSize { get; set; }
        [ReadOnly(true)]
        public string StoreNum { get; set; }

        public FieldDataBase()
        { }


        public override void GetUserData(Field Savedfield)
        {

            // Throws if the saved field is not a FieldDataBase.
            FieldDataBase dbField = (FieldDataBase)Savedfield;
            base.GetUserData(Savedfield);
            this.LogError = dbField.LogError;
        }
    }
}
