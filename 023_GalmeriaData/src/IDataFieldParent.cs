namespace Galmeria.Data
{
    /// <summary>
    /// A relation to a single parent object, read and written for a given owner.
    /// </summary>
    public interface IDataFieldParent:IDataFieldRelation
    {
        IDataObject GetParentData(IDataObject owner);
        void SetParentData(IDataObject owner, IDataObject value);
        bool HasOwnFilter { get; set;}

		/// <summary>
		/// Признак того , что данное поле является главной картинкой для объекта,
		/// и нужно показывать ее в первую очередь в списке картинок.
		/// </summary>
		bool MainImage { get; set; }
    }
}
