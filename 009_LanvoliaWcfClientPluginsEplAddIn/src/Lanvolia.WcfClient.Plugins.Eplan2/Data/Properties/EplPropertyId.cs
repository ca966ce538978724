namespace Lanvolia.WcfClient.Plugins.Eplan2.Data.Properties
{
	///<summary>
	/// ID and index of a property (for reading/writing)
	///</summary>
    public class EplPropertyId
    {
        public const int FreePropertyId = 22147;
        
		///<summary>
		/// Creates read-only property
		///</summary>
        public EplPropertyId(int id)
        {
            ReadId = id;
        }

		///<summary>
		/// Creates read-only property
		///</summary>
        public EplPropertyId(int id, int? index)
        {
            ReadId = id;
            ReadIndex = index;
        }

		///<summary>
		/// Creates writable property
		///</summary>
        public EplPropertyId(int id, int? index, int id2, int? index2)
        {
            // Only this constructor sets a write id; the other two leave _writeId null, so WriteId
            // is 0 and IsWritable is false.
            ReadId = id;
            ReadIndex = index;
            _writeId = id2;
            WriteIndex = index2;
        }
        
		///<summary>Property id used for reading</summary>
		public int ReadId { get; private set; }

		///<summary>Property index used for reading (null if not used)</summary>
		public int? ReadIndex { get; private set; }

		///<summary>Property id used for writing</summary>
		public int WriteId { get { return _writeId ?? 0; } }
        private readonly int? _writeId;
        
		///<summary>Property index used for writing (null if not used)</summary>
		public int? WriteIndex { get; private set; }

		///<summary> Determines whether the property is writable</summary>
		public bool IsWritable { get { return WriteId > 0; } }
    	
        public override string ToString()
    	{
    		// Example: read 10000 with index 2 and write 20031 without index gives "10000:2
    		// [20031]". A write id of 0 is still printed although IsWritable is false.
    		var res = string.Format(ReadIndex.HasValue ? "{0}:{1}" : "{0}", ReadId, ReadIndex);
    		if(_writeId.HasValue)
				res += string.Format(WriteIndex.HasValue ? " [{0}:{1}]" : " [{0}]",_writeId, WriteIndex);
			return res;
    	}
    }
}
