/*
 * A field that relates an owner object to objects of RelationType. GetData reads the related
 * objects for an owner as a list, and SetData assigns a list for an owner.
 */
using System.Collections.Generic;

namespace Galmeria.Data
{
    public interface IDataFieldRelation:IDataField
    {
        IDataType RelationType { get; set; }
        System.Collections.Generic.IList<IDataObject> GetData(IDataObject owner);

        void SetData(IDataObject owner, System.Collections.Generic.IList<IDataObject> value);
    }
}
