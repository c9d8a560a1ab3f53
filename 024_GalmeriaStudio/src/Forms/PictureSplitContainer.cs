/*
 * A split container that shows an image, zoomed to fit, in its second panel. That panel stays
 * collapsed until a non-null image is set, and each new image gets a fresh PictureToolTip bound to
 * the picture box.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Galmeria.Studio.Forms
{
    public class PictureSplitContainer : SplitContainer
    {
        private PictureToolTip _pictureToolTip;

        private readonly PictureBox _pictureBox;

        public PictureSplitContainer()
        {
            _pictureBox = new PictureBox();
            Panel2.SuspendLayout();
            ((ISupportInitialize)(_pictureBox)).BeginInit();
            SuspendLayout();

            // 
            // Panel2
            // 
            Panel2.Controls.Add(_pictureBox);
            // 
            // pictureBox
            // 
            _pictureBox.Dock = DockStyle.Fill;
            _pictureBox.Location = new Point(0, 0);
            _pictureBox.Name = "_pictureBox";
            _pictureBox.Size = new Size(300, 189);
            _pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // PictureSplitContainer
            // 
            Panel2Collapsed = true;
            Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this._pictureBox)).EndInit();
            ResumeLayout(false);
            
        }

        public void SetImage(Image image)
        {
            // Collapsing first means a null image only hides the panel and leaves the previous
            // image and tooltip in place.
            Panel2Collapsed = true;
            if (image == null)
            {
                return;
            }
            Panel2Collapsed = false;

            _pictureBox.Image = image;

            // The previous tooltip's RemoveAll runs before it is replaced by one built for the new
            // image.
            if (_pictureToolTip != null)
            {
                _pictureToolTip.RemoveAll();
            }
            _pictureToolTip = new PictureToolTip(image);
            _pictureToolTip.SetToolTip(_pictureBox);
        }
    }
}
