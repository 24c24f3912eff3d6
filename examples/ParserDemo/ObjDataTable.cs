using System.Collections.Generic;
using System.Linq;

namespace iBoltParser.Host
{
    /// <summary>
    /// Host lookup behind Parser.OnRequestObjData: a small table of variables and objects, each
    /// answered as {ID, Name, GUID, MagicType}. byIndication 0 looks up by name, 1 by GUID (variable
    /// GUIDs arrive quoted). Like the studio's handler, a miss gives four empty strings.
    /// </summary>
    public class ObjDataTable
    {
        private readonly List<string[]> _rows = new List<string[]>();

        public static ObjDataTable Sample()
        {
            var table = new ObjDataTable();
            table.Add(Globals.Repository.FlowVariables, "1", "F.Total", "GUID-F_Total", "N");
            table.Add(Globals.Repository.ContextVariable, "2", "C.Customer", "GUID-C_Customer", "A");
            table.Add(Globals.Repository.GlobalVariable, "3", "G.Today", "GUID-G_Today", "D");
            table.Add(Globals.Repository.ODS, "4", "ODS.Orders", "GUID-ODS_Orders", "A");
            return table;
        }

        public void Add(Globals.Repository repository, string id, string name, string guid, string magicType)
        {
            _rows.Add(new string[] { ((int)repository).ToString(), id, name, guid, magicType });
        }

        public string[] Lookup(string objNameGUID, int byIndication, int repositoryType, int convertType, bool isBatchProcess)
        {
            string key = byIndication == 1 ? objNameGUID.Trim('\'') : objNameGUID;
            string[] row = _rows.FirstOrDefault(r => r[0] == repositoryType.ToString() && r[byIndication == 1 ? 3 : 2] == key);
            return row == null ? new string[] { "", "", "", "" } : row.Skip(1).ToArray();
        }
    }
}
