using System;
using TorriMex.iBolt.NodeTypes.Flow;

namespace TorriMex.iBolt.Interfaces
{
    /// <summary>
    /// A hierarchy that hands out its project node (the repository editor factory finds the
    /// node of the item to open through it).
    /// </summary>
    public interface IRefThis
    {
        HierarchyNodeContainer GetObject();
    }

    /// <summary>
    /// An open editor told when a repository item (variable, ODS, PSS, converter, XML data type)
    /// changes in another editor (iBProjectNode.*_Change).
    /// </summary>
    public interface IVariable
    {
        void Variable_Change(Guid var, RepositoryType _varEnum, Enum verField, object mySelf, object myParent);
        void Variable_Delete(Guid var);
    }

    /// <summary>
    /// An open editor told when a UDS changes in another editor (iBProjectNode.UDS_Change).
    /// </summary>
    public interface IUds
    {
        void UDS_Change(Guid uds, Enum udsField, object mySelf);
        void UDS_Delete(Guid uds);
    }
}
