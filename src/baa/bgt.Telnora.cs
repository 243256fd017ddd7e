namespace baa
{
	public static partial class bgt
	{
		// Apollonius2d: entity-type keys, sorted letters of C(ircle), L(ine), P(oint)
		public static string Ba() => "CCC";
		/// <summary>
		/// Because the letters are sorted, one key covers every order of the same entities, for
		/// example CCL and never CLC.
		/// </summary>
		public static string BB() => "CCL";
		public static string Bb() => "CLL";
		public static string BC() => "CCP";
		public static string Bc() => "CLP";
		public static string BD() => "CPP";
		public static string Bd() => "LLL";
		public static string BE() => "LLP";
		public static string Be() => "LPP";
		public static string BF() => "PPP";
		public static string Bf() => "Unsupported combination of entities for a tangent circle";
		/// <summary>
		/// Pairs follow the same sorted order, CL and never LC.
		/// </summary>
		public static string BG() => "PP";
		public static string Bg() => "LL";
		public static string BH() => "CC";
		public static string Bh() => "CL";
		public static string BI() => "CP";
		public static string Bi() => "LP";
		public static string BJ() => "Unsupported combination of entities for a tangent circle with radius";
		// Bijection
		public static string Bj() => "Bijection: {0} pairs of {1} and {2}";
		public static string BK() => "Value not found in bijection";
		public static string Bk() => "Key already in bijection";
		public static string BL() => "Value already in bijection";
		// Convolve2d
		public static string Bv() => "Convolution: no outgoing segment at the start vertex";
		public static string BW() => "Convolution: segment not found at its target vertex";
		public static string Bw() => "Convolution: no outgoing segment found at vertex";
		public static string aL() => ")";
		// InvariantFormat: decimal point
		public static string au() => ".";
	}
}
