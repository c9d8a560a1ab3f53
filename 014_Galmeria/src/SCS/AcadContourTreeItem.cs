using Galmeria.Acad;
using Galmeria.Studio.Tree;
using System;

namespace Galmeria.SCS
{
    /// <summary>
    /// Объект для просмотра контуров помещений и этажей a дереве объектов
    /// </summary>
    public class AcadContourTreeItem : ItemComposite
    {
        /// <summary>
        /// отображаемый объект
        /// </summary>
        public AcadContour RealObject { get; private set; }

        /// <summary>
        /// признак того, что объект является объектом из текущей paperspace
        /// </summary>
        public bool BelongsToCurPaper { get; private set; }

        /// <summary>
        /// Конструктор для построения объектов
        /// </summary>
        /// <param name="realObject">реальный объект, которому соответсвует элемент дерева</param>
        public AcadContourTreeItem(AcadContour realObject, int paperId)
        {
            // The paper id is taken once, so BelongsToCurPaper does not follow later changes to
            // the contour.
            RealObject = realObject;
            BelongsToCurPaper = paperId == realObject.AcId.paperId;
            // The subscription is never removed, so the contour keeps this tree item alive for as
            // long as it exists.
            RealObject.ObjectChanged += new EventHandler(RealObject_ObjectChanged);
        }

        void RealObject_ObjectChanged(object sender, EventArgs e)
        {
            // Assigning Text after a change makes the tree refresh; the value itself is discarded,
            // since the getter computes the name from the contour.
            Text = "0";
        }

        /// <summary>
        /// Название
        /// </summary>
        public override string Text
        {
            get
            {
                if (RealObject is ScsRoomContour)
                    return (RealObject as ScsRoomContour).RoomName;
                if (RealObject is ScsFloorContour)
                    return string.Format("Этаж {0} {1}",
                        (RealObject as ScsFloorContour).RoomFloor,
                        (RealObject as ScsFloorContour).FloorDescription);
                // Contours other than rooms and floors fall back to the base text.
                return base.Text;
            }
        }

        /// <summary>
        /// Картинка
        /// </summary>
        public override Enum Image
        {
            get
            {
                if (RealObject is ScsRoomContour)
                    return RealObject.Image;
                // Floors always show the fixed floor icon, while rooms and other contours use the
                // contour's own image.
                if (RealObject is ScsFloorContour)
                    return Galmeria.ObjectLib.WireCommon.Images.Floor;
                return RealObject.Image;
            }
        }
    }
}
