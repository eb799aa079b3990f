/*
 * Shared text-mesh types: enums for alignment, style flags, masking, texture mapping and
 * distance-transform progress, plus structs that hold per-character layout, mesh vertex arrays and
 * overall text metrics.
 */
namespace TMPro
{
	/// <summary>
	/// Text alignment options
	/// </summary>
	public enum AlignmentTypes
	{
		Left = 0,
		Center = 1,
		Right = 2,
		Justified = 3,
	}


	/// <summary>
	/// Text Rendering Style
	/// </summary>
	public enum FontStyles
	{
		/// <summary>
		/// Each basic style is one bit and the combinations are ORs, so BoldItalicUnderline = 1 | 2
		/// | 4 = 7.
		/// </summary>
		Normal = 0x0, 
		Bold = 0x1, 
		Italic = 0x2,
		Underline = 0x4,
		BoldItalic = Bold | Italic, 
		BoldUnderline = Bold | Underline, 
		BoldItalicUnderline = Bold | Italic | Underline,
		ItalicUnderline = Italic | Underline
	}


	public enum MaskingTypes
	{
		MaskOff = 0, 
		MaskHard = 1, 
		MaskSoft = 2
	}


	public enum TextureMappingOptions
	{
		Character = 0,
		Line = 1,
		Paragraph = 2,
		/// <summary>
		/// MatchAspect has no explicit value, so it follows Paragraph and equals 3.
		/// </summary>
		MatchAspect
	}

	public enum MaskingOffsetMode
	{
		Percentage = 0,
		Pixel = 1
	}

	public enum Compute_DistanceTransform_EventTypes
	{
		Processing = 0,
		Completed
	}

	/// <summary>
	/// This is a mutable value type, so assigning it copies every field, and changing a copy leaves
	/// the original element unchanged.
	/// </summary>
	public struct TMPro_CharacterInfo
	{
		public char character;
		public short lineNumber;
		public short charNumber;
		public short index;
		public short vertexIndex;
		public UnityEngine.Vector3 bottomLeft;
		public UnityEngine.Vector3 topRight;
		public float topLine;
		public float baseLine;
		public float bottomLine;
		public float aspectRatio;
		public float scale;
		public UnityEngine.Color32 color;
		public FontStyles style;
		public bool isVisible;
	}

	public struct TMPro_MeshInfo
	{
		/// <summary>
		/// The array fields are references, so a copied struct shares the same vertex data.
		/// </summary>
		public UnityEngine.Vector3[] vertices;
		public UnityEngine.Vector2[] uv0s;
		public UnityEngine.Vector2[] uv2s;
		public UnityEngine.Color32[] vertexColors;
		public UnityEngine.Vector3[] normals;
		public UnityEngine.Vector4[] tangents;
	}

	public struct TMPro_TextMetrics
	{
		public int characterCount;
		public int wordCount;
		public int spaceCount;
		public int lineCount;
		public UnityEngine.Rect textRect;
	}
}
