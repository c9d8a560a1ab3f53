/*
 * Creates AcadData objects by type. Create gets the managed object from the registered type name,
 * creates the matching backing object through a disposable wrapper to obtain its GlobalId, then
 * attaches and saves. CreateFromDb feeds the type of a selected database record into Create and
 * links the result to that record's DbId.
 */
#region

using Galmeria.Data;
using Galmeria.Kit;
using Galmeria.ModuleBase;

#endregion

namespace Galmeria.Acad
{
    public class DoCreatorService : CwComponent
    {
        public override int initialize()
        {
            var odp = new ObjDataProxy();
            odp.initialize();
            return base.initialize();
        }

        public AcadData CreateFromDb(System.Type selType)
        {
            var dbItem = ToolwareModule.DatabaseProxy.SelectDbObject(selType) as IDbObject;

            if (dbItem == null)
                return null;

            // The type comes from the selected record's ObjectType(), so it can differ from
            // selType.
            var item = Create(dbItem.ObjectType());
            if (item == null)
                return null;

            var ex = item as IDbIdProvider;

            // If the created item cannot carry a database id, it is deleted and null is returned.
            if(ex == null)
            {
                item.Delete();
                return null;
            }

            ex.DbId = dbItem.DbId;
            // This is a second save, so the DbId set above is stored. Create already saved once
            // after attaching.
            item.Save();
            
            return item;
        }

        public AcadData Create(System.Type objType)
        {
            var typeName = ToolwareModule.UgoTypes.GetTypeName(objType);
            var item = AcadNet.CreateByTypeName(typeName) as AcadData;
            if (item == null)
            {
                return null;
            }

            GlobalId globalId;
            // The wrapper is disposed before the item is attached. A result other than sOK returns
            // null, and the item created above is left unattached.
            using(var wr = ToolwareModule.AcadServices.WoFactory.NewWsDoWrapper())
            {
                if(ErrCode.sOK != wr.Create(typeName, null, null))
                    return null;

                globalId = wr.GlbId;
            }
            
            item.Attach(globalId);
            item.Save();
            return item;
        }

        public void Delete(GlobalId id)
        {
            using(var wr = ToolwareModule.AcadServices.WoFactory.NewWsDoWrapper())
            {
                wr.Delete(id);
            }
        }
    }
}
