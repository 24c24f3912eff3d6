/*
 * FlatFileData is the XML-serialized state behind a FlatFile schema. Enum settings go through
 * string shadow properties that XmlSerializer reads and writes. The line list is written as
 * FF_Lines containing FF_Line items. OnDataChanged notifies listeners such as FlatFile when the
 * private raiser runs.
 */
using System;
using System.Collections.ObjectModel;
using TorriMex.iBolt.Classes;
using System.ComponentModel;

namespace TorriMex.iBolt.MapperNS.Schemas.FlatFileNS
{
    [Serializable()]
    [System.Xml.Serialization.XmlInclude(typeof(FlatFileLine))]
    public class FlatFileData
    {
        public String ExampleFile { get; set; }

        public bool isUnicode { get; set; }

        public bool isAppend { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DataDestination DataDestination;

        /// <summary>
        /// Writes the enum's ToString() and reads it back with Enum.Parse. A name that is not a
        /// member throws ArgumentException, and a null value throws ArgumentNullException.
        /// </summary>
        [System.Xml.Serialization.XmlElement("DataDestination")]
       public string _DataDestination
        {
            get { return DataDestination.ToString(); }
            set { DataDestination = (DataDestination)Enum.Parse(typeof(DataDestination), value); }
        }
        

        [System.Xml.Serialization.XmlIgnore]
        public Delimited_Positional Delimited_Posi { get; set; }

        [System.Xml.Serialization.XmlElement("Delimited_Posi")]
        [System.ComponentModel.Browsable(false)]
        public string _Delimited_Posi
        {
            get { return Delimited_Posi.ToString(); }
            // Accepts "P" and "D" as short forms; for example, "P" is parsed as Positional. Any
            // other text goes to Enum.Parse unchanged. The getter writes ToString(), so the short
            // forms are only ever read, never written.
            set { Delimited_Posi = (Delimited_Positional)Enum.Parse(typeof(Delimited_Positional), value == "P" ? "Positional" : value == "D" ? "Delimited" : value); }
        }
         
        /// <summary>
        /// Hold the Data destination in Expression Type,to be dynamic
        /// </summary>
        public iBExpression DataExp = new iBExpression(); 

        public string Delimeter { get; set; }

        public bool IncludeDelimterInData { get; set; }

        public string RecordDelimter { get; set; }

        public bool CreateTitles { get; set; }

        [System.Xml.Serialization.XmlArrayItem("FF_Line")]
        [System.ComponentModel.Browsable(true)]
        [System.Xml.Serialization.XmlArray("FF_Lines")]
        public ObservableCollection<FlatFileLine> FflatFileLineList = new ObservableCollection<FlatFileLine>();

        public event DataChanged OnDataChanged;
        public delegate void DataChanged();

        private void FlatFileLineList_OnCollectionChanged()
        {
            // The null check lets the event be raised with no subscribers without throwing.
            if (OnDataChanged != null)
            {
                OnDataChanged();
            }
        }

        
    }
}
