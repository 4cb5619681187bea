/*
 * Shared UI colours kept as public static fields that are not readonly, so an assignment anywhere
 * changes them for every later reader.
 */
using UnityEngine;

namespace hotfix
{
	/// <summary>The UI's colours: rich-text prefixes, yes/no, item qualities 1..6 and stat rows.</summary>
	public class GValue
	{
		/// <summary>
		/// Rich-text opener matching color_yes: 0x3C = 60 and 60/255 ≈ 0.24. The text after it
		/// needs a closing &lt;/color&gt;.
		/// </summary>
		public static string Scolor1 = "<color=#3CFF3C>";
		public static string Scolor2 = "<color=#FF4040>";

		public static Color color_yes = new Color(0.24f, 1f, 0.24f, 1f);
		public static Color color_no = new Color(1f, 0.25f, 0.25f, 1f);

		public static Color color_zb1 = new Color(1f, 1f, 1f, 1f);
		/// <summary>
		/// Same value as color_sx3.
		/// </summary>
		public static Color color_zb2 = new Color(0.3f, 1f, 0.3f, 1f);
		public static Color color_zb3 = new Color(0.3f, 0.6f, 1f, 1f);
		public static Color color_zb4 = new Color(0.8f, 0.4f, 1f, 1f);
		public static Color color_zb5 = new Color(1f, 0.6f, 0.1f, 1f);
		/// <summary>
		/// Same value as color_no.
		/// </summary>
		public static Color color_zb6 = new Color(1f, 0.25f, 0.25f, 1f);

		public static Color color_sx1 = new Color(1f, 0.85f, 0.3f, 1f);
		public static Color color_sx2 = new Color(0.6f, 0.6f, 0.6f, 1f);
		public static Color color_sx3 = new Color(0.3f, 1f, 0.3f, 1f);
		public static Color color_sx4 = new Color(0.3f, 0.8f, 1f, 1f);
	}
}
