// Stand-in for TextMeshPro (namespace TMPro): a text component that keeps its text and lays it out
// in a plain fixed-width line to answer GetTextInfo. Nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public class TextInfo
	{
		public int characterCount;
		public TMPro_CharacterInfo[] characterInfo;
	}

	public class TextMeshPro : MonoBehaviour
	{
		public string text = string.Empty;
		public float fontSize = 36f;

		/// <summary>Each character takes the same advance, a twentieth of the font size, on one line.</summary>
		public TextInfo GetTextInfo(string text)
		{
			TextInfo info = new TextInfo();
			info.characterCount = text.Length;
			info.characterInfo = new TMPro_CharacterInfo[text.Length];
			float advance = fontSize / 20f;
			for (int i = 0; i < text.Length; i++)
			{
				info.characterInfo[i].character = text[i];
				info.characterInfo[i].index = (short)i;
				info.characterInfo[i].bottomLeft = new Vector3(i * advance, 0f, 0f);
				info.characterInfo[i].topRight = new Vector3((i + 1) * advance, fontSize / 10f, 0f);
				info.characterInfo[i].isVisible = text[i] != ' ';
			}
			return info;
		}
	}
}
