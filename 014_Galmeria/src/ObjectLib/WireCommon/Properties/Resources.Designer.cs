namespace Galmeria.ObjectLib.WireCommon.Properties {
    /// <summary>
    /// The tool-strip pictures of the Electrica/Et forms. The image files are not part of the sources: each picture is
    /// a blank 16x16 placeholder.
    /// </summary>
    internal class Resources {

        internal Resources() {
        }

        internal static global::System.Drawing.Bitmap Add {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap AutoRoomAdd {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap DoubleLeftArrowHS {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap Erase {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap List {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap NewDocumentHS {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap RoomCircle {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap save {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap TreeView {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }
    }
}
