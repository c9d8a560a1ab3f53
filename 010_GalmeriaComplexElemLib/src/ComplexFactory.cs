/*
 * Static helpers that create complex elements through ToolwareModule.ObjFactory at an insertion
 * point. An element can be created empty, built from entities the user selects, or created as a
 * block reference and drawn at once.
 */
using System.Collections.Generic;
using Galmeria.Acad;

namespace Galmeria.ComplexElemLib {
  public class ComplexFactory {
    public static AcadNode CreateElement<T>(Point3d pnt) where T : CwElem
    {
      return CreateElement(typeof (T), pnt);
    }

    /// <summary>
    /// Returns null without calling the factory when the type does not derive from CwElem.
    /// </summary>
    public static AcadNode CreateElement(System.Type elementType, Point3d pnt) 
    {
      if(!typeof (CwElem).IsAssignableFrom(elementType))
        return null;
      var obj = ToolwareModule.ObjFactory.CreateComplexElement(elementType, pnt);
      return obj;
    }

    /// <summary>
    /// Prompts for an insertion point, then for a selection. Returns null if the point prompt does
    /// not return sOK or nothing is selected. Each selected handle is turned into an object id
    /// before an element of type T is created from them.
    /// </summary>
    public static AcadNode CreateElementByUserObjectSet<T>() {
      Point3d pnt;
      if(ToolwareModule.AcadServices.Selection.selectUserPoint(out pnt, "\nУкажите точку вставки") != ErrCode.sOK)
        return null;
      var tmp = ToolwareModule.AcadServices.Selection.selectEntitySet("\nУкажите группу объектов");
      if(tmp.Length == 0)
        return null;
      var lst = new List<ObjectId>();
      for(int i = 0; i < tmp.Length; i++)
        lst.Add(ToolwareModule.AcadServices.WoFactory.GetIdByHandle(tmp[i].handle));
      var el = ToolwareModule.ObjFactory.CreateComplexElement(typeof (T), lst, pnt);
      return el;
    }

    /// <summary>
    /// Generate runs right after creation so the new element has geometry at once.
    /// </summary>
    public static AcadNode CreateElementBlockReference(Point3d pnt) {
      var obj = ToolwareModule.ObjFactory.CreateComplexElement(typeof(CwElemBlockReference), pnt);
      var item = obj as CwElemBlockReference;
      item.Generate();
      return obj;
    }
  }
}
