using Galmeria.Acad;

namespace Galmeria.Acad
{
    /// <summary>
    /// Link-in object of a lifting post, the counterpart of AcadLiftingPostUp; its description
    /// text also sets its title and trace names.
    /// </summary>
    public class AcadLiftingPostDown : AcadFarLinkIn
    {
        public const int version = 2;
        public AcadLiftingPostDown()
        {
            _inLink.Value.name = "Спуск";
            DescriptionName = "Ссылка: Вход";
        }

        private string _descName;

        [Galmeria.Reflection.Property(Text = "Описание", Category = "Характеристики")]
        [UgoProperty]
        public string DescriptionName
        {
            get { return _descName; }
            set
            {
                _descName = value;
                TitleName = value;
                TraceName = value;
            }
        }
    }
}
