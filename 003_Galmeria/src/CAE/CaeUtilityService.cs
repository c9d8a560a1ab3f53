/*
 * Hooks three StructureComposeControl events, and creates or removes utility units and utility
 * sets on drawing objects. To add a unit, the database proxy picks a record from the tables for
 * the set's utility types. AddUtilityUnit then creates an AcadUtilityUnit, adds it to the net,
 * makes it a child of the set, binds it to that record and saves the net's modified objects. When
 * the owner's paperId is positive, creation runs after setDataBase and pairs with remDataBase in a
 * finally block, so that call still happens if creation throws. Removal asks for confirmation, and
 * ConvertTypicalUtilityToPersonal moves a typical object's database utility into its personal set.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Galmeria.ModuleBase;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Utils;
using Galmeria.Common.Nets;
using Galmeria.Reflection;


namespace Galmeria.CAE
{
    /// <summary>
    /// сервис добавления и удаления элементов utility set-а
    /// </summary>
	public class CaeUtilityService : CwComponent
	{
        /// <summary>
        /// инициализация событий для конструктора свойств объектов
        /// </summary>
        public override int initialize()
        {
            
            // Subscribes the handlers before the base initialize runs; each call adds the handlers
            // again, since C# events keep every added delegate.
            StructureComposeControl.AddItem += AddDevice;
            StructureComposeControl.DeleteItem += RemoveDevice;
            StructureComposeControl.AddUtilitySetItem += AddUtilitySet;
            
            return base.initialize();
        }

        /// <summary>
        /// Acts only when the argument is an ObjectArg carrying an AcadUtilitySet; anything else is
        /// ignored without feedback.
        /// </summary>
        public void AddDevice(object sender, EventArgs args )
        {
            ObjectArg addedObj = args as ObjectArg;
            if (addedObj == null)
            {
                return;
            }
            AcadObject obj = addedObj.ArgObject as AcadObject;
            if(obj is AcadUtilitySet)
            {
                AddNewUtilityUnit(obj as AcadUtilitySet);
            }
        }
        /// <summary>
        /// Returns false when the set declares no utility types or the selection yields no
        /// IDbObject; AddUtilitySet relies on this false to discard a freshly created set.
        /// </summary>
        private bool AddNewUtilityUnit(AcadUtilitySet globalUtilitySet)
        {
            List<Type> utilityTypes = globalUtilitySet.GetUtilityTypes();
            if (utilityTypes.Count == 0)
            {
                return false;
            }
            IDbObject newObj = ToolwareModule.DatabaseProxy.SelectDbObjectFromTables(utilityTypes) as IDbObject;
            if (newObj == null)
            {
                return false;
            }
            AcadNet net = globalUtilitySet.Net;
            AddUtilityUnit(globalUtilitySet, newObj, net);
            return true;
        }

        /// <summary>
        /// Same flow for any AcadObject, with the caller's type list, but the outcome is not
        /// reported.
        /// </summary>
        public void AddNewUtilityUnit(AcadObject globalUtilitySet, List<Type> types)
        {
            if (types.Count == 0)
            {
                return;
            }
            IDbObject newObj = ToolwareModule.DatabaseProxy.SelectDbObjectFromTables(types) as IDbObject;
            if (newObj == null)
            {
                return;
            }
            AcadNet net = globalUtilitySet.Net;
            AddUtilityUnit(globalUtilitySet, newObj, net);
        }

        /// <summary>
        /// A specCount of zero or less leaves SpecCount as creation set it;
        /// ConvertTypicalUtilityToPersonal passes 1.0.
        /// </summary>
        public void AddUtilityUnit(AcadObject globalUtilitySet, IDbObject newObj, AcadNet net, double specCount = 0.0d)
        {
            AcadUtilityUnit utilityUnit = null;
            try
            {
                if (globalUtilitySet.AcId.paperId > 0)
                {
                    ToolwareModule.AcadServices.Database.setDataBase(globalUtilitySet.AcId.paperId);
                }
                utilityUnit = ToolwareModule.DoCreator.Create(typeof(AcadUtilityUnit)) as AcadUtilityUnit;
                net.AddNetNode(utilityUnit);
                globalUtilitySet.AddChild(utilityUnit);
                if (specCount > 0.0d)
                    utilityUnit.SpecCount = specCount;
                // The unit stores the type id derived from the record's ObjectType and the
                // record's DbId, which ties it to that database entry.
                utilityUnit.UtilityTypeId = ToolwareModule.UgoTypes.GetTypeId(newObj.ObjectType());
                utilityUnit.DbId = newObj.DbId;
                utilityUnit.IsPropPageOpened = true;
                utilityUnit.Modify();
                globalUtilitySet.Modify();
            }
            finally
            {
                if (globalUtilitySet.AcId.paperId > 0)
                {
                    ToolwareModule.AcadServices.Database.remDataBase();
                }
            }
            // Runs only after remDataBase and only if the try block finished, because an exception
            // skips this save.
            net.SaveMeModifiedObjects();
        }

        /// <summary>
        /// Sets Handled for any unit or set, even when the user answers No; other object types stay
        /// unhandled.
        /// </summary>
        public void RemoveDevice(object sender, ObjectArg objArg)
        {
            AcadObject accessoryObj = objArg.ArgObject as AcadObject;
            if (accessoryObj == null)
            {
                return;
            }
            AcadNet net = accessoryObj.Net;

            if (accessoryObj is AcadUtilityUnit || accessoryObj is AcadUtilitySet)
            {
                string msg = "Удалить элемент " + accessoryObj.TitleName + "?";
                if (GalvaRio.Utils.MessageBox.Show(msg, "Подтверждение удаления", BvMessageBoxButton.YesNo, BvMessageBoxImage.Question) == BvDialogResult.Yes)
                {
                    if(accessoryObj is AcadUtilityUnit)
                    {
                        AcadUtilitySet set = accessoryObj.ParentObject as AcadUtilitySet;
                        // Removing the last unit removes its whole set: with exactly one child
                        // report object the set is deleted, and with two only the unit is.
                        if(set != null && set.ChildReportObjects.Count == 1)
                        {
                            set.Delete();
                        }
                        else
                        {
                            accessoryObj.Delete();
                        }
                        
                    }
                    else
                    {
                        accessoryObj.Delete();
                    }
                    
                }
                objArg.Handled = true;
            }
        }

        /// <summary>
        /// добавление utility Set 
        /// </summary>
        private void AddUtilitySet(object sender, EventArgs args)
        {
            ObjectArg addedObj = args as ObjectArg;
            if (addedObj == null)
            {
                return;
            }
            AcadObject obj = addedObj.ArgObject as AcadObject;
            // The cast comes before the null check, but a null obj gives a null UtilityObj too, so
            // both checks end the call early.
            ICaePersonalUtilitySet UtilityObj = obj as ICaePersonalUtilitySet;
            if(obj == null)
            {
                return;
            }

            if (UtilityObj == null)
                return;
 
            List<AcadUtilitySet> utilitySetList = obj.GetChildren<AcadUtilitySet>(typeof(AcadUtilitySet));
            if (utilitySetList.Count > 0)
            {
                AddNewUtilityUnit(utilitySetList[0]);
                return;
            }

            AcadNet net = obj.Net;
            try
            {
                if (obj.AcId.paperId > 0)
                {
                    ToolwareModule.AcadServices.Database.setDataBase(obj.AcId.paperId);
                }
                AcadUtilitySet newUtilitySet = ToolwareModule.DoCreator.Create(UtilityObj.PersonalUtilityType) as AcadUtilitySet;
                net.AddNetNode(newUtilitySet);

                // AddNewUtilityUnit goes through AddUtilityUnit, which calls
                // setDataBase/remDataBase and saves the net itself, nested inside this method's
                // own switch.
                bool addedOneUnit = AddNewUtilityUnit(newUtilitySet);
                if (!addedOneUnit)
                {
                    // With no unit picked the set is deleted, yet Modify is still called on it
                    // below.
                    newUtilitySet.Delete();
                }
                else
                {
                    obj.AddChild(newUtilitySet);
                }
                newUtilitySet.Modify();
                obj.Modify();
            }
            finally
            {
                if (obj.AcId.paperId > 0)
                {
                    ToolwareModule.AcadServices.Database.remDataBase();
                }
            }
            net.SaveMeModifiedObjects();
        }

        /// <summary>
        /// Returns the first existing AcadUtilitySet child, or creates an empty set of
        /// PersonalUtilityType and attaches it straight away, with no unit added.
        /// </summary>
        private AcadUtilitySet GetUtilitySet(AcadObject obj)
        {
            ICaePersonalUtilitySet UtilityObj = obj as ICaePersonalUtilitySet;
            if(obj == null)
            {
                return null;
            }


            List<AcadUtilitySet> utilitySetList = obj.GetChildren<AcadUtilitySet>(typeof(AcadUtilitySet));
            if (utilitySetList.Count > 0)
            {
                return utilitySetList[0];
            }

            AcadNet net = obj.Net;
            AcadUtilitySet newUtilitySet = null;
            try
            {
                if (obj.AcId.paperId > 0)
                {
                    ToolwareModule.AcadServices.Database.setDataBase(obj.AcId.paperId);
                }
                newUtilitySet = ToolwareModule.DoCreator.Create(UtilityObj.PersonalUtilityType) as AcadUtilitySet;
                net.AddNetNode(newUtilitySet);

                obj.AddChild(newUtilitySet);
                
                newUtilitySet.Modify();
                obj.Modify();
            }
            finally
            {
                if (obj.AcId.paperId > 0)
                {
                    ToolwareModule.AcadServices.Database.remDataBase();
                }
            }
            net.SaveMeModifiedObjects();

            return newUtilitySet;
        }

        /// <summary>
        /// Works only on objects that implement both utility interfaces and hold a DbUtility;
        /// otherwise it returns without changes.
        /// </summary>
        public void ConvertTypicalUtilityToPersonal(AcadObject obj)
        {
            
            ICaeStandartUtilitySet typicalObj = obj as ICaeStandartUtilitySet;
            ICaePersonalUtilitySet personalObj = obj as ICaePersonalUtilitySet;
            if (typicalObj == null || personalObj == null)
                return;

            

            if (typicalObj.DbUtility == null)
                return;

            try
            {
                // Reaches the service through CaeModule.UtilityService rather than this instance.
                AcadUtilitySet set = CaeModule.UtilityService.GetUtilitySet(obj);
                if (set == null)
                    return;
                CaeModule.UtilityService.AddUtilityUnit(set, typicalObj.DbUtility, obj.Net, 1.0);
            }
            finally
            {
                // Runs even when no set is found or adding fails, so DbUtilityId becomes -1 and is
                // saved in every case that got past the DbUtility check.
                typicalObj.DbUtilityId = -1;

                obj.SaveMe();
            }
                
        }
    }
}
