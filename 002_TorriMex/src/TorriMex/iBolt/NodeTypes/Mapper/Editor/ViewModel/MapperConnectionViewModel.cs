/*
 * A view model for one mapper connection that holds its type, source item and destination item.
 */
using System;
using TorriMex.Common.Controls.MgTreeMapper.Models;

namespace TorriMex.iBolt.NodeTypes.Mapper.Editor.ViewModel
{
    public class MapperConnectionViewModel : IMgMapperConnection
    {
        public MgMapperConnectionType Type { get; private set; }
        public IMgMapperItem Source { get; private set; }
        public IMgMapperItem Destination { get; private set; }
        public void Delete()
        { }
        /// <summary>
        /// The arguments are stored as given, with no null checks, and the private setters keep
        /// them fixed afterwards.
        /// </summary>
        public MapperConnectionViewModel(MgMapperConnectionType type, IMgMapperItem source, IMgMapperItem destination)
        {
            this.Type = type;
            this.Source = source;
            this.Destination = destination;
        }
    
    }
}
