/*
 * Shows a cable in a tree with its grooming state as a text color, and adds the cable's volume
 * label to the inherited text.
 */
using System;
using Galmeria.CAE;

namespace Galmeria.SCS
{
    public class CbTreeCableItem : GroomingCableItem
    {
        private bool _isGroommed;

        public bool IsGroommed
        {
            set
            {
                _isGroommed = value;
                // Setting the flag also recolors the text: green when true, dark red when false.
                TextColor = value ? Galmeria.Utils.CwColors.Green : Galmeria.Utils.CwColors.DarkRed;
            }
            get { return _isGroommed; }
        }

        /// <summary>
        /// Группа кабелей
        /// </summary>
        public PueCableGroupEnum PueCableGroup
        {
            set { _pueCableGroup = value; }
            get { return _pueCableGroup; }
        }

        #region Members

        /// <summary>
        /// A new item starts in group G_16 until it is set.
        /// </summary>
        private PueCableGroupEnum _pueCableGroup = PueCableGroupEnum.G_16;

        #endregion

        #region Properties

        public override string Text
        {
            get
            {
                string text = base.Text;
                // The suffix is added only when the label is non-empty. For example, base text
                // "K1" with label "V2" gives "K1 : (V2)".
                if (!String.IsNullOrEmpty(Cable.VolumeLabel))
                    text += String.Format(" : ({0})", Cable.VolumeLabel);
                return text;
            }
        }
        #endregion

    }
}
