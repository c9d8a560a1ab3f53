namespace Galmeria.Data
{
    /// <summary>
    /// A plain value field; MaxLength and Main mirror the primitive attribute.
    /// </summary>
    public interface IDataFieldPrimitive : IDataField
    {
        bool Main { get; set; }
        int MaxLength { get; set; }

		/// <summary>
		/// Признак того , что данное поле является главной картинкой для объекта,
		/// и нужно показывать ее в первую очередь в списке картинок.
		/// </summary>
		bool MainImage { get; set; }

        /// <summary>
        /// Признак того, что данное поле должно догружаться по одному конкретному значению 
        /// только в случае обращения к нему. По умолчанию происходит загрузка всех полей объекта.
        /// </summary>
        bool IsLazyLoad { get; set; }

    }
}
