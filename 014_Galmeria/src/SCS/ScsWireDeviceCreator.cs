/*
 * Hooks the object factory's ObjectCreated event at initialize and attaches slave children to
 * objects as they are created. A vertical cable object gets an ScsCableOut and/or an ScsCableSlave
 * according to its flags and is saved. A fider object that is not a sub-fider object gets an
 * ElFiderSlave and is saved, and a section object gets an ElSectionSlave. The checks are
 * independent, so one object can receive several slaves.
 */
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Electrica;
using Galmeria.ModuleBase;
using Galmeria.Platform;
using System;
using System.Windows.Forms;

namespace Galmeria.SCS
{
	public class ScsWireDeviceCreator : CwComponent 
	{
		public override int initialize()
		{
			ToolwareModule.ObjFactory.ObjectCreated += new EventHandler(OnCreateDevice);
			
			return base.initialize();
		}

		private void OnCreateDevice(object sender, EventArgs arg)
		{
			ObjectArg objArg = arg as ObjectArg;
			// Events without an ObjectArg or without an object are ignored.
			if (objArg == null) return;
			object createdObject = objArg.ArgObject;
			if (createdObject == null) return;

			if(createdObject is ScsVerticalCableObject)
			{
				CreateCableObject(createdObject as ScsVerticalCableObject);	
			}
		    // These run for every created object, cables included, and each one decides for
		    // itself.
		    AddFiderSlave(createdObject);
            AddSectionSlave(createdObject);
		}

		private void CreateCableObject(ScsVerticalCableObject cableObj)
		{
			if(cableObj.IsSingleOut)
			{
				ScsCableOut cableOut = ToolwareModule.DoCreator.Create(typeof (ScsCableOut)) as ScsCableOut;
				cableObj.AddChild(cableOut);
			}
			if(cableObj.IsSingleSlave)
			{
				ScsCableSlave cableSlave = ToolwareModule.DoCreator.Create(typeof(ScsCableSlave)) as ScsCableSlave;
				cableObj.AddChild(cableSlave);
			}

			// The object is saved once, after both optional children are added.
			cableObj.Save();
		}

        /// <summary>
        /// Добавляет к создаваемому объекту ведомого "Запитки"
        /// </summary>
        /// <param name="obj"></param>
	    private void AddFiderSlave(object obj)
	    {
            // The sub-fider check comes first, so such objects get no fider slave even when they
            // also implement IFiderObject.
            if (obj is ICaeSubFiderObjects) //Подчиненные фидерам объекты не должны быть ведущими
                return;
            AcadObject acadObj = obj as AcadObject;
            if (acadObj == null)
                return;
            if (acadObj is IFiderObject)
            {
                ElFiderSlave fiderSlave = ToolwareModule.DoCreator.Create(typeof (ElFiderSlave)) as ElFiderSlave;
                acadObj.AddChild(fiderSlave);
                acadObj.Save();
            }
	    }

        /// <summary>
        /// Добавляет к создаваемому объекту ведомого "Секция В"
        /// </summary>
        /// <param name="obj"></param>
	    private void AddSectionSlave(object obj)
	    {
            if (obj is ISectionObject)
            {
                AcadObject acadObj = obj as AcadObject;
                ElSectionSlave sectionSlave = ToolwareModule.DoCreator.Create(typeof(ElSectionSlave)) as ElSectionSlave;
                acadObj.AddChild(sectionSlave);
            }
	    }
	}
}
