using System;
using System.Drawing;
using System.Collections.Generic;

namespace NorleRio.Orion.Model
{
	/// <summary>
	/// This is a data storage class for storing CKs 
	/// </summary>
	public class TrueTypeFontDotMatrixCache
	{
		#region Fields and Properties

		// Maximum number of fonts that should be cached.
		public static int CACHE_SIZE = 50;

		// List of fonts that are being cached.
		private List<FontCachedData> _fontCachedDataList = new List<FontCachedData>();

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns the cached font from the Cache if it exists, or returns a new FontCacheData object for the font.
		/// </summary>
		/// <param name="font"></param>
		/// <returns></returns>
		public FontCachedData GetFontOrAdd(Font font)
		{
			// Get font from cached fonts - or null if not found.
			FontCachedData item = GetCachedFont(font);
			// Fonts match by family name, size and style, so separate Font objects with the same
			// settings share one entry. A new entry is not filled with characters until
			// AddCharacter is called.
			if (item == null)
			{
				// If no FontCacheData exists for this font, Create a new one and use it.
				item = new FontCachedData(font);
			}

			// Update cache.
			UpdateCache(item);

			return item;
		}

		/// <summary>
		/// Returns the cached font from the collection or null if not found.
		/// </summary>
		/// <param name="font"></param>
		/// <returns></returns>
		public FontCachedData GetCachedFont(Font font)
		{
			// Loop through the cached fonts and compare them with the font to match.
			foreach (FontCachedData fcd in _fontCachedDataList)
			{
				// Compare font size, family name, and style - if it's all the same, we can use it for printing.
				if (fcd.Font.FontFamily.Name == font.FontFamily.Name && fcd.Font.Size == font.Size && fcd.Font.Style == font.Style)
				{
					// The list is kept in most-recently-used order, so the first match is also the
					// most recent one.
					return fcd;
				}
			}

			return null;
		}

		/// <summary>
		/// Sorts the font-cache to put most recently used first.
		/// </summary>
		/// <param name="lastUsedFont"></param>
		private void UpdateCache(FontCachedData lastUsedFont)
		{
			// FontCachedData does not override Equals, so this finds the same instance. A newly
			// created entry gives -1.
			int index = _fontCachedDataList.IndexOf(lastUsedFont);

			// Already first in list.  Nothing to do.
			if (index == 0) return;

			// Otherwise, put last used font at the top of the cache list.
			if (index > 0)
			{
				_fontCachedDataList.RemoveAt(index);
				_fontCachedDataList.Insert(0, lastUsedFont);
			}
			else if (index < 0)
			{
				_fontCachedDataList.Insert(0, lastUsedFont);
			}

			// If the cache is too big - delete the last one in the list.
			if (_fontCachedDataList.Count > CACHE_SIZE)
			{
				// Each call adds at most one entry, so removing one is enough to stay within
				// CACHE_SIZE. The evicted entry is not Reset, so a caller that still holds it
				// keeps its characters.
				_fontCachedDataList.RemoveAt(_fontCachedDataList.Count - 1);
			}
		}

		/// <summary>
		/// Looks through each font-cache to see if a character exists previously.  If there is, it 
		/// returns the CDM for that character - otherwise, null is returned.
		/// </summary>
		/// <param name="font"></param>
		/// <param name="character"></param>
		/// <returns></returns>
		public CharacterDotMatrix GetCharacterDotMatrix(Font font, char character)
		{
			// Get the previous stored cache.
			FontCachedData fcd = GetCachedFont(font);
			// A lookup here does not move the font to the front. Only GetFontOrAdd and
			// AddCharacterDotMatrixToCache change the order.
			if (fcd != null)
			{
				return fcd.GetCharacterDotMatrix(character);
			}
			return null;
		}

		/// <summary>
		/// This method adds character dot matrix(CDM) into the cache.
		/// </summary>
		/// <param name="font"></param>
		/// <param name="cdm"></param>
		public void AddCharacterDotMatrixToCache(Font font, CharacterDotMatrix cdm)
		{
			// Get the cached font state, or create a whole new one from scratch.
			FontCachedData fcd = GetFontOrAdd(font);
			
			fcd.AddCharacter(cdm);
		}

		/// <summary>
		/// Clear out the font cache.
		/// </summary>
		public void Clear()
		{
			// Reset each font cache individually - to hopefully speed garbage collection up.
			foreach(FontCachedData fcd in _fontCachedDataList)
			{
				// Reset sets the entry's matrix list to null. FontCachedData objects returned
				// before Clear must not be used afterwards.
				fcd.Reset();
			}

			_fontCachedDataList.Clear();
		}

		#endregion

	}

	/// <summary>
	/// This is a data storage class for cached CKs of a specified single font.
	/// </summary>
	public class FontCachedData
	{
		#region Fields and Properties

		private Font _font = null;
		private List<CharacterDotMatrix> _dotMatrixList = null;
		private int _minimumHeight = 0;

		/// <summary>
		/// Font settings, including font name size and style.
		/// </summary>
		public Font Font
		{
			get { return _font; }
		}

		/// <summary>
		/// Font cache's min height
		/// </summary>
		public int MinimumCharHeight
		{
			get { return _minimumHeight; }
			set { _minimumHeight = value; }
		}

		#endregion

		#region Construtor

		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="font"></param>
		public FontCachedData(Font font)
		{
			_font = font;
			_dotMatrixList = new List<CharacterDotMatrix>();
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds another character dot-matrix to the font cache.
		/// </summary>
		/// <param name="cdm"></param>
		public void AddCharacter(CharacterDotMatrix cdm)
		{
			// Only the first matrix stored for a character is kept. Adding the same character
			// again is ignored rather than replacing it.
			if (GetCharacterDotMatrix(cdm.Character) == null)
			{
				_dotMatrixList.Add(cdm);
			}
			return;
		}

		/// <summary>
		/// Got it from memory if there were any, otherwise return null
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		public CharacterDotMatrix GetCharacterDotMatrix(char ch)
		{
			foreach (CharacterDotMatrix cdm in _dotMatrixList)
			{
				if (cdm.Character == ch)
				{
					return cdm;
				}
			}
			return null;
		}

		/// <summary>
		/// Clears out the font cache.
		/// </summary>
		public void Reset()
		{
			_font = null;
			_minimumHeight = 0;
			_dotMatrixList.Clear();
			_dotMatrixList = null;
		}

		#endregion

	}
}
