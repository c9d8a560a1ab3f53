/*
 * Opens the property grid for newly created objects. On activation it subscribes to the object
 * factory's ShowObjectCreated event. The handler takes the created List<AcadNode> from an
 * ObjectArg, uses the first node's type to decide whether to show properties, and if so passes
 * every node's id to the grid at once.
 */
using System;
using System.Collections.Generic;

using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.CAE.Module
{
  public class ShowPropertyPageService : CwComponent
  {
    public override int activate()
    {
      ToolwareModule.ObjFactory.ShowObjectCreated += new EventHandler(OnCreateDevice);
      return base.activate();
    }

    private void OnCreateDevice(object sender, EventArgs arg)
    {
      ObjectArg info = arg as ObjectArg;
      if (info == null)
        return;

      List<AcadNode> argObject = info.ArgObject as List<AcadNode>;
      if (argObject == null || argObject.Count == 0)
        return;

      // Only the first node's type is checked, so a mixed list is shown or skipped as a whole.
      Type type = argObject[0].GetType();
      if (IsShowPropPageForObject(type))
      {
        GlobalId[] ids = new GlobalId[argObject.Count];

        for (int i = 0; i < argObject.Count; i++)
        {
          ids[i] = argObject[i].AcId;
        }
        CaeModule.PropGrid.ShowPropertyGrid(ids);
      }
    }

    private bool IsShowPropPageForObject(Type typeOfCreatingObject)
    {
      // The factory-wide switch is checked before the per-type setting from the UGO data bank.
      if (!ToolwareModule.ObjFactory.IsShowPropPageOnCreate)
        return false;

      return ToolwareModule.UgoDataBank.GetUgoIsShowPropPage(typeOfCreatingObject);
    }

    [NotCheckedFieldOrPropCwComponent]
    private List<Type> _propertyShowObjects;

    public List<Type> PropertyShowObjects
    {
      get { return _propertyShowObjects; }
      private set { _propertyShowObjects = value; }
    }
  }
}
