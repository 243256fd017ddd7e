#pragma warning disable
namespace IceCreamCalculator {
    using System;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("a.ResourceTable", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///  Перегружает свойство CurrentUICulture текущего потока для всех
        ///  обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Action {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.uT(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Add {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.ava(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap AddCategory {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avB(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Byte[].
        /// </summary>
        internal static byte[] adaptor_Barcode_Analyzer_v1_0_0_0 {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avb(), resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Apply {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.RF(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Barcode {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avC(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Cancel {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avc(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Close {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avD(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avd(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Down {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.us(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку.
        /// </summary>
        internal static string Edit {
            get {
                return ResourceManager.GetString(baa.bgt.avE(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку.
        /// </summary>
        internal static string Export {
            get {
                return ResourceManager.GetString(baa.bgt.ave(), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Find {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avF(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avf(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Input {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.yO(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap KeySearch {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avG(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Left {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avg(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Menu {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avH(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap MenuVertical {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avh(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Output {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avI(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Right {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avi(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Save {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avJ(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Up {
            get {
                object obj = ResourceManager.GetObject(baa.bgt.avj(), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        // Strings and pictures of the Form1 files, ICCForm.RecipeTable and ProductionProcessForm (resource name = property name).
        internal static string s3Dots => ResourceManager.GetString("s3Dots", resourceCulture);
        internal static string sEmpty => ResourceManager.GetString("sEmpty", resourceCulture);
        internal static string sDefaultFileName => ResourceManager.GetString("sDefaultFileName", resourceCulture);
        internal static string sGeneralSection => ResourceManager.GetString("sGeneralSection", resourceCulture);
        internal static string sDataFolder => ResourceManager.GetString("sDataFolder", resourceCulture);
        internal static string sDataFolderIsExe => ResourceManager.GetString("sDataFolderIsExe", resourceCulture);
        internal static string sUser1 => ResourceManager.GetString("sUser1", resourceCulture);
        internal static string sUser2 => ResourceManager.GetString("sUser2", resourceCulture);
        internal static string sUser3 => ResourceManager.GetString("sUser3", resourceCulture);
        internal static string sUser4 => ResourceManager.GetString("sUser4", resourceCulture);
        internal static string sUser5 => ResourceManager.GetString("sUser5", resourceCulture);
        internal static string sUser6 => ResourceManager.GetString("sUser6", resourceCulture);
        internal static string sUser1Default => ResourceManager.GetString("sUser1Default", resourceCulture);
        internal static string sUser2Default => ResourceManager.GetString("sUser2Default", resourceCulture);
        internal static string sUser3Default => ResourceManager.GetString("sUser3Default", resourceCulture);
        internal static string sUser4Default => ResourceManager.GetString("sUser4Default", resourceCulture);
        internal static string sUser5Default => ResourceManager.GetString("sUser5Default", resourceCulture);
        internal static string sUser6Default => ResourceManager.GetString("sUser6Default", resourceCulture);
        internal static string sDataFolderName => ResourceManager.GetString("sDataFolderName", resourceCulture);
        internal static string sJournalFolderName => ResourceManager.GetString("sJournalFolderName", resourceCulture);
        internal static string sNoCopyFolderName => ResourceManager.GetString("sNoCopyFolderName", resourceCulture);
        internal static string sFormulasFolderName => ResourceManager.GetString("sFormulasFolderName", resourceCulture);
        internal static string sCanMixesFolderName => ResourceManager.GetString("sCanMixesFolderName", resourceCulture);
        internal static string sUnmixedFolderName => ResourceManager.GetString("sUnmixedFolderName", resourceCulture);
        internal static string sPastMixesFolderName => ResourceManager.GetString("sPastMixesFolderName", resourceCulture);
        internal static string sOptionsFolderName => ResourceManager.GetString("sOptionsFolderName", resourceCulture);
        internal static string sPanelsFolderName => ResourceManager.GetString("sPanelsFolderName", resourceCulture);
        internal static string sChartsFolderName => ResourceManager.GetString("sChartsFolderName", resourceCulture);
        internal static string sEndOfDay => ResourceManager.GetString("sEndOfDay", resourceCulture);
        internal static string sImportOptions => ResourceManager.GetString("sImportOptions", resourceCulture);
        internal static string sAppDataSubFolder13 => ResourceManager.GetString("sAppDataSubFolder13", resourceCulture);
        internal static string sAppDataSubFolder14 => ResourceManager.GetString("sAppDataSubFolder14", resourceCulture);
        internal static string sAppDataSubFolder15 => ResourceManager.GetString("sAppDataSubFolder15", resourceCulture);
        internal static string sAppDataSubFolder16 => ResourceManager.GetString("sAppDataSubFolder16", resourceCulture);
        internal static string sAppDataSubFolder17 => ResourceManager.GetString("sAppDataSubFolder17", resourceCulture);
        internal static string sAppDataSubFolder18 => ResourceManager.GetString("sAppDataSubFolder18", resourceCulture);
        internal static string sAppDataSubFolder19 => ResourceManager.GetString("sAppDataSubFolder19", resourceCulture);
        internal static string sAppDataSubFolder20 => ResourceManager.GetString("sAppDataSubFolder20", resourceCulture);
        internal static string sGrams => ResourceManager.GetString("sGrams", resourceCulture);
        internal static string sKilograms => ResourceManager.GetString("sKilograms", resourceCulture);
        internal static string sQuart => ResourceManager.GetString("sQuart", resourceCulture);
        internal static string sOunce => ResourceManager.GetString("sOunce", resourceCulture);
        internal static string sLiters => ResourceManager.GetString("sLiters", resourceCulture);
        internal static string sPounds => ResourceManager.GetString("sPounds", resourceCulture);
        internal static string sGallon => ResourceManager.GetString("sGallon", resourceCulture);
        internal static string sSysDefaultSanSerifFont => ResourceManager.GetString("sSysDefaultSanSerifFont", resourceCulture);
        internal static string sText => ResourceManager.GetString("sText", resourceCulture);
        internal static string sProperty => ResourceManager.GetString("sProperty", resourceCulture);
        internal static string sIsChartPanel => ResourceManager.GetString("sIsChartPanel", resourceCulture);
        internal static string sPosition => ResourceManager.GetString("sPosition", resourceCulture);
        internal static string sLeftProperty => ResourceManager.GetString("sLeftProperty", resourceCulture);
        internal static string sTopProperty => ResourceManager.GetString("sTopProperty", resourceCulture);
        internal static string sPanelSize => ResourceManager.GetString("sPanelSize", resourceCulture);
        internal static string sDataCount => ResourceManager.GetString("sDataCount", resourceCulture);
        internal static string sCaption => ResourceManager.GetString("sCaption", resourceCulture);
        internal static string sDataName => ResourceManager.GetString("sDataName", resourceCulture);
        internal static string sEnableMin => ResourceManager.GetString("sEnableMin", resourceCulture);
        internal static string sEnableMax => ResourceManager.GetString("sEnableMax", resourceCulture);
        internal static string sMinValue => ResourceManager.GetString("sMinValue", resourceCulture);
        internal static string sMaxValue => ResourceManager.GetString("sMaxValue", resourceCulture);
        internal static string sUseFormula => ResourceManager.GetString("sUseFormula", resourceCulture);
        internal static string sFormula => ResourceManager.GetString("sFormula", resourceCulture);
        internal static string sServingTempName => ResourceManager.GetString("sServingTempName", resourceCulture);
        internal static string sServingTempGelatoName => ResourceManager.GetString("sServingTempGelatoName", resourceCulture);
        internal static string sPODName => ResourceManager.GetString("sPODName", resourceCulture);
        internal static string sYieldName => ResourceManager.GetString("sYieldName", resourceCulture);
        internal static System.Drawing.Bitmap AddToDB => (System.Drawing.Bitmap)ResourceManager.GetObject("AddToDB", resourceCulture);
        internal static System.Drawing.Bitmap CSV => (System.Drawing.Bitmap)ResourceManager.GetObject("CSV", resourceCulture);
        internal static System.Drawing.Bitmap NeedAdd => (System.Drawing.Bitmap)ResourceManager.GetObject("NeedAdd", resourceCulture);
        internal static System.Drawing.Bitmap PDF => (System.Drawing.Bitmap)ResourceManager.GetObject("PDF", resourceCulture);
        internal static System.Drawing.Bitmap Printer => (System.Drawing.Bitmap)ResourceManager.GetObject("Printer", resourceCulture);
        internal static System.Drawing.Bitmap SaveNeed => (System.Drawing.Bitmap)ResourceManager.GetObject("SaveNeed", resourceCulture);
        internal static System.Drawing.Bitmap XLS => (System.Drawing.Bitmap)ResourceManager.GetObject("XLS", resourceCulture);
        internal static System.Drawing.Bitmap YAML => (System.Drawing.Bitmap)ResourceManager.GetObject("YAML", resourceCulture);
        internal static System.Drawing.Bitmap blackRevision => (System.Drawing.Bitmap)ResourceManager.GetObject("blackRevision", resourceCulture);
        internal static System.Drawing.Bitmap i24 => (System.Drawing.Bitmap)ResourceManager.GetObject("i24", resourceCulture);
        internal static System.Drawing.Bitmap redRevision => (System.Drawing.Bitmap)ResourceManager.GetObject("redRevision", resourceCulture);
        internal static System.Drawing.Bitmap save_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("save_24", resourceCulture);
        internal static System.Drawing.Bitmap save_red_24 => (System.Drawing.Bitmap)ResourceManager.GetObject("save_red_24", resourceCulture);
    }
}

namespace IceCreamCalculator.Properties {
    // ICCForm.Recipe2View and ProductionProcessForm name the same table Properties.Resources.
    internal class Resources : global::IceCreamCalculator.Resources {
    }
}

namespace a {
    // ICCForm.Menus's name for the same table: the panel save button's pictures (changed / saved).
    internal static class ResourceTable {
        internal static System.Drawing.Bitmap SaveNeededImage() => global::IceCreamCalculator.Resources.SaveNeed;
        internal static System.Drawing.Bitmap SavedImage() => global::IceCreamCalculator.Resources.Save;
    }
}
