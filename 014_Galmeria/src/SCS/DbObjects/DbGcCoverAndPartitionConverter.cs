/*
 * Splits stored gutter supplement records into separate record types. ConvertToNewUnit turns each
 * DbScsGutterSupplement in the source into a partition, a straight cover or another cover unit.
 * The result is saved as a new object in the matching typed source and gets a copy of the property
 * grid image. Afterwards the whole source is cleared, including any objects that were not
 * supplements.
 */
using Galmeria.Data;

namespace Galmeria.SCS.DbObjects
{
	public class DbGcCoverAndPartitionConverter: IDbConverter
	{
        /// <summary>
        /// конвертер крышек и перегородок в отдельные типы
        /// </summary>
        /// <param name="dataTypedSource"></param>
        public void Convert(IDataTypedSource dataTypedSource)
        {
            // Target sources are looked up on first need and reused for later items.
            IDataTypedSource csrc = null;
            IDataTypedSource psrc = null;
            IDataTypedSource usrc = null;
            object newUnit;
            foreach (var item in dataTypedSource.DataObjects)
            {
                var extrItem = item.Object as DbScsGutterSupplement;
                if (extrItem == null)
                    continue;

                // A null result, for supplements that are neither cover nor partition, matches
                // none of the checks below and adds nothing.
                newUnit = extrItem.ConvertToNewUnit();

                // простой юнит
                if (newUnit is DbScsGcCoverUnit)
                {
                    if (usrc == null)
                        usrc = dataTypedSource.DataSource.DataTypedSources[typeof (DbScsGcCoverUnit)];
                    
                    
                    var unit = usrc.AddNewDataObject();
                    unit.SaveObject(newUnit);

                    // The image is copied only if the old one exists and the new path is still
                    // free, so an existing file at the new path is left as it is.
                    if (System.IO.File.Exists(item.PropertyGridImagePath)
                        && !System.IO.File.Exists(unit.PropertyGridImagePath))
                        System.IO.File.Copy(item.PropertyGridImagePath, unit.PropertyGridImagePath);

                }

                // прямая крышка
                if (newUnit is DbScsGutterCover)
                {
                    if (csrc == null)
                        csrc = dataTypedSource.DataSource.DataTypedSources[typeof (DbScsGutterCover)];


                    var cover = csrc.AddNewDataObject();
                    cover.SaveObject(newUnit);

                    if (System.IO.File.Exists(item.PropertyGridImagePath)
                        && !System.IO.File.Exists(cover.PropertyGridImagePath))
                        System.IO.File.Copy(item.PropertyGridImagePath, cover.PropertyGridImagePath);
                }

                // перегородка
                if (newUnit is DbScsGutterPartition)
                {
                    if (psrc == null)
                        psrc = dataTypedSource.DataSource.DataTypedSources[typeof (DbScsGutterPartition)];


                    var partition = psrc.AddNewDataObject();
                    partition.SaveObject(newUnit);

                    if (System.IO.File.Exists(item.PropertyGridImagePath)
                        && !System.IO.File.Exists(partition.PropertyGridImagePath))
                        System.IO.File.Copy(item.PropertyGridImagePath, partition.PropertyGridImagePath);
                }
                    
            }

            // Every original record is removed once the new ones are saved, so the source no
            // longer holds the combined type.
            dataTypedSource.Clear();
        }

        public int PriorityLevel => 0;

    }
}
