using System;
using System.Collections.Generic;
using TorriMex.iBolt.MapperNS.Schemas;
using ibDataMapperGenerate.Classes.CreateUniPaas;

namespace TorriMex.iBolt.MapperNS
{
    /// <summary>
    /// represent a logical combinition of two or more mappers
    /// May represents input and output mappers
    /// </summary>
    public class MapperCollection
    {
        /// <summary>
        /// The mappers are kept in the order they were added. MapperList returns a copy, so changes
        /// to that array do not reach the collection.
        /// </summary>
        private List<Mapper> mappers = new List<Mapper>();
        
        public MapperCollection():this(String.Empty){}

        public MapperCollection(string collectionName)
        { Name = collectionName; }

		public string Name { get; set; }

		public Mapper[] MapperList { get { return mappers.ToArray(); } }
		
		/// <summary>
		/// Duplicates and null are accepted without checks.
		/// </summary>
		public void Add(Mapper mapper) { mappers.Add(mapper);}
    }
}
