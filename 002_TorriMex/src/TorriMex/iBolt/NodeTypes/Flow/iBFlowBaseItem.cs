/*
 * A repository item for flows that also carries a BP ID, set once in the constructor and exposed
 * read-only.
 */
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.NodeTypes.Flow
{
    public class iBFlowBaseItem : RepositoryBaseItem
    {
        private int bpID;
        public int BPID
        {
            get { return this.bpID; }
        }

        public iBFlowBaseItem(double id, string name, int bpID )
        {
            this.ID = id;
            this.Name = name;
            this.bpID = bpID;
        }

    }
}
