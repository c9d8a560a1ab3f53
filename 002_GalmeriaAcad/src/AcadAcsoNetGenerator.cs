/*
 * Builds a scheme from the objects in the current selection set. With no selection it prints a
 * console message and returns false. Otherwise it passes the objects to
 * AcsoService.GenerateAcsoScheme, zooms to all and returns true.
 */
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;

namespace Galmeria.Acad
{
    public class AcadAcsoNetGenerator : CwComponent
    {
        public override int initialize()
        {
            return 1;
        }

        public bool GenerateAcsoSchema()
        {
            var objArr= ToolwareModule.AcadServices.DrawService.GetObjectsSS();
            if (objArr.Length == 0)
            {
                ToolwareModule.ArxService.acadConsoleWrite("\nНе найдено выделенных объектов");
                return false;
            }
            ToolwareModule.AcadServices.AcsoService.GenerateAcsoScheme(objArr);
            ToolwareModule.ArxService.zoomAll();
            return true;
        }
    }
}
