// Hand-written in place of the generated Properties.Resources: the two icons are embedded as plain
// files (Properties\*.ico, not in a .resx) and read here from the manifest resource stream.
namespace Ralsaza.RegistreraConfig.Properties {
    
    
    internal class Resources {
        
        internal static global::System.Drawing.Icon RegistreraIcon {
            get {
                return GetIcon("RegistreraIcon.ico");
            }
        }
        
        internal static global::System.Drawing.Icon RegistreraIconNoContact {
            get {
                return GetIcon("RegistreraIconNoContact.ico");
            }
        }
        
        private static global::System.Drawing.Icon GetIcon(string name) {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream(typeof(Resources), name)) {
                return new global::System.Drawing.Icon(stream);
            }
        }
    }
}
