namespace WelviVio.Temp.Properties {
    using System;
    
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(resourceMan, null))) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WelviVio.Temp.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Icon branch {
            get {
                object obj = ResourceManager.GetObject("branch", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string ConfirmForDelete {
            get {
                return ResourceManager.GetString("ConfirmForDelete", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon cross {
            get {
                object obj = ResourceManager.GetObject("cross", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon damper {
            get {
                object obj = ResourceManager.GetObject("damper", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string Diameter {
            get {
                return ResourceManager.GetString("Diameter", resourceCulture);
            }
        }
        
        internal static string DN {
            get {
                return ResourceManager.GetString("DN", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon elbow {
            get {
                object obj = ResourceManager.GetObject("elbow", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon File {
            get {
                object obj = ResourceManager.GetObject("File", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon grille {
            get {
                object obj = ResourceManager.GetObject("grille", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        internal static string MaterialK {
            get {
                return ResourceManager.GetString("MaterialK", resourceCulture);
            }
        }
        
        internal static string MaterialName {
            get {
                return ResourceManager.GetString("MaterialName", resourceCulture);
            }
        }
        
        internal static string MaxLoad {
            get {
                return ResourceManager.GetString("MaxLoad", resourceCulture);
            }
        }
        
        internal static string MaxRm {
            get {
                return ResourceManager.GetString("MaxRm", resourceCulture);
            }
        }
        
        internal static string MaxVelocity {
            get {
                return ResourceManager.GetString("MaxVelocity", resourceCulture);
            }
        }
        
        internal static string Menu {
            get {
                return ResourceManager.GetString("Menu", resourceCulture);
            }
        }
        
        internal static string MinLoad {
            get {
                return ResourceManager.GetString("MinLoad", resourceCulture);
            }
        }
        
        internal static string MinRm {
            get {
                return ResourceManager.GetString("MinRm", resourceCulture);
            }
        }
        
        internal static string MinVelocity {
            get {
                return ResourceManager.GetString("MinVelocity", resourceCulture);
            }
        }
        
        internal static string MMUnitWithParenthesis {
            get {
                return ResourceManager.GetString("MMUnitWithParenthesis", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon PipeSystem {
            get {
                object obj = ResourceManager.GetObject("PipeSystem", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string PipeSystemTreeGridViewStyle {
            get {
                return ResourceManager.GetString("PipeSystemTreeGridViewStyle", resourceCulture);
            }
        }
        
        internal static string RightBracket {
            get {
                return ResourceManager.GetString("RightBracket", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon sideconnector {
            get {
                object obj = ResourceManager.GetObject("sideconnector", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string Status_Succeed {
            get {
                return ResourceManager.GetString("Status_Succeed", resourceCulture);
            }
        }
        
        internal static string Status_Waiting {
            get {
                return ResourceManager.GetString("Status_Waiting", resourceCulture);
            }
        }
        
        internal static string Status_Warning {
            get {
                return ResourceManager.GetString("Status_Warning", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon straight {
            get {
                object obj = ResourceManager.GetObject("straight", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon taper {
            get {
                object obj = ResourceManager.GetObject("taper", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon tee {
            get {
                object obj = ResourceManager.GetObject("tee", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
    }
}
