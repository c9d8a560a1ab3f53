/*
 * Static factory: CreateDataModel makes a new DataModel, and CreateDataBase wraps a given model in
 * a DataBase.
 */
namespace Galmeria.Data
{
	/// <summary>
	/// DataModelCreator
	/// </summary>
	public class DataModelCreator
	{
        private DataModelCreator()
        {
        }
        
        public static IDataModel CreateDataModel()
        {
            return new DataModel();
        }

        /// <summary>
        /// The model goes through an as-cast, so an IDataModel that is not a DataModel reaches the
        /// DataBase constructor as null.
        /// </summary>
        public static IDataBase CreateDataBase( IDataModel dataModel )
        {
            return new DataBase( dataModel as DataModel );
        }
	}
}
