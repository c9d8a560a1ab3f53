namespace Galmeria.Mesh.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galmeria.Mesh.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mesh: {trianglesCount} triangles, {verticesCount} vertices.
        /// </summary>
        public static string MeshValue(object trianglesCount, object verticesCount) {
            global::Guard.ThrowIf.Argument.IsNull(trianglesCount, "trianglesCount");
            global::Guard.ThrowIf.Argument.IsNull(verticesCount, "verticesCount");
            string resourceFormat = ResourceManager.GetString("MeshValue", resourceCulture) ?? throw new NullReferenceException("Resource string MeshValue is null");
            var parameterIndexesMap = new global::System.Collections.Generic.Dictionary<string, int> { { "trianglesCount", 0 }, { "verticesCount", 1 } };
            return string.Format(global::Galmeria.Common.StringFormatUtils.StringFormatUtils.ReplaceNamedArgumentsByDigits(resourceFormat, parameterIndexesMap), trianglesCount, verticesCount);
        }
    }
}
