using System;
using System.IO;
using System.Xml.Serialization;

namespace IceCreamCalculator
{
  // a recipe as one line of text (its XML in base64), to share it or paste it in again
  public static class base64
  {
    /// <summary>
    /// Decode reverses this: the XML from XmlSerializer, written as base64.
    /// </summary>
    public static string EncodeRecipe(Recipe2 r)
    {
      var ms = new MemoryStream();
      new XmlSerializer(typeof(Recipe2)).Serialize(ms, r);
      return Convert.ToBase64String(ms.ToArray());
    }

    // null when the text is no recipe
    public static Recipe2 Decode(string text)
    {
      try
      {
        // Trim lets pasted text carry spaces or a trailing newline; bad base64 and bad XML both
        // end in the catch.
        return (Recipe2)new XmlSerializer(typeof(Recipe2)).Deserialize(new MemoryStream(Convert.FromBase64String(text.Trim())));
      }
      catch (Exception)
      {
        return null;
      }
    }

    public static Recipe DecodeRecipe(string text) => Decode(text)?.ToRecipe();
  }
}
