/*
 * Provides a fixed palette of named colors as static properties. A static constructor creates
 * every color once, before any property is first read, and the private setters leave that
 * constructor as the only place that assigns them. Each triple matches the CSS color of the same
 * name. A new entry needs both an assignment here and a property below.
 */
namespace Galmeria.Utils
{
    public static class CwColors
    {
        static CwColors()
        {
            Red = new CwColor(255, 0, 0);
            // CSS green is half intensity, 0,128,0; a full 255 in the second channel appears only
            // in Chartreuse, Yellow, White and Cyan.
            Green = new CwColor(0, 128, 0);
            Blue = new CwColor(0, 0, 255);
            Black = new CwColor(0, 0, 0);
            Magenta = new CwColor(255, 0, 255);
            Navy = new CwColor(0, 0, 128);
            Chocolate = new CwColor(210, 105, 30);
            // The gray levels run DimGray 105, Gray 128, LightGray 211, so DimGray is darker than
            // Gray.
            DimGray = new CwColor(105, 105, 105);
            Brown = new CwColor(165, 42, 42);
            Gray = new CwColor(128, 128, 128);
            DarkRed = new CwColor(139, 0, 0);
            Violet = new CwColor(238, 130, 238);
            HotPink = new CwColor(255, 105, 180);
            YellowGreen = new CwColor(154, 205, 50);
            // MediumSpringGreen uses 250 in the second channel, not 255, as in CSS.
            MediumSpringGreen = new CwColor(0, 250, 154);
            Yellow = new CwColor(255, 255, 0);
            White = new CwColor(255, 255, 255);
            LightGray = new CwColor(211, 211, 211);
            BlueViolet = new CwColor(138, 43, 226);
            Chartreuse = new CwColor(127, 255, 0);
            LightPink = new CwColor(255, 182, 193);
            MediumBlue = new CwColor(0, 0, 205);
            Maroon = new CwColor(128, 0, 0);
            LightBlue = new CwColor(173, 216, 230);
            Coral = new CwColor(255, 127, 80);
            Gold = new CwColor(255, 215, 0);
            DarkOrange = new CwColor(255, 140, 0);
            Cyan = new CwColor(0, 255, 255);
            MediumOrchid = new CwColor(186, 85, 211);
            OrangeRed = new CwColor(255, 69, 0);
            DodgerBlue = new CwColor(30, 144, 255);
            // Assignment order here differs from declaration order below, where HotPink and Violet
            // are swapped. This has no effect, since the constructor sets every property before
            // any is read.
            Indigo = new CwColor(75, 0, 130);
            DarkOrchid = new CwColor(153, 50, 204);
        }


        /// <summary>
        /// These 33 properties are each assigned once in the constructor, and no setter is
        /// reachable from outside.
        /// </summary>
        public static CwColor Red { get; private set; }
        public static CwColor Green { get; private set; }
        public static CwColor Blue { get; private set; }
        public static CwColor Black { get; private set; }
        public static CwColor Magenta { get; private set; }
        public static CwColor Navy { get; private set; }
        public static CwColor Chocolate { get; private set; }
        public static CwColor DimGray { get; private set; }
        public static CwColor Brown { get; private set; }
        public static CwColor Gray { get; private set; }
        public static CwColor DarkRed { get; private set; }
        public static CwColor HotPink { get; private set; }
        public static CwColor Violet { get; private set; }
        public static CwColor YellowGreen { get; private set; }
        public static CwColor MediumSpringGreen { get; private set; }
        public static CwColor Yellow { get; private set; }
        public static CwColor White { get; private set; }
        public static CwColor LightGray { get; private set; }
        public static CwColor BlueViolet { get; private set; }
        public static CwColor Chartreuse { get; private set; }
        public static CwColor LightPink { get; private set; }
        public static CwColor MediumBlue { get; private set; }
        public static CwColor Maroon { get; private set; }
        public static CwColor LightBlue { get; private set; }
        public static CwColor Coral { get; private set; }
        public static CwColor Gold { get; private set; }
        public static CwColor DarkOrange { get; private set; }
        public static CwColor Cyan { get; private set; }
        public static CwColor MediumOrchid { get; private set; }
        public static CwColor OrangeRed { get; private set; }
        public static CwColor DodgerBlue { get; private set; }
        public static CwColor Indigo { get; private set; }
        public static CwColor DarkOrchid { get; private set; }
    }
}
