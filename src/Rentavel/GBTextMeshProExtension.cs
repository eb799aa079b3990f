using System;
using UnityEngine;

using TMPro;

namespace Rentavel
{
	public static class GBTextMeshProExtension
	{
		/// <summary>The truncate symbol.</summary>
		public const string ELLIPSIS = "...";



		
		
		/// <summary>
		/// Sets the text for a label and trucatees it if its width (in world units) exeeds maxWidth.
		/// </summary>
		/// <remarks>This <c>TextMeshPro</c> extension method sets the <c>TextMeshPro</c> text to the given string
		/// and then truncates the text with an ellipsis ('...') as neccessary to ensure that the label's width
		/// does not exceed maxWidth.  Unlike the widget TruncateWidget, this function trunates the text immediately
		/// and not in LateUpdate.
		/// </remarks>
		/// <param name="value">The text will be set on this label and truncated if neccessary.</param>
		/// <param name="text">the text to set on the label and truncae if neccessary.</param>
		/// <param name="maxWidth">Max width of the label in world units before the text is truncated</param>
		/// <param name="truncateMiddle">If <c>true</c>, text is truncated in the middle[default] given some other
		///   coniditions. Otherwise the text is truncated at the end.</param>
		/// <param name="symbol">The symbol used for truncation.  The default is "..."</param>
		public static void SetTextAndTruncate( this TextMeshPro value, string text, float maxWidth, bool truncateMiddle = true, string symbol = ELLIPSIS )
		{
			if ( null == value ) 
			{
				return;
			}

			value.text = text;
			// use widgets width and call the core method
			TruncateText( value, maxWidth, truncateMiddle, symbol );
		}
		

		
		/// <summary>
		/// Truncates the text with an elipse ('...') if the label's width exceeds maxWidth and sets
		/// the label's text to the truncated string.
		/// </summary>
		/// <remarks>This extension **directly** sets the label's text to the truncated string and does
		/// not use late update, it acts immediately.</remarks>
		/// <param name="value">The text will be truncated and set on this label.</param>
		/// <param name="maxWidth">Max width of the label in world units before the text is truncated.</param>
		/// <param name="truncateMiddle">If <c>true</c>, text is truncated in the middle[default] given some other
		///   coniditions. Otherwise the text is truncated at the end.</param>
		/// <param name="symbol">The symbol used for truncation.  The default is "..."</param>
		public static void TruncateText( this TextMeshPro value, float maxWidth, bool truncateMiddle = true, string symbol = ELLIPSIS )
		{
			// early error tests
			if ( null == value ) 
			{
				return;
			}

			// define starting truncated text as text
			string sourceText = value.text;
			string truncatedText = sourceText;

			// Calculate maxTextWidth assuming text's scale is 1 or the maxWidth takes text's scale into account:
			for (float width = GetTextWidth( value, truncatedText ); width > maxWidth && truncatedText.Length > 0; truncatedText = truncatedText.Substring( 0, truncatedText.Length - 1), width = GetTextWidth( value, truncatedText )) {}


			// The label is only rewritten when trimming happened.
			if ( value.text.Length != truncatedText.Length ) 
			{
				if ( !String.IsNullOrEmpty( symbol ) && symbol.Length > 0 ) 
				{
					// The middle form keeps the head and the tail of the original text. For
					// example, with 10 characters left and "..." there are 7 available, giving 3
					// from the start and 4 from the end. With fewer than two left beside the
					// symbol, the end form is used.
					if ( truncateMiddle && ( truncatedText.Length >= ( symbol.Length + 2 )) )
					{
						int charsAvailable = truncatedText.Length - symbol.Length;
						int halfCharsAvailable = charsAvailable / 2;
						int truncatedRightLength = ( charsAvailable - halfCharsAvailable );
						
						truncatedText =
							sourceText.Substring( 0, halfCharsAvailable ) + symbol + sourceText.Substring( sourceText.Length - truncatedRightLength );
					} 
					else 
					{
						// When the fitted text is shorter than the symbol, it is cut to nothing
						// and the result is just the symbol, which may itself exceed maxWidth.
						int trimLength = ( symbol.Length > truncatedText.Length ) ? truncatedText.Length : symbol.Length; //if maxwidth extremely smalls
						truncatedText = truncatedText.Substring( 0, truncatedText.Length - trimLength );
						truncatedText += symbol;
					}
				}

				// cool, lets push the new label in immediately.
				value.text = truncatedText;

			} //if text has changed
			


		}
		

		

		/// <summary>
		/// Gets the width of the text in world units (scale adjusted).
		/// </summary>
		/// <returns>The text width.</returns>
		/// <param name="text">the text to measure.</param>
		public static float GetTextWidth( this TMPro.TextMeshPro value, string text = null )
		{
			if (text == null && null != value)
			{
				text = value.text;
			}

			if (string.IsNullOrEmpty(text)) 
			{
				return 0.0f;
			}

			TMPro.TextInfo info = value.GetTextInfo(text);
			if (info == null || info.characterCount == 0) 
			{
				return 0.0f;
			}

			// The width is measured from the first glyph's left edge to the last glyph's right
			// edge, so trailing spaces that have no visible glyph may not count.
			return info.characterInfo[info.characterCount - 1].topRight.x - info.characterInfo[0].bottomLeft.x;
		}
		


	}
}
