/*
 * An outgoing far-link object whose constructor sets the link name and a default description.
 * Setting the description copies the same text into the title and trace names.
 */
using Galmeria.Acad;

namespace Galmeria.Acad
{
    public class AcadLiftingPostUp : AcadFarLinkOut
    {
        public const int version = 2;
        public AcadLiftingPostUp()
        {
            _outLink.Value.name = "Подъем";
            DescriptionName = "Ссылка: Выход";
        }

        private string _descName;

        [Galmeria.Reflection.Property(Text = "Описание", Category = "Характеристики")]
        [UgoProperty]
        public string DescriptionName
        {
            get { return _descName; }
            // Every assignment, the constructor's included, overwrites TitleName and TraceName
            // with the new description.
            set
            {
                _descName = value;
                TitleName = value;
                TraceName = value;
            }
        }
    }
}
