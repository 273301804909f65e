namespace MainPage.Properties {
    
    
    /// <summary>
    /// The program's resources: the built-in firmware image and the ISP library.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("MainPage.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static byte[] GM20V2_AA_33B2__20130521_R1 {
            get {
                return ((byte[])(ResourceManager.GetObject("GM20V2_AA_33B2__20130521_R1")));
            }
        }
        
        internal static byte[] QuasatiaUpdate {
            get {
                return ((byte[])(ResourceManager.GetObject("QuasatiaUpdate")));
            }
        }
    }
}
