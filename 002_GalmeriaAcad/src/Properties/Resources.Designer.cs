namespace Galmeria.Acad.Properties {
    /// <summary>
    ///   The resources of the UGO file wizard's tool bar. The pictures are missing: each property
    ///   gives a blank 16x16 placeholder.
    /// </summary>
    internal class Resources {

        internal Resources() {
        }

        internal static global::System.Drawing.Bitmap ConnectUgoBaseFile {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }

        internal static global::System.Drawing.Bitmap RemoveUgoBaseFile {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }
    }
}
