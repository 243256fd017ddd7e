/*
 * Static helpers write values as XML child elements and read them back from a parent node. When
 * the element is missing or its text does not parse, the reader returns the caller's default.
 * Numbers are written and read with the invariant culture, so a file gives the same values under
 * any locale.
 */
using System;
using System.Globalization;

namespace IceCreamCalculator
{
    public class ixml
    {

		public static void Write(System.Xml.XmlWriter w, string key, string val)
		{
			w.WriteElementString(key, val);
		}

		public static void Write(System.Xml.XmlWriter w, string key, int val)
		{
			w.WriteElementString(key, val.ToString(CultureInfo.InvariantCulture));
		}

		public static void Write(System.Xml.XmlWriter w, string key, double val)
		{
			w.WriteElementString(key, val.ToString(CultureInfo.InvariantCulture));
		}
		public static void Write(System.Xml.XmlWriter w, string key, bool val)
		{
			w.WriteElementString(key, val ? baa.bgt.aR() : baa.bgt.Bq());
		}
		public static void Write(System.Xml.XmlWriter w, string key, DateTime val)
		{
			w.WriteElementString(key, val.ToString(baa.bgt.Oj()));
		}

		public static string ReadString(System.Xml.XmlNode p, string name, string def)
		{
			// SelectSingleNode treats name as an XPath expression relative to p, so a plain name
			// selects the first matching child.
			var n = p.SelectSingleNode(name);
			if (n == null)
			{
				return def;
			}
			return n.InnerText;
		}

		public static int ReadInt(System.Xml.XmlNode p, string name, int def)
		{
			var n = p.SelectSingleNode(name);
			if (n == null)
			{
				return def;
			}
			// Text such as "12abc", or a value beyond the int range, fails TryParse and returns
			// def instead of throwing.
			if (int.TryParse(n.InnerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i))
			{
				return i;
			}
			return def;
		}

		public static double ReadDouble(System.Xml.XmlNode p, string name, double def)
		{
			var n = p.SelectSingleNode(name);
			if (n == null)
			{
				return def;
			}
			if (double.TryParse(n.InnerText, NumberStyles.Number, CultureInfo.InvariantCulture, out var d))
			{
				return d;
			}
			return def;
		}

		public static bool ReadBool(System.Xml.XmlNode p, string name, bool def)
		{
			// The element is read as an integer, so only 1 gives true and 0, 2 or -1 give false.
			var i = ReadInt(p, name, def ? 1 : 0);
			return i == 1;
		}

		public static DateTime ReadDate(System.Xml.XmlNode p, string name, DateTime def)
		{
			var n = p.SelectSingleNode(name);
			if (n == null)
			{
				return def;
			}
			// This parse uses the current culture's date rules, not the invariant culture.
			if (DateTime.TryParse(n.InnerText, out var d))
				return d;
			return def;
		}
	}
}
