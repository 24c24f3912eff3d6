/*
 * Static helpers for the mapper: they fill the Visual Studio toolbox with one item per schema
 * kind, convert schema locations to and from the tree control's location enum, and classify schema
 * kinds and objects. They also hold process-wide mapper state and a list of XSD built-in type
 * names. CreateMapperToolBOX calls the private CreateMaaperTool once per schema kind, each time
 * passing it a new Schema instance for the toolbox item to wrap. The two location converters are
 * inverses of each other over the two defined values and throw on any other value.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using System.Data;
using TorriMex.iBolt.MapperNS.Schemas.FlatFileNS;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS;
using TorriMex.iBolt.MapperNS.Schemas.ODSNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.UDSNS;
using TorriMex.Common.Controls.MgTreeMapper.Models;
using MapperSchemaLogic = TorriMex.iBolt.NodeTypes.Mapper.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.XsdNS;
using TorriMex.iBolt.MapperNS.Schemas.TemplateNS;
using TorriMex.iBolt.NodeTypes.Mapper.Schemas.CallFlowNS;
using TorriMex.iBolt.NodeTypes.Mapper.ToolBox;
using TorriMex.iBolt.MapperNS.Schemas;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace TorriMex.iBolt.MapperNS
{
    public static class MapperDefines
    {
        #region	Properties

        /// <summary>
        /// Static, so the whole process shares one flag; it starts false.
        /// </summary>
        public static bool IsGenerateMode = false;
        /// <summary>
        /// Static slot holding one Schema at a time for all callers; null until something assigns
        /// it.
        /// </summary>
        public static Schema schemaDragged = null;
        #endregion
        #region	Delegates
        #endregion
        #region	Events
        #endregion
        #region	Public Methods

        /// <summary>
        /// Returns true only for XSD, IFC and Template; any other SchemaTypes value yields false.
        /// </summary>
        public static bool IsHyrarchyType(SchemaTypes _SchemaType)
        {
            if (_SchemaType == SchemaTypes.XSD || _SchemaType == SchemaTypes.IFC || _SchemaType == SchemaTypes.Template)
            {
                return true;
            }
            else
                return false;
        }

        public static bool IsFieldType(Object obj)
        {
            // The match is a substring test on the full type name, namespace included. Subclasses
            // such as ComplexField and FieldFlatFile therefore match, and so does any type in a
            // namespace containing FieldNS. A null obj throws NullReferenceException at GetType.
            bool ret = obj.GetType().FullName.Contains(typeof(TorriMex.iBolt.MapperNS.Schemas.FieldNS.Field).Name);
            return ret;
        }


        

        #endregion
        #region	Internal Methods
        #endregion
        #region	Private Methods

        /// <summary>
        /// Adds eight items in this order: FlatFile, Xsd, DataBase, ODS, Template, CallFlow,
        /// Variable, UDS. Each item gets its own new, empty schema. A failing AddItem throws inside
        /// CreateMaaperTool, which stops the sequence, so the kinds after it are not added.
        /// </summary>
        public static void CreateMapperToolBOX(IVsToolbox toolbox)
        {
            FlatFile flatFile = new FlatFile();
            CreateMaaperTool(toolbox, flatFile, "FlatFile");

            XSD xsd = new XSD();
            CreateMaaperTool(toolbox, xsd, "Xsd");
            
            DataBase dataBase = new DataBase();

            CreateMaaperTool(toolbox, dataBase, "DataBase");

            ODS ods = new ODS();
            CreateMaaperTool(toolbox, ods, "ODS");

            Template template = new Template();
            CreateMaaperTool(toolbox, template, "Template");

            CallFlow callFlow = new CallFlow();
            CreateMaaperTool(toolbox, callFlow, "CallFlow");

            Variable variable = new Variable();
            CreateMaaperTool(toolbox, variable, "Variable");

            UDS uds = new UDS();
            CreateMaaperTool(toolbox, uds, "UDS");
        }


        /// <summary>
        /// Maps Source to source and Destination to traget. Any other value, such as an undefined
        /// integer cast to the enum, throws ArgumentException with the value in the message.
        /// </summary>
        public static MgMapperTreeLocation ConvertLocation(SchemaLocation location)
        {
            switch (location)
            {
                case SchemaLocation.Source:
                    {
                        return MgMapperTreeLocation.source;
                    }
                case SchemaLocation.Destination:
                    {
                        return MgMapperTreeLocation.traget;
                    }
                default:
                    {
                        throw new ArgumentException("Unknown SchemaLocation:" + location);
                    }
            }
        }

        /// <summary>
        /// Exact inverse of ConvertLocation, so converting either defined member there and back
        /// returns the starting value.
        /// </summary>
        public static SchemaLocation ConvertLocationBack(MgMapperTreeLocation location)
        {
            switch (location)
            {
                case MgMapperTreeLocation.source:
                    {
                        return SchemaLocation.Source;
                    }
                case MgMapperTreeLocation.traget:
                    {
                        return SchemaLocation.Destination;
                    }
                default:
                    {
                        throw new ArgumentException("Unknown SchemaLocation:" + location);
                    }
            }
        }
        #endregion

        /// <summary>
        /// Wraps the schema in an IBMapperToolBox, stores it in an OLE data object keyed by that
        /// type, and registers it with the toolbox with the header as its display text.
        /// </summary>
        private static void CreateMaaperTool(IVsToolbox toolbox,Schema schema,string header)
        {
             Microsoft.VisualStudio.Shell.OleDataObject outData = new Microsoft.VisualStudio.Shell.OleDataObject();

             IBMapperToolBox toolboxItem = new IBMapperToolBox(schema);

             // Set the toolbox item we created as data in the data object.
             outData.SetData(typeof(IBMapperToolBox), toolboxItem);

             // Create an array of TBXITEMINFO structures as required by AddItems.
             TBXITEMINFO[] TBXItemInfo = new TBXITEMINFO[1];

             // Set the properties on the TBXITEMINFO structure.
             TBXItemInfo[0].bstrText = header;
             // TBXIF_DONTPERSIST tells the toolbox not to save the item between sessions, so the
             // items exist only after CreateMapperToolBOX has run in the current session.
             TBXItemInfo[0].dwFlags = (uint)__TBXITEMINFOFLAGS.TBXIF_DONTPERSIST;
             // Call AddItem on the toolbox automation object using the data that we passed in.
             ErrorHandler.ThrowOnFailure(toolbox.AddItem((Microsoft.VisualStudio.OLE.Interop.IDataObject)outData, TBXItemInfo, "group.Name"));    

        }

        /// <summary>
        /// Every name has a comma on both sides, including the first and the last. A search for a
        /// comma-wrapped name such as ",date," therefore matches only that entry and not
        /// ",dateTime,". Both "Token" and "token" appear.
        /// </summary>
        public static string XsdTypes = ",string,boolean,float,double,decimal,duration,dateTime,time,date,gYearMonth,gYear,gMonthDay,gDay,gMonth,hexBinary,base64Binary,anyURI,QName,NOTATION,normalizedString,Token,language,IDREFS,ENTITIES,NMTOKEN,NMTOKENS,Name,NCName,ID,IDREF,ENTITY,integer,nonPositiveInteger,negativeInteger,long,int,short,byte,nonNegativeInteger,unsignedLong,unsignedInt,unsignedShort,unsignedByte,positiveInteger,anyType,anySimpleType,token,";
    }
}
