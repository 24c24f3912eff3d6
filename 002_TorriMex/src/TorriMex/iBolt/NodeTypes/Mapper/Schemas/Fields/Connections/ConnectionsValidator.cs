/*
 * Decides whether mapper connections between fields may be added, deleted or dragged, and prunes
 * invalid ones from a whole collection. Every public entry point that consults existing links
 * first stores its collection in the static ConnectionsTocheck, which the private helpers read.
 * The helpers therefore depend on whichever collection the last such call stored. A new connection
 * passes getAmbiguities first. A link between two non-complex fields then goes through
 * ValidSimpleToSimple, which compares complex ancestors on both sides and may propose an extra
 * connection through the out parameter. Fields whose nodeType is SourceField are treated as
 * ComplexField throughout.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS.Schemas;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.Fields.Connections
{
    public static class ConnectionsValidator
    {
        private static Connections ConnectionsTocheck;

        /// <summary>
        /// Returns false as soon as any connection of the field, or of any descendant reached
        /// through arrayFieldsSons, fails ValidSimpleToSimple. An AutoMap result counts as a
        /// failure too, because only OK passes.
        /// </summary>
        static private Boolean isAllChieldHaveAnotherParent(Field Ffield)
        {

            foreach (var con in ConnectionsTocheck.GetConnections(Ffield))
            {
                ConnectionErrors cenum;
                Connection AutoMNConnection;
                cenum = ValidSimpleToSimple(con, out AutoMNConnection);
                if (cenum != ConnectionErrors.OK)
                    return false;
            }
            foreach (Field f in Ffield.arrayFieldsSons)
            {
                if (!isAllChieldHaveAnotherParent(f))
                    return false;

            }
            return true;
        }

        /// <summary>
        /// Only a destination whose nodeType is SourceField needs checking; other destinations can
        /// always be unlinked. The connection is removed for the check and then added back, so it
        /// ends up at the end of the observable list and each step raises CollectionChanged.
        /// </summary>
        public static bool CanDeleteConnetion(Connections connectionsToCheck, Connection connection)
        {
            ConnectionsTocheck = connectionsToCheck;
            Boolean res = false;
            Field RelatedField = connection.DestinationField; 
            if (RelatedField.nodeType == MapperNS.NodeType.SourceField)
            {

                ConnectionsTocheck.Remove(connection);

                if (isAllChieldHaveAnotherParent(RelatedField))
                    res = true;
                else
                    res = false;

                ConnectionsTocheck.Add(connection);

            }
            else
                res = true;
            return res;
        }

        /// <summary>
        /// Validates that the connection can be added 
        /// to the collection by type of the source and destination fields
        /// </summary>
        /// <param name="connection">the connection to check</param>
        /// <returns>The error status if any</returns>
        public static ConnectionErrors CanAddConnection(Connections connectionsToCheck, Connection connection, out Connection AutoMapNeeded)
        {
            ConnectionErrors connectionStatus;


            ConnectionsTocheck = connectionsToCheck;
            AutoMapNeeded = null;

            connectionStatus = ConnectionErrors.OK;
            // In generate mode every connection is accepted without any checks.
            if (!MapperDefines.IsGenerateMode)
                connectionStatus = ValidNewConnection(connection, out AutoMapNeeded);

            return connectionStatus;
        }
    
        /// <summary>
        /// Non-complex fields can always be dragged. A complex field can be dragged only when
        /// isMulty is set; otherwise the result is Source_Complex_Single.
        /// </summary>
        public static ConnectionErrors CanDrag(Field sourceField)
        {
            if (sourceField.nodeType != NodeType.SourceField)
                return ConnectionErrors.OK;
            else
            {
                ComplexField sCF = (ComplexField)sourceField;
                if (sCF.isMulty == true)
                    return ConnectionErrors.OK;
                else
                    return ConnectionErrors.Source_Complex_Single;
            }
        
        }

        /// <summary>
        /// Walks from the field itself up through parentField and returns the first complex field
        /// that already has a connection, or null if none has.
        /// </summary>
        static private Field getParentMapped(Field _Field)
        {
            if (_Field == null)
                return null;
            if (_Field.nodeType == MapperNS.NodeType.SourceField)
            {
                ComplexField cF = (ComplexField)_Field;
                if (ConnectionsTocheck.GetConnections(cF).Count() > 0)
                    return _Field;
            }

            return getParentMapped(_Field.parentField);
        }
        /// <summary>
        /// Same upward walk, but stops at the first complex field with isMulty set; returns null if
        /// none is found.
        /// </summary>
        static private Field getParentMulty(Field _Field)
        {
            if (_Field == null)
                return null;
            if (_Field.nodeType == MapperNS.NodeType.SourceField)
            {
                ComplexField cF = (ComplexField)_Field;
                if (cF.isMulty == true)
                    return _Field;
            }

            return getParentMulty(_Field.parentField);
        }
        /// <summary>
        /// Stops at the first complex field that is multi or connected. Unlike the two walks above,
        /// it never returns null for a non-null start: it falls back to the topmost ancestor. A
        /// null argument throws.
        /// </summary>
        static private Field reqGetParentMulty(Field _Field)
        {
           
                if (_Field.nodeType == MapperNS.NodeType.SourceField)
                {
                    ComplexField cF = (ComplexField)_Field;
                    if (cF.isMulty == true)
                        return _Field;
                    else
                        if (ConnectionsTocheck.GetConnections(cF).Count() > 0)
                            return _Field;
                    
                }

                if (_Field.parentField != null)
                    return reqGetParentMulty(_Field.parentField);
                else
                    return _Field;



            
        }


        /// <summary>
        /// Example: destination D sits under complex B, which is mapped from source complex S. For
        /// a source field under S, reqGetParentMulty ends at S, the climb starts from S and matches
        /// it at once, and the result is OK.
        /// </summary>
        static private ConnectionErrors ValidSimpleToSimple(Connection connection, out Connection AutoMapNeeded)
        {     
            Field TopMappedParentSource = null , MultyParent = null , TopMappedParentDest = null;
            AutoMapNeeded = null;
            TopMappedParentDest = getParentMapped(connection.DestinationField);
            if (TopMappedParentDest == null)
            {
                // The destination has no mapped complex ancestor, so the method proposes linking
                // the source's anchor to the destination's nearest multi ancestor, which may be
                // null.
                MultyParent = getParentMulty(connection.DestinationField);
                TopMappedParentSource = reqGetParentMulty(connection.SourceField);
                AutoMapNeeded = new Connection(TopMappedParentSource, MultyParent);
                return ConnectionErrors.AutoMap;
            }

          
            // ElementAt(0) always finds an element, because getParentMapped returns only fields
            // with at least one connection. Only the first link of that ancestor is considered.
            Field TopMappedParentDeststination = ConnectionsTocheck.GetConnections(TopMappedParentDest).ElementAt(0).SourceField;

            TopMappedParentSource = reqGetParentMulty(connection.SourceField);

            // Climbs from the source mapped to the destination anchor. A match means the new
            // source's anchor is that field or one of its ancestors.
            while (TopMappedParentDeststination != TopMappedParentSource && TopMappedParentDeststination != null)
            {
                TopMappedParentDeststination = TopMappedParentDeststination.parentField;
            }

            if (TopMappedParentDeststination == TopMappedParentSource)
            {
                return (ConnectionErrors.OK);
            }
            else
            {
                 MultyParent = getParentMulty(connection.DestinationField);


                 Field Checker = MultyParent;

                 // The destination's multi ancestor must be TopMappedParentDest or lie below it. A
                 // null MultyParent also ends here as illigal_Parent.
                 while (Checker != null && Checker != TopMappedParentDest)
                 {
                     Checker = Checker.parentField;
                 }
                 if (Checker == null)
                 {
                     return ConnectionErrors.illigal_Parent;
                 }
                



                TopMappedParentSource = reqGetParentMulty(connection.SourceField);
                // Work Around 
                if (TopMappedParentSource != null && ConnectionsTocheck.GetConnections(MultyParent).Count() == 0)
                {
                    // An unmapped multi ancestor inside the mapped one gets an automatic link from
                    // the source anchor instead of a rejection.
                    AutoMapNeeded = new Connection(TopMappedParentSource, MultyParent);

                    return ConnectionErrors.AutoMap;
                }//End Work Around

                return ConnectionErrors.illigal_Parent;
            }

        }

        /// <summary>
        /// Check if the new connection is valid 
        /// </summary>
        /// <param name="connection"> the new connection between the fields</param>
        /// <returns></returns>
        static private ConnectionErrors ValidNewConnection(Connection connection, out Connection AutoMapNeeded)
        {
            AutoMapNeeded = null;
            // Kind mismatches and the complex-to-complex rules are checked first. A complex pair
            // that passes them needs no further test.
            ConnectionErrors connectionStatus = getAmbiguities(connection);

            if (connectionStatus != ConnectionErrors.OK)
                return connectionStatus;

            // Only links where neither side is complex reach the ancestor check.
            if (connection.SourceField.nodeType != MapperNS.NodeType.SourceField && (connection.DestinationField.nodeType != MapperNS.NodeType.SourceField))
            {
                return ValidSimpleToSimple(connection, out AutoMapNeeded);
            }

            return ConnectionErrors.OK;
        }

        /// <summary>
        /// Rejects mixing complex and non-complex fields. For two complex fields, the source must
        /// be multi and the destination must have no existing connection, so this check lets a
        /// complex destination receive only one link.
        /// </summary>
        static private ConnectionErrors getAmbiguities(Connection connection)
        {
            if ((connection.SourceField.nodeType == MapperNS.NodeType.SourceField) &&
                (connection.DestinationField.nodeType != MapperNS.NodeType.SourceField))
            {
                return ConnectionErrors.Complex_To_Simple;
            }

            if ((connection.SourceField.nodeType != MapperNS.NodeType.SourceField) &&
                (connection.DestinationField.nodeType == MapperNS.NodeType.SourceField))
            {

                return ConnectionErrors.Simple_To_Complex;
            }

            if ((connection.SourceField.nodeType == MapperNS.NodeType.SourceField) &&
                (connection.DestinationField.nodeType == MapperNS.NodeType.SourceField))
            {
                // read ENX
                ComplexField SFld = (ComplexField)connection.SourceField;

                if (SFld.isMulty == false)
                {
                    return ConnectionErrors.Source_Complex_Single;
                }
                // write ENX
                if ((ConnectionsTocheck.GetConnections(connection.DestinationField)).Length > 0)
                {
                    return ConnectionErrors.Destination_Complex_Exist;
                }
            }

            return ConnectionErrors.OK;

        }


        /// <summary>
        /// Changes the given collection in place. Each pass re-checks every connection as if it
        /// were newly added to the others; failing ones stay removed and are listed in
        /// errorConnections. A removal can invalidate links that relied on it, so any failure
        /// triggers another full pass. Returns true when anything was removed.
        /// </summary>
        static public bool ValidateAllConnections(Connections connectionsToCheck, out List<Connection> errorConnections, out List<Connection> validConnections)
        {
            ConnectionsTocheck = connectionsToCheck;
            errorConnections = new List<Connection>();
            Connections ReffConnections;
            Connection AutoMapNeeded = new Connection(); //will be empty anyway..

            Boolean someErrors = false;
            var needRecheck = true;
            while (needRecheck)
            {
                // Iterates a fresh copy, because the live collection is changed inside the loop.
                ReffConnections = new Connections(ConnectionsTocheck);
                needRecheck = false;
                foreach (Connection con in ReffConnections)
                {
                    ConnectionsTocheck.Remove(con);
                    ConnectionErrors cenum = ConnectionsValidator.CanAddConnection(connectionsToCheck, con, out AutoMapNeeded);
                    if (cenum != ConnectionErrors.OK)
                    {
                        errorConnections.Add(con);
                        needRecheck = true;
                        someErrors = true;
                    }
                    else
                    {
                        // A connection that passes is added back, at the end of the collection.
                        ConnectionsTocheck.Add(con);
                    }
                }
            }
           
            validConnections = ConnectionsTocheck.AllConnections.ToList();
            return someErrors;

        }

    }
}
