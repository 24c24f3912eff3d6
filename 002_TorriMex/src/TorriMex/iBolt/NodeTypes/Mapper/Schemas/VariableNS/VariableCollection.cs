/*
 * Typed list of VariableItem entries on top of CollectionBase; Add and Remove go through its inner
 * List, and the indexer casts each entry back.
 */
using System.Collections.Generic;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.VariableNS
{
    public class VariableCollection : System.Collections.CollectionBase
    {
        public void Add(VariableItem varItem)
        {
            List.Add(varItem);
        }

        public void Remove(VariableItem varItem)
        {
            List.Remove(varItem);
        }

        public VariableItem this[int index]
        {
            get
            {
                return (VariableItem)List[index];
            }
        }
    }

}
