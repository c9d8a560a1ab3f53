/*
 * Returns the bank's global ids for an object type: an empty array for a null type, and null when
 * the type lookup throws or gives a negative id. The bank is loaded before it is read.
 */
using System;
using Galmeria.Acad;
using static Galmeria.Acad.ToolwareModule;
using Galmeria.ModuleBase;

namespace Galmeria.CAE
{
    public class CaeCollAttachProvider : CwComponent
    {
        public GlobalId[] GetColl(Type type)
        {
            int typeId = -1;
            if (type == null)
            {
                return new GlobalId[0];
            }
            try
            {
                typeId = UgoTypes.GetTypeId(type);
            }
            catch (Exception)
            {
                return null;
            }
            if (typeId < 0)
            {
                return null;
            }

            AcadServices.Bank.loadBank();
            GlobalId[] idColl = AcadServices.Bank.getBankColl(typeId);
            return idColl;
        }
    }
}
