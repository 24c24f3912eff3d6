/*
 * Holds a list of expression nodes built from a field and looks them up by GUID or by display
 * name. GetNodeInfo is virtual so generation code can replace the lookup. The base version returns
 * "", displayName, uniqeIdentifire and fieldType for the first match, or four empty strings when
 * nothing matches or the list is empty.
 */
using System.Collections.Generic;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;

namespace TorriMex.iBolt.NodeTypes.Mapper.Expressions
{
    public class MapperExpressionManager
    {
        private List<ExpressionStruct> nodesList = new List<ExpressionStruct>();

        public MapperExpressionManager()
        {
        }

        public MapperExpressionManager(Field field)
        {
            nodesList = BuildExpressionStructList.getExpressionFieldList(field);
        }

        public List<ExpressionStruct> NodesList
        {
            get { return nodesList; }
        }

        public virtual string[] GetNodeInfo(string findWhat, bool byGUID)
        {
            string[] ret = new string[] { "", "", "", "" };

            foreach (ExpressionStruct node in nodesList)
            {
                string key = byGUID ? node.uniqeIdentifire : node.displayName;
                if (findWhat == key)
                {
                    ret = new string[] { "", node.displayName, node.uniqeIdentifire, node.fieldType.ToString() };
                    break;
                }
            }
            return ret;
        }
    }
}
