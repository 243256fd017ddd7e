/*
 * Holds string constants for filling Word templates and for inserting a picture through OpenXML.
 */
namespace IceCreamCalculator;

// Tags of the Word (docx) templates filled by OpenXmlHelper, and the OpenXML picture constants.
internal static class Literals
{
    /// <summary>
    /// ID_TAG plus POSTFIX equals TABLE1_TAG, and EM_TAG plus POSTFIX equals TABLE2_TAG; the REAL
    /// tags put a 0 before the closing #.
    /// </summary>
    public const string TABLE1_TAG = "#ID#";
    public const string TABLE2_TAG = "#EM#";
    public const string ID_TAG = "#ID";
    public const string EM_TAG = "#EM";
    public const string POSTFIX = "#";
    public const string TABLE1_REAL_TAG = "#ID0#";
    public const string TABLE2_REAL_TAG = "#EM0#";
    public const string INLINE_IMAGE = "Picture 1";
    public const string INLINE_PICTURE = "New Bitmap Image.png";
    public const string URI = "{28A0092B-C50C-407E-A947-70E740481C1C}";
    public const string GRAPHIC = "http://schemas.openxmlformats.org/drawingml/2006/picture";
    public const string EDIT_ID = "50D07946";
}
