namespace Galmeria.Core.Container.Implementation.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Galmeria.Core.Container.Implementation.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorrect repository file..
        /// </summary>
        internal static string IncorrectRepositoryFile {
            get {
                return ResourceManager.GetString("IncorrectRepositoryFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The project version is not supported in this version of the program..
        /// </summary>
        internal static string TheProjectVersionIsNotSupportedInThisVersionOfTheProgram {
            get {
                return ResourceManager.GetString("TheProjectVersionIsNotSupportedInThisVersionOfTheProgram", resourceCulture);
            }
        }
    }
}
