using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.ModuleBase;
using Galmeria.SCS;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Создание отходящих фидеров (групп): фидер с выходом кабеля, через который считаются его
    /// результаты (CaeFider.CalcResult). Сам становится службой CaeFider.FiderCreatorService.
    /// </summary>
    public class FiderCreator : CwComponent, IElFiderCreator
    {
        public FiderCreator()
        {
            CaeFider.FiderCreatorService = this;
        }

        public CaeFider CreateNewFider()
        {
            CaeFider fider = ToolwareModule.DoCreator.Create(typeof(CaeFider)) as CaeFider;
            fider.FiderType = FiderTypeEnum.OUTPUT_FIDER;
            ScsCableOut cableOut = ToolwareModule.DoCreator.Create(typeof(ScsCableOut)) as ScsCableOut;
            fider.AddChild(cableOut);
            return fider;
        }
    }
}
