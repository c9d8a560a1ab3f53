/*
 * Mutable settings record naming a text style, with a display name, description and size; nothing
 * is validated or given a default beyond null and zero.
 */
namespace Galmeria.Acad
{
    public class TextStyleSettingsRecord
    {
        string _name;
        string _description;
        string _styleName;
        double _size;

        public string Name { get { return _name; } set { _name = value; } }
        public string Description { get { return _description; } set { _description = value; } }
        
        public string StyleName { get { return _styleName; } set { _styleName = value; } }
        public double Size { get { return _size; } set { _size = value; } }

    }
}
