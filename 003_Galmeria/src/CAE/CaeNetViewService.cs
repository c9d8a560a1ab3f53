/*
 * Shows drawing objects as roots of a graph tree in a modal net view window. The parameterless
 * overloads ask the user to pick one object, return if nothing is picked, and pass a one-item list
 * to the list overloads. The list overloads build a new net and load it through NetBuilder2D,
 * passing false for the 2D view and true for the 3D view. They then open each id in that net, drop
 * the ids that do not open, run the edge builder on the opened objects, and give them to the form.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.ModuleBase;
using Galmeria.Common.Nets;

namespace Galmeria.CAE
{
    public class CaeNetViewService : CwComponent
    {
        public void ShowNetView2D()
        {
            GlobalId id = ToolwareModule.AcadServices.Selection.selectWo(String.Empty);
            // A null id means the selection produced nothing, so no net is built.
            if (id.IsNull) return;
            List<GlobalId> ids = new List<GlobalId>();
            ids.Add(id);
            ShowNetView2D(ids);
        }

        public void ShowNetView3D()
        {
            GlobalId id = ToolwareModule.AcadServices.Selection.selectWo(String.Empty);
            if (id.IsNull) return;
            List<GlobalId> ids = new List<GlobalId>();
            ids.Add(id);
            ShowNetView3D(ids);
        }

        public void ShowNetView2D(List<GlobalId> ids)
        {
            AcadNet net = AcadNet.NewNet();
            ToolwareModule.NetBuilder2D.Load(net, false);
            List<AcadObject> objs = new List<AcadObject>();
            for (int i = 0; i < ids.Count; i++) // сформировать массив элементов графодерева
            {
                AcadObject acOb = net.OpenObject(ids[i]);
                if (acOb != null) objs.Add(acOb);
            }
            // An empty id list, or one where no id opens, ends the call before the edge builder or
            // the form runs.
            if (objs.Count <= 0) return;
            // Edges are processed on the same net the objects were opened from, before the form
            // receives them as roots.
            ToolwareModule.NetEdgeBuilder.processNet(net, objs.ToArray());
            // The using block disposes the form once the modal dialog closes.
            using (AcadNetViewForm nv = new AcadNetViewForm())
            {
                nv.setRoots(objs);
                nv.ShowDialog();
            }
        }

        public void ShowNetView3D(List<GlobalId> ids)
        {
            AcadNet net = AcadNet.NewNet();
            // The only difference from the 2D overload is the true flag passed to the same loader.
            ToolwareModule.NetBuilder2D.Load(net, true);
            List<AcadObject> objs = new List<AcadObject>();
            for (int i = 0; i < ids.Count; i++) // сформировать массив элементов графодерева
            {
                AcadObject acOb = net.OpenObject(ids[i]);
                if (acOb != null) objs.Add(acOb);
            }
            if (objs.Count <= 0) return;
            ToolwareModule.NetEdgeBuilder.processNet(net, objs.ToArray());
            using (AcadNetViewForm nv = new AcadNetViewForm())
            {
                nv.setRoots(objs);
                nv.ShowDialog();
            }
        }
    }
}
