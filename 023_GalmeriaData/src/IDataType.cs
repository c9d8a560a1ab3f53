/*
 * Declares the contract for describing a data type: its owning assembly, its fields grouped by
 * kind, visibility, merge and obsolete flags, Excel header rows, and menu-provider and initializer
 * types held as System.Type values. A separate pre-filter contract judges each database object on
 * its own. The collection contract adds lookup of a data type by CLR Type.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Data
{
    public interface IDataType : IItemType
    {
        IDataAssembly DataAssembly { get; }

        IDataFieldCollection DataFields { get; }

        IItemCollection<IDataFieldPrimitive> DataFieldsPrimitive { get; }

        IItemCollection<IDataFieldChildren> DataFieldsChildren { get; }

        IItemCollection<IDataFieldParent> DataFieldsParent { get; }

        IItemCollection<IDataFieldList> DataFieldsList { get; }

        IItemCollection<IDataFieldFileReference> DataFieldsFileReference { get; }

        bool Visible { get; set; }

        bool IsMergeCategory { get; set; }

        List<IRow> GetExcelHeader();

        Type MenuProvider { get; set; }

        bool IsObsolete { get; set; }

        Type Initializator { get; set; }

        IDataTypePreFilter PreFilter { get; }
    }

    public interface IDataTypePreFilter
    {
        /// <summary>
        /// Returns a yes-or-no verdict for one database object passed as a plain object.
        /// </summary>
        bool DataTypeFilter(object dbObj);
    }

    public interface IDataTypeCollection : IItemCollection<IDataType>, IList<IDataType>, ICollection<IDataType>, IEnumerable<IDataType>
    {
        IDataType this[Type type] { get; }
    }
}
