/*
 * Shared drawing-model types: an attribute describing a UGO property's DF_Type, default value and
 * kind, a paper settings struct, and an ObjectId wrapper whose zero value means null.
 */
using System;
using Galmeria.Studio;


namespace Galmeria.Acad
{   
	[System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false)]
	public class UgoPropertyAttribute : Attribute
    {
        DF_Type _Type;
        Type _ItemType;
        /// <summary>
        /// Starts as Type.Missing rather than null, so a default explicitly set to null stays
        /// distinguishable from no default.
        /// </summary>
        object _DefValue=System.Type.Missing;
        public DF_Type Type { get { return _Type; } set { _Type = value; } }
        public object DefValue { get { return _DefValue; } set { _DefValue = value; } }
    
        PropertyType _prpType = PropertyType.Primetive;
        public PropertyType PrpType { get { return _prpType; } set { _prpType = value; } }

		public UgoPropertyAttribute():base()
		{
		}
		public System.Type ItemType { get{ return _ItemType;}set{ _ItemType = value;} } // use for Reference list
	} 

	public struct PaperData
	{
		public int PaperId { get; set;}
		public int OldPaperId { get; set;}
		public double AcadUnit {get;set;}
		public double PaperScale { get; set; }
		public double PaperH { get; set; }
		public double PaperW { get; set; }
		public string PaperName { get; set; }
		public int PaperViewId { get; set; }
	}

	public struct ObjectId
    {
        public long objId;
        public bool IsNull
        {
            get
            {
                // Zero is the null id, so a default-constructed ObjectId, including the one
                // returned by Null, reports IsNull as true.
                if (objId == 0)
                    return true;
                return false;
            }
        }
        public static ObjectId Null
        {
            get {
                ObjectId nullObj = new ObjectId();
                return nullObj;
            }
        }
    }
}
