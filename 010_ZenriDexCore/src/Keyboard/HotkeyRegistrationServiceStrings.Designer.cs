namespace ZenriDex.Core.Keyboard {
    using System;
    
    
    /// <summary>
    ///   En resurssträngtabell med lokaliserade strängar osv.
    /// </summary>
    // Den här klassen har genererats automatiskt av StronglyTypedResourceBuilder
    // klass via ett verktyg som t.ex. ResGen eller Visual Studio.
    // Om du vill lägga till eller ta bort medlemmar ska du redigera .ResX-filen
    // och sedan köra ResGen igen med alternativet /str eller skapa projektet på nytt i VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class HotkeyRegistrationServiceStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal HotkeyRegistrationServiceStrings() {
        }
        
        /// <summary>
        ///   Returnerar den cachelagrade ResourceManager-instans som används av den här klassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZenriDex.Core.Keyboard.HotkeyRegistrationServiceStrings", typeof(HotkeyRegistrationServiceStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Åsidosätter egenskapen CurrentUICulture för den aktuella tråden för alla
        ///   resursuppslagningar som använder den här starkt inskrivna resursklassen.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Executing hotkeyed recipe with name '{0}' failed.
        /// </summary>
        internal static string CouldNotExecuteRecipe {
            get {
                return ResourceManager.GetString("CouldNotExecuteRecipe", resourceCulture);
            }
        }
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar The action returned no error or response..
        /// </summary>
        internal static string NoError {
            get {
                return ResourceManager.GetString("NoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar No response..
        /// </summary>
        internal static string NoResponseDescription {
            get {
                return ResourceManager.GetString("NoResponseDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Letar upp en lokaliserad sträng som liknar Action response..
        /// </summary>
        internal static string NoResponseTitle {
            get {
                return ResourceManager.GetString("NoResponseTitle", resourceCulture);
            }
        }
    }
}
