/*
 * Tree node for one PUE cable group during grooming, titled by the enum's string value and
 * defaulting to G_16. SetColor recomputes IsGroommed from the CbTreeCableItem children and colours
 * the text green when every one of them is groomed, dark red otherwise.
 */
using System;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Platform;
using Galmeria.Utils;

namespace Galmeria.SCS
{
    public class GroomingCableGroupItem : ItemComposite
    {

        private PueCableGroupEnum _pueCableGroup = PueCableGroupEnum.G_16;

        public PueCableGroupEnum PueCableGroup
        {
            get { return _pueCableGroup; }
            set { _pueCableGroup = value; }
        }

        public override string Text
        {
            get
            {
                return EnumManager.GetStringValue(typeof(PueCableGroupEnum), PueCableGroup);
            }
        }

        public override Enum Image
        {
            get
            {
                return Galmeria.Platform.Images.Cable;
            }
        }

        public bool IsGroommed { get; set; }

        public void SetColor()
        {
            // Starts as true, so a group with no cable children counts as groomed and shows green.
            IsGroommed = true;
            foreach (var cable in GetChildren<CbTreeCableItem>())
            {
                if (!cable.IsGroommed)
                {
                    IsGroommed = false;
                }
            }
            TextColor = IsGroommed ? CwColors.Green : CwColors.DarkRed;
        }
        
    }
}
