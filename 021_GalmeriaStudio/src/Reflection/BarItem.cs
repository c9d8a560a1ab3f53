/*
 * Builds a menu or toolbar entry from a BarAttribute by parsing its backslash-separated resource
 * name into Name, Caption and Parent. It then copies the remaining attribute values through the
 * base Init.
 */
using Galmeria.Studio.Attributes;
using Galmeria.Reflection;

namespace Galmeria.Studio.Reflection
{
    public class BarItem : ControlItem
    {
        public BarItem(BarAttribute ba)
        {
            string sname = ResourceExtractor.ExtractString(ba.Name);

            if ( sname.StartsWith("MainMenu") )
            {
                // For example, "MainMenu\&File\&Open" gives Name "MainMenu\File\Open", Caption
                // "&Open" and Parent "MainMenu\&File". Only Name loses its ampersands.
                if ( sname != "MainMenu" )
                {
                    Name = sname.Replace("&", "");
                    Caption = sname.Substring(sname.LastIndexOf("\\") + 1);
                    Parent = sname.Substring(0, sname.LastIndexOf("\\"));
                }
                else
                {
                    Name = "MainMenu";
                }
            }
            else if ( sname.StartsWith("ToolBar") )
            {
                Name = sname;
                if ( sname != "ToolBar" )
                {
                    // Everything after the first backslash becomes the caption, so
                    // "ToolBar\Edit\Cut" gets Caption "Edit\Cut" and Parent "ToolBar".
                    Caption = sname.Substring(sname.IndexOf("\\") + 1);
                    Parent = "ToolBar";
                }
            }
            else
            {
                Name = sname;
                int l = sname.LastIndexOf("\\");
                // A backslash at index 0 or no backslash at all leaves Parent unset.
                if ( l > 0 )
                    Parent = sname.Substring(0, l);
            }

            // An explicit caption on the attribute overrides whatever the name parsing produced.
            if ( ba.Caption != null )
            {
                Caption = ResourceExtractor.ExtractString(ba.Caption);
            }

            Init(ba);
        }

    }
}
