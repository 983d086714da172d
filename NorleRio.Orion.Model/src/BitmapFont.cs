/*
 * Base class for fonts whose glyphs are stored as per-character dot matrices read from a font file
 * by a derived class. Initialize or LoadFont must run first: each allocates one CharacterDotMatrix
 * list per font form, then calls DoLoadFontInfo to fill them and UpdateCharWidth to derive the
 * width. Lookups search list 0 and call DoLoadFontData when the matching entry has no matrix yet.
 * For multi-form fonts, an Arabic context rule picks an alternate form list based on the
 * neighbouring characters. Equality and hashing use the file name, face name, font type and pixel
 * size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NorleRio.Orion.Utility;

namespace NorleRio.Orion.Model
{
  /// <summary>
  /// Abstract class of BitmapFont
  /// </summary>
  public abstract class BitmapFont : IFont
  {
    protected FontTypeEnum _fontType;
    protected string _fontFileFullName;
    protected string _fontFileName;
    protected string _fontName;
    protected int _fontSize;
    /// <summary>
    /// Sign-encoded width set by UpdateCharWidth: positive when the base-form glyph widths matched,
    /// the negated maximum width when they differed, and zero when no glyph has a nonzero width.
    /// </summary>
    protected int _charWidth;

    /// <summary>
    /// Maybe a font file contains multi forms(e.g. Arabic: Inital, Medial, Final, Isolated) of characters.
    /// And each form has a different character dot matrix.
    /// </summary>
    protected int _fontFormCount = 1;

    /// <summary>
    /// One list per form, sized by Initialize or LoadFont; index 0 holds the base glyphs used for
    /// lookup and width, and higher indexes are chosen by casting a FontFormIndexEnum value to int.
    /// </summary>
    protected List<CharacterDotMatrix>[] _characterDotMatrixes = null;

    /// <summary>
    /// The character mapper id to be used for loading/displaying this font.
    /// </summary>
    protected string _charMapperId;

    protected bool _isRightToLeft;

    // cached data
    protected string _initialFormPrefixChars = null;
    /// <summary>
    /// Both caches are filled together on the first Arabic form lookup and reused after that; they
    /// hold the mapped versions of the Arabic prefix and delimiter character sets.
    /// </summary>
    protected string _spaceDelimiterChars = null;

    protected BitmapFont()
    {
    }

    protected abstract bool DoLoadFontInfo(string fontFile, PropertyList fontSizeMapper);

    protected abstract bool DoLoadFontData(string fontFile, Char ch);

    #region IFont Members

    public FontTypeEnum FontType
    {
      get { return _fontType; }
    }

    public FontPrinterTypeEnum FontPrinterType
    {
      get
      {
        // The DOD test checks the short file name, while the FNT test checks the full path; a name
        // matching neither reports both printer types as combined flags.
        if (_fontFileName.EndsWith(".DOD", StringComparison.OrdinalIgnoreCase))
          return FontPrinterTypeEnum.DODFont;
        if (_fontFileFullName.EndsWith(".FNT", StringComparison.OrdinalIgnoreCase))
          return FontPrinterTypeEnum.PZFont;
        return FontPrinterTypeEnum.DODFont|FontPrinterTypeEnum.PZFont;
      }
    }

    public string FontFileFullName
    {
      get { return _fontFileFullName; }
    }

    public string FontFileName
    {
      get { return _fontFileName; }
    }

    public string FontFaceName
    {
      get { return _fontName; }
    }

    public int FontNamedSize
    {
      get { return _fontSize; }
    }

    /// <summary>
    /// Both size properties return the same _fontSize value.
    /// </summary>
    public int FontPixelSize
    {
      get { return _fontSize; }
    }

    public bool IsFixedWidth
    {
      // True only when UpdateCharWidth stored a positive width; MaxCharWidth below removes the
      // sign.
      get { return _charWidth > 0; }
    }

    public bool ContainsMultiFontForms
    {
      get { return _fontFormCount > 1; }
    }

    public int MaxCharWidth
    {
      get
      {
        return _charWidth > 0 ? _charWidth : -_charWidth;
      }
    }

    public string FontCharMapperId
    {
      get { return _charMapperId; }
      set { _charMapperId = value; }
    }

    public bool IsRightToLeft
    {
      get { return _isRightToLeft; }
      set { _isRightToLeft = value; }
    }

    public IList<CharacterDotMatrix> GetCharacterDotMatrixList(int index)
    {
      return _characterDotMatrixes[index];
    }

    /// <summary>
    /// Linear search where the first match wins and null means not found; unlike
    /// GetCharacterDotMatrix(char), it never triggers lazy loading.
    /// </summary>
    protected static CharacterDotMatrix GetCharacterDotMatrixFromList(IList<CharacterDotMatrix> cdmList, Char ch)
    {
      foreach (CharacterDotMatrix cdm in cdmList)
      {
        if (cdm.Character == ch)
          return cdm;
      }
      return null;
    }

    /// <summary>
    /// Splits a trailing decimal number off the file name, e.g. C2210(23x23)100.FNT gives baseName
    /// C2210(23x23) and size 100. If that tail does not parse, the whole name becomes the base and
    /// the size is -1.
    /// </summary>
    public static void ParseFontFileName(string fontFileName, out string baseName, out int size)
    {
      baseName = string.Empty;
      size = -1;
      string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fontFileName);
      //try getting size from the tail of the font file name first, e.g. C2210(23x23)100.FNT => C2210(23x23) 100
      int endPos = fileNameWithoutExtension.Length;
      // Walks backwards over trailing ASCII digits, so endPos stops at the first digit of that run
      // (or stays at Length if there are none).
      while (endPos > 0)
      {
        if (fileNameWithoutExtension[endPos - 1] < '0' || fileNameWithoutExtension[endPos - 1] > '9')
          break;
        --endPos;
      }
      if (GeneralUtility.TryParseStringToInt32(fileNameWithoutExtension.Substring(endPos), out size))
      {
        baseName = fileNameWithoutExtension.Substring(0, endPos);
      }
      else
      {
        baseName = fileNameWithoutExtension;
        size = -1;
      }
    }

    /// <summary>
    /// Clears the matrix data of every entry in every form, but the entries themselves stay in
    /// their lists.
    /// </summary>
    public void ClearCDMList()
    {
      foreach (List<CharacterDotMatrix> cdmList in _characterDotMatrixes)
      {
        foreach (CharacterDotMatrix cdm in cdmList)
        {
          cdm.ClearDotMatrix();
        }
      }
    }

    /// <summary>
    /// Searches only the base form; when the entry has no matrix, it asks DoLoadFontData to load it
    /// and returns the same entry object.
    /// </summary>
    public CharacterDotMatrix GetCharacterDotMatrix(Char ch)
    {
      foreach (CharacterDotMatrix cdm in _characterDotMatrixes[0])
      {
        if (cdm.Character == ch)
        {
          if (cdm.DotMatrix == null)
          {
            DoLoadFontData(_fontFileFullName, ch);
          }
          return cdm;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns null when pos is out of range. Otherwise it starts from the base glyph (loaded on
    /// demand) and, for multi-form fonts, swaps in the matching entry from the chosen form list if
    /// one exists. Alternate entries are not lazy-loaded here.
    /// </summary>
    public CharacterDotMatrix GetCharacterDotMatrix(string text, int pos)
    {
      if (pos < 0 || pos >= text.Length)
        return null;

      CharacterDotMatrix cdm = GetCharacterDotMatrix(text[pos]);

      if (ContainsMultiFontForms)
      {
        FontFormIndexEnum formIndex = GetFontFormIndex(text, pos);
        if (formIndex > 0)
        {
          CharacterDotMatrix cdmAlt = GetCharacterDotMatrixFromList(_characterDotMatrixes[(int)formIndex], text[pos]);
          if (cdmAlt != null)
            cdm = cdmAlt;
        }
      }

      return cdm;
    }

    /// <summary>
    /// Fonts with any mapper id other than Arabic (case-insensitive) always get Isolated. For
    /// Arabic, the characters just before and after pos decide the form, and a text boundary counts
    /// as a space.
    /// </summary>
    private FontFormIndexEnum GetFontFormIndex(string text, int pos)
    {
      FontFormIndexEnum fontFormIndex = FontFormIndexEnum.Isolated;
      if (FontCharMapperId.Equals("Arabic", StringComparison.OrdinalIgnoreCase))
      {
        if (_initialFormPrefixChars == null)
        {
          _initialFormPrefixChars = FontCharMapperSetting.UpdateTextWithMappedChars(FontCharMapperId, FontCharMapperSetting.GetArabicInitialFormPrefixChars());
          _spaceDelimiterChars = FontCharMapperSetting.UpdateTextWithMappedChars(FontCharMapperId, FontCharMapperSetting.GetArabicSpaceDelimiterChars());
        }

        char prefix = ' ';
        char postfix = ' ';
        if (pos > 0)
          prefix = text[pos - 1];
        if (pos < text.Length - 1)
          postfix = text[pos + 1];

        // Delimiter characters are treated exactly like a space when choosing the form.
        if (_spaceDelimiterChars.IndexOf(prefix) >= 0)
          prefix = ' ';
        if (_spaceDelimiterChars.IndexOf(postfix) >= 0)
          postfix = ' ';

        // After a character from the initial-form prefix set, the glyph starts a new joined run,
        // so it can only be Initial or Isolated.
        if (_initialFormPrefixChars.IndexOf(prefix) >= 0)
        {
          if (postfix == ' ')
            fontFormIndex = FontFormIndexEnum.Isolated;
          else
            fontFormIndex = FontFormIndexEnum.Initial;
        }
        else //use "medial" or "final":
        {
          // Example: in "abc" with no special characters, pos 0 gives Initial, pos 1 gives Medial,
          // pos 2 gives Final, and a lone "a" gives Isolated.
          if (prefix == ' ' && postfix == ' ')
            fontFormIndex = FontFormIndexEnum.Isolated;
          else if (prefix == ' ')
            fontFormIndex = FontFormIndexEnum.Initial;
          else if (postfix == ' ')
            fontFormIndex = FontFormIndexEnum.Final;
          else
            fontFormIndex = FontFormIndexEnum.Medial;
        }
      }
      return fontFormIndex;
    }

    /// <summary>
    /// Resets the form lists even when loading fails, so any earlier glyph data is dropped. parms
    /// is passed on as a PropertyList, or as null when it is some other type.
    /// </summary>
    public bool Initialize(string fontFilePathName, int fontFormCount, object parms)
    {
      _fontFormCount = fontFormCount;
      _characterDotMatrixes = new List<CharacterDotMatrix>[_fontFormCount];
      for (int j = 0; j < fontFormCount; j++)
      {
        _characterDotMatrixes[j] = new List<CharacterDotMatrix>();
      }
      if (!string.IsNullOrEmpty(fontFilePathName) && File.Exists(fontFilePathName))
      {
        if (DoLoadFontInfo(fontFilePathName, parms as PropertyList))
        {
          UpdateCharWidth();
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Loads and inializes font data from the specified font file.
    /// This method is called when a font file is being validated and preloaded during the initial scan of font files.
    /// </summary>
    /// <param name="fontFilePathName"></param>
    /// <param name="fontFormCount"></param>
    /// <returns></returns>
    public bool LoadFont(string fontFilePathName, int fontFormCount)
    {
      _fontFormCount = fontFormCount;
      _characterDotMatrixes = new List<CharacterDotMatrix>[_fontFormCount];
      for (int j = 0; j < fontFormCount; j++)
      {
        _characterDotMatrixes[j] = new List<CharacterDotMatrix>();
      }
      // Unlike Initialize, this passes no size mapper and, on success, also loads the first base
      // glyph so that matrix data is in memory.
      if (File.Exists(fontFilePathName))
      {
        if (DoLoadFontInfo(fontFilePathName, null))
        {
          // updated char width
          UpdateCharWidth();
          if (_characterDotMatrixes[0].Count > 0)
          {
            // load all characters map into memory
            GetCharacterDotMatrix(_characterDotMatrixes[0][0].Character);
          }
          return true;
        }
      }
      return false;
    }

    public override string ToString()
    {
      return _fontName;
    }

    /// <summary>
    /// Two fonts are equal when their file names and face names match case-insensitively and their
    /// type and pixel size are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj == null || !(obj is IFont))
        return false;
      IFont font = obj as IFont;
      if (this == font)
        return true;
      if (FontFileName.Equals(font.FontFileName, StringComparison.OrdinalIgnoreCase) &&
        FontFaceName.Equals(font.FontFaceName, StringComparison.OrdinalIgnoreCase) &&
        FontType == font.FontType &&
        FontPixelSize == font.FontPixelSize)
        return true;

      return false;
    }

    public override int GetHashCode()
    {
      // Uses the same fields and case-insensitive comparer as Equals, so fonts that compare equal
      // get the same hash.
      int hash = StringComparer.OrdinalIgnoreCase.GetHashCode(FontFileName ?? string.Empty);
      hash = hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(FontFaceName ?? string.Empty);
      hash = hash * 31 + FontType.GetHashCode();
      return hash * 31 + FontPixelSize;
    }

    #endregion

    #region Static helpers

    public static int GetSizeFromFontFileName(string fontFileName)
    {
      string baseName; int size;
      ParseFontFileName(fontFileName, out baseName, out size);
      return size;
    }

    #endregion

    /// <summary>
    /// The first nonzero width is the reference, and any later width that differs from it causes
    /// the maximum to be stored negated. Example: widths 8,8,8 give 8, while widths 8,10,6 give -10
    /// and MaxCharWidth 10.
    /// </summary>
    public int UpdateCharWidth()
    {
      _charWidth = 0;
      int maxDotWidth = 0;
      bool fixedWidth = false;
      foreach (CharacterDotMatrix cdm in _characterDotMatrixes[0])
      {
        if (_charWidth == 0)
          _charWidth = cdm.Width;
        if (_charWidth != cdm.Width)
          fixedWidth = true;
        if (maxDotWidth < cdm.Width)
          maxDotWidth = cdm.Width;
      }
      _charWidth = fixedWidth ? -maxDotWidth : maxDotWidth;
      return _charWidth;
    }
  }
}
