// String table: resource names read by Resources.Designer.cs.
namespace baa
{
    public static partial class bgt
    {
        /// <summary>
        /// The texts must match the resource names exactly. Method names differing only in case,
        /// such as avB and avb, are separate entries.
        /// </summary>
        public static string RF() => "Apply";
        public static string avB() => "AddCategory";
        public static string avC() => "Barcode";
        public static string avD() => "Close";
        public static string avE() => "Edit";
        public static string avF() => "Find";
        public static string avG() => "KeySearch";
        public static string avH() => "Menu";
        public static string avI() => "Output";
        public static string avJ() => "Save";
        public static string ava() => "Add";
        public static string avb() => "adaptor_Barcode_Analyzer_v1_0_0_0";
        public static string avc() => "Cancel";
        public static string avd() => "Delete";
        public static string ave() => "Export";
        public static string avf() => "Folder";
        public static string avg() => "Left";
        public static string avh() => "MenuVertical";
        public static string avi() => "Right";
        public static string avj() => "Up";
        public static string uT() => "Action";
        public static string us() => "Down";
        public static string yO() => "Input";
    }
}
