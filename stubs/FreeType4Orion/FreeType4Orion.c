/*
 * Stands in for the vendor's FreeType4Orion library (FreeType4Orion.dll), the native text renderer that
 * NorleRio.Orion.Model's FreeTypeAPI calls through P/Invoke. Written from those callers (FreeTypeAPI,
 * FreeTypeTextBitmapGenerator, FontManager); FreeType (libfreetype6) does the font work.
 *
 * What the callers rely on:
 * - Return value 0 is success; anything else is a FreeType error code (or -1 for bad arguments).
 * - Every buffer handed out is malloc'ed and released by the caller through Orion_FreeMemory.
 * - Texts arrive as UTF-16 (LPWStr). charsetText, when given, holds per character the code in the
 *   face's non-Unicode charmap (Orion_GetCodePageForCharMap tells which), multi-byte codes packed
 *   first byte lowest; the UTF-16 text still decides line breaks.
 * - Bitmaps are 1 bit per dot, leftmost dot in bit 0x80, rows padded to bmpBitsAlignment bits (the
 *   callers pass 32: the stride of a GDI+ Format1bppIndexed bitmap, into which the rows are copied
 *   as they are). A clear bit is a dot (palette index 0, black), a set bit is blank.
 * - Layout follows the bitmap-font generator of the Model (BitmapFontTextBitmapGenerator): lines break
 *   at every '\n' and '\r', trailing empty lines are dropped, lines are line_height + line_space dots
 *   apart, char_space dots go between the characters of a line, a box size > 0 is the box, < 0 the
 *   least size, 0 fits the text; the margins are added around the box. Alignment is the
 *   ElementAlignmentEnum value (top/middle/bottom x left/center/right/justify, 0x4000 fit content).
 * - Font: height is the em size in pixels, width_x scales glyphs and advances horizontally (0 means
 *   half width), bold and italic are simulated (emboldening by boldFactor x height, slanting by
 *   italicFactor) when the face itself is not bold or italic; underline and strikeout are drawn.
 */
#include <ft2build.h>
#include FT_FREETYPE_H
#include FT_OUTLINE_H
#include FT_SFNT_NAMES_H
#include FT_TRUETYPE_TABLES_H
#include FT_TRUETYPE_IDS_H
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

/* Limits of the Model's bitmaps (MonoBitmapDotMatrixHelper.MAX_BITMAP_WIDTH / MAX_BITMAP_HEIGHT). */
#define MAX_BITMAP_WIDTH (102400 * 2)
#define MAX_BITMAP_HEIGHT 10240

typedef struct {
    const char *font_file;
    uint32_t face_index;
    float height;            /* em size, pixels */
    int32_t line_height;     /* line pitch, pixels */
    uint8_t italic;
    uint8_t bold;
    uint8_t underline;
    uint8_t strikeout;
    int32_t outline;
    double width_x;
    int32_t char_space;      /* pixels */
    int32_t line_space;      /* pixels */
} Orion_Font;

typedef struct {
    int32_t line_count;
    int32_t *line_start_pos;
    int32_t *line_end_pos;
    int32_t *line_width;
    int32_t left_most_x;
    int32_t right_most_x;
    int32_t width;
    int32_t height;
} Orion_Text_Info;

/* ---------------------------------------------------------------- library and face cache */

typedef struct {
    char *file;
    long index;
    FT_Face face;
    unsigned long used;
} CachedFace;

static FT_Library library = NULL;
static CachedFace *faces = NULL;
static unsigned int max_faces = 0;
static unsigned long use_clock = 0;
static float italic_factor = 0.2125566f;   /* tan(12 degrees) */
static float bold_factor = 1.0f / 24.0f;
static int bold_simulate = 1;

EXPORT void Orion_FreeMemory(void *mem)
{
    free(mem);
}

EXPORT void Orion_Done_TextInfo(Orion_Text_Info *info)
{
    if (info == NULL) return;
    free(info->line_start_pos);
    free(info->line_end_pos);
    free(info->line_width);
    memset(info, 0, sizeof(*info));
}

EXPORT void Orion_Done_FreeType(void)
{
    unsigned int i;
    if (faces != NULL) {
        for (i = 0; i < max_faces; i++) {
            if (faces[i].face != NULL) FT_Done_Face(faces[i].face);
            free(faces[i].file);
        }
        free(faces);
        faces = NULL;
    }
    max_faces = 0;
    if (library != NULL) FT_Done_FreeType(library);
    library = NULL;
}

/* Faces stay open in a small cache (maxCachedFaces of them, least recently used goes first); sizes
   are set per call, so maxCachedSize and maxCachedBytes have nothing more to bound here. A factor of
   0 or less keeps the default (tan 12 degrees, 1/24). */
EXPORT int32_t Orion_InitFreeType(uint32_t maxCachedFaces, uint32_t maxCachedSize, uint32_t maxCachedBytes,
    float italicFactor, float boldFactor, uint8_t boldSimulate)
{
    FT_Error error;
    (void)maxCachedSize;
    (void)maxCachedBytes;
    if (italicFactor > 0) italic_factor = italicFactor;
    if (boldFactor > 0) bold_factor = boldFactor;
    bold_simulate = boldSimulate != 0;
    if (library != NULL) return 0;
    error = FT_Init_FreeType(&library);
    if (error) return error;
    max_faces = maxCachedFaces > 0 ? maxCachedFaces : 1;
    faces = calloc(max_faces, sizeof(CachedFace));
    if (faces == NULL) {
        Orion_Done_FreeType();
        return FT_Err_Out_Of_Memory;
    }
    return 0;
}

/* Opens a face of a file named as the Windows callers name it: '\\' separates folders there. */
static FT_Error open_face(const char *file, long index, FT_Face *face)
{
    FT_Error error;
    char *path, *p;
    if (file == NULL) return FT_Err_Cannot_Open_Resource;
    path = strdup(file);
    if (path == NULL) return FT_Err_Out_Of_Memory;
    for (p = path; *p; p++)
        if (*p == '\\') *p = '/';
    error = FT_New_Face(library, path, index, face);
    free(path);
    return error;
}

static FT_Error get_face(const char *file, long index, FT_Face *face)
{
    unsigned int i, slot = 0;
    FT_Error error;
    if (library == NULL) return FT_Err_Invalid_Library_Handle;
    if (file == NULL || file[0] == '\0' || index < 0) return FT_Err_Cannot_Open_Resource;
    for (i = 0; i < max_faces; i++) {
        if (faces[i].face != NULL && faces[i].index == index && strcmp(faces[i].file, file) == 0) {
            faces[i].used = ++use_clock;
            *face = faces[i].face;
            return 0;
        }
        if (faces[i].used < faces[slot].used) slot = i;
    }
    if (faces[slot].face != NULL) FT_Done_Face(faces[slot].face);
    free(faces[slot].file);
    memset(&faces[slot], 0, sizeof(CachedFace));
    error = open_face(file, index, face);
    if (error) return error;
    faces[slot].file = strdup(file);
    faces[slot].index = index;
    faces[slot].face = *face;
    faces[slot].used = ++use_clock;
    return 0;
}

/* ---------------------------------------------------------------- font information */

/* Family name records (name ids 1 and 16) of the file's first face, each as platform, encoding,
   language and name id (16 bits each, little-endian), a 32-bit length and the name's bytes as the
   name table holds them. */
EXPORT int32_t Orion_GetFontFamilyNames(const char *file, int32_t *count, unsigned char **familyNames, int32_t *totalLength)
{
    FT_Face face;
    FT_SfntName name;
    FT_UInt i, n;
    FT_Error error;
    size_t total = 0;
    unsigned char *buffer, *p;
    int32_t found = 0;

    *count = 0;
    *familyNames = NULL;
    *totalLength = 0;
    if (library == NULL) return FT_Err_Invalid_Library_Handle;
    error = open_face(file, 0, &face);
    if (error) return error;

    n = FT_Get_Sfnt_Name_Count(face);
    for (i = 0; i < n; i++)
        if (FT_Get_Sfnt_Name(face, i, &name) == 0 && (name.name_id == TT_NAME_ID_FONT_FAMILY || name.name_id == TT_NAME_ID_TYPOGRAPHIC_FAMILY))
            total += 12 + name.string_len;
    if (total == 0) {
        FT_Done_Face(face);
        return 0;
    }
    buffer = malloc(total);
    if (buffer == NULL) {
        FT_Done_Face(face);
        return FT_Err_Out_Of_Memory;
    }
    p = buffer;
    for (i = 0; i < n; i++) {
        if (FT_Get_Sfnt_Name(face, i, &name) != 0 || (name.name_id != TT_NAME_ID_FONT_FAMILY && name.name_id != TT_NAME_ID_TYPOGRAPHIC_FAMILY))
            continue;
        uint16_t fields[4] = { name.platform_id, name.encoding_id, name.language_id, name.name_id };
        int k;
        for (k = 0; k < 4; k++) {
            *p++ = (unsigned char)(fields[k] & 0xFF);
            *p++ = (unsigned char)(fields[k] >> 8);
        }
        for (k = 0; k < 4; k++) *p++ = (unsigned char)((name.string_len >> (8 * k)) & 0xFF);
        memcpy(p, name.string, name.string_len);
        p += name.string_len;
        found++;
    }
    FT_Done_Face(face);
    *count = found;
    *familyNames = buffer;
    *totalLength = (int32_t)total;
    return 0;
}

/* Family and style name of every face in the file: two arrays of count strings, every string and
   both arrays to be freed by the caller. */
EXPORT int32_t Orion_GetFaceAndStyleNameList(const char *file, int32_t *count, char ***faceNames, char ***styleNames)
{
    FT_Face face;
    FT_Error error;
    long n, i;
    char **familyList, **styleList;

    *count = 0;
    *faceNames = NULL;
    *styleNames = NULL;
    if (library == NULL) return FT_Err_Invalid_Library_Handle;
    error = open_face(file, -1, &face);
    if (error) return error;
    n = face->num_faces;
    FT_Done_Face(face);
    if (n <= 0) return FT_Err_Invalid_File_Format;

    familyList = calloc(n, sizeof(char *));
    styleList = calloc(n, sizeof(char *));
    if (familyList == NULL || styleList == NULL) {
        free(familyList);
        free(styleList);
        return FT_Err_Out_Of_Memory;
    }
    for (i = 0; i < n; i++) {
        error = open_face(file, i, &face);
        if (error) break;
        familyList[i] = strdup(face->family_name != NULL ? face->family_name : "");
        styleList[i] = strdup(face->style_name != NULL ? face->style_name : "");
        FT_Done_Face(face);
    }
    if (error) {
        for (i = 0; i < n; i++) {
            free(familyList[i]);
            free(styleList[i]);
        }
        free(familyList);
        free(styleList);
        return error;
    }
    *count = (int32_t)n;
    *faceNames = familyList;
    *styleNames = styleList;
    return 0;
}

/* The code page of the face's charmap when it has no Unicode one (42 = symbol), else 0: the caller
   then passes the text itself. */
static int code_page_of(FT_Face face, FT_CharMap *charmap)
{
    static const struct { FT_Encoding encoding; int codePage; } pages[] = {
        { FT_ENCODING_MS_SYMBOL, 42 }, { FT_ENCODING_SJIS, 932 }, { FT_ENCODING_PRC, 936 },
        { FT_ENCODING_BIG5, 950 }, { FT_ENCODING_WANSUNG, 949 }, { FT_ENCODING_JOHAB, 1361 },
        { FT_ENCODING_APPLE_ROMAN, 10000 }
    };
    int i, k;
    for (i = 0; i < face->num_charmaps; i++)
        if (face->charmaps[i]->encoding == FT_ENCODING_UNICODE) return 0;
    for (k = 0; k < (int)(sizeof(pages) / sizeof(pages[0])); k++)
        for (i = 0; i < face->num_charmaps; i++)
            if (face->charmaps[i]->encoding == pages[k].encoding) {
                if (charmap != NULL) *charmap = face->charmaps[i];
                return pages[k].codePage;
            }
    return 0;
}

EXPORT int32_t Orion_GetCodePageForCharMap(Orion_Font font)
{
    FT_Face face;
    if (get_face(font.font_file, (long)(int32_t)font.face_index, &face) != 0) return 0;
    return code_page_of(face, NULL);
}

/* ---------------------------------------------------------------- layout */

typedef struct {
    FT_Face face;
    const uint16_t *text;
    int length;
    const int32_t *charset;
    int symbol;                 /* charset holds symbol codes (0xF0xx), not packed bytes */
    const unsigned char *flags; /* per character: 1 a line may end after it, 2 a word break */
    const int32_t *boldRanges, *italicRanges, *underlineRanges;
    Orion_Font font;
    double widthX;
    int baseline;               /* from the top of a line */
    int linePitch;
    FT_Pos strength;            /* bold simulation, 26.6 */
} Layout;

typedef struct {
    int drawn;                  /* has a glyph */
    FT_Pos advance;             /* 26.6 */
    int left, top, width;       /* ink: offset from the pen, top above the baseline, width */
} GlyphMetrics;

/* Pairs [start, end] (end inclusive; an end below its start is a span left open) ended by -1. */
static int in_ranges(const int32_t *ranges, int pos)
{
    int i;
    if (ranges == NULL) return 0;
    for (i = 0; ranges[i] >= 0 && ranges[i + 1] >= 0; i += 2) {
        int end = ranges[i + 1] < ranges[i] ? 0x7FFFFFFF : ranges[i + 1];
        if (pos >= ranges[i] && pos <= end) return 1;
    }
    return 0;
}

static int is_break_char(const uint16_t *text, int pos)
{
    return text[pos] == '\n' || text[pos] == '\r';
}

/* Character code at pos for the selected charmap, 0 where nothing is drawn. */
static FT_ULong char_code(const Layout *l, int pos)
{
    uint16_t c = l->text[pos];
    if (c < 0x20 || (c >= 0xDC00 && c <= 0xDFFF)) return 0;
    if (l->charset != NULL) {
        uint32_t v = (uint32_t)l->charset[pos];
        if (l->symbol || v <= 0xFF) return v;
        /* packed bytes, first byte lowest: 0xA082 is the two-byte code 0x82A0 */
        if (v <= 0xFFFF) return ((v & 0xFF) << 8) | (v >> 8);
        return ((v & 0xFF) << 16) | (v & 0xFF00) | ((v >> 16) & 0xFF);
    }
    if (c >= 0xD800 && c <= 0xDBFF && pos + 1 < l->length && l->text[pos + 1] >= 0xDC00 && l->text[pos + 1] <= 0xDFFF)
        return 0x10000 + (((FT_ULong)c - 0xD800) << 10) + (l->text[pos + 1] - 0xDC00);
    return c;
}

/* Loads and renders (into face->glyph) the glyph at pos with the element's width factor
   and the simulated styles. */
static int load_glyph(const Layout *l, int pos, GlyphMetrics *m)
{
    FT_Face face = l->face;
    FT_GlyphSlot slot = face->glyph;
    FT_Matrix matrix;
    FT_ULong code = char_code(l, pos);
    int bold = l->font.bold || in_ranges(l->boldRanges, pos);
    int italic = l->font.italic || in_ranges(l->italicRanges, pos);
    int simulateBold = bold && bold_simulate && !(face->style_flags & FT_STYLE_FLAG_BOLD);
    int simulateItalic = italic && !(face->style_flags & FT_STYLE_FLAG_ITALIC);

    memset(m, 0, sizeof(*m));
    if (code == 0) return 0;
    matrix.xx = (FT_Fixed)(l->widthX * 0x10000);
    matrix.xy = simulateItalic ? (FT_Fixed)(italic_factor * 0x10000) : 0;
    matrix.yx = 0;
    matrix.yy = 0x10000;
    FT_Set_Transform(face, &matrix, NULL);
    if (FT_Load_Glyph(face, FT_Get_Char_Index(face, code), FT_LOAD_NO_BITMAP | FT_LOAD_TARGET_MONO) != 0) return 0;
    if (simulateBold && slot->format == FT_GLYPH_FORMAT_OUTLINE) {
        FT_Outline_EmboldenXY(&slot->outline, l->strength, 0);
        slot->advance.x += l->strength;
    }
    m->drawn = 1;
    m->advance = slot->advance.x;
    if (FT_Render_Glyph(slot, FT_RENDER_MODE_MONO) != 0) return 1;
    m->left = slot->bitmap_left;
    m->top = slot->bitmap_top;
    m->width = (int)slot->bitmap.width;
    return 1;
}

static int round26(FT_Pos v)
{
    return (int)((v + 32) >> 6);
}

/* flags and the style ranges are those of a paragraph, NULL for plain text. */
static FT_Error setup_layout(Layout *l, const uint16_t *text, const int32_t *charset, const unsigned char *flags,
    const int32_t *boldRanges, const int32_t *italicRanges, const int32_t *underlineRanges, Orion_Font font)
{
    FT_Error error;
    FT_CharMap charmap = NULL;
    TT_OS2 *os2;
    double ascent, descent;
    int lineHeight;

    memset(l, 0, sizeof(*l));
    error = get_face(font.font_file, (long)(int32_t)font.face_index, &l->face);
    if (error) return error;
    l->text = text;
    l->flags = flags;
    l->boldRanges = boldRanges;
    l->italicRanges = italicRanges;
    l->underlineRanges = underlineRanges;
    l->length = 0;
    if (text != NULL) while (text[l->length] != 0) l->length++;
    l->font = font;
    l->widthX = font.width_x <= 0 ? 0.5 : font.width_x;
    if (font.height <= 0) return FT_Err_Invalid_Pixel_Size;
    error = FT_Set_Char_Size(l->face, 0, (FT_F26Dot6)(font.height * 64 + 0.5), 72, 72);
    if (error) return error;

    if (charset != NULL && code_page_of(l->face, &charmap) > 0) {
        FT_Set_Charmap(l->face, charmap);
        l->charset = charset;
        l->symbol = charmap->encoding == FT_ENCODING_MS_SYMBOL;
    } else {
        FT_Select_Charmap(l->face, FT_ENCODING_UNICODE);
    }

    /* The baseline splits the line as the face's ascent and descent do. */
    os2 = (TT_OS2 *)FT_Get_Sfnt_Table(l->face, FT_SFNT_OS2);
    if (os2 != NULL && os2->version != 0xFFFF && os2->usWinAscent + os2->usWinDescent > 0) {
        ascent = os2->usWinAscent;
        descent = os2->usWinDescent;
    } else {
        ascent = l->face->ascender;
        descent = -l->face->descender;
    }
    lineHeight = font.line_height > 0 ? font.line_height : round26(l->face->size->metrics.height);
    l->baseline = ascent + descent > 0 ? (int)floor(lineHeight * ascent / (ascent + descent) + 0.5) : lineHeight;
    l->linePitch = lineHeight + font.line_space;
    l->strength = (FT_Pos)(bold_factor * font.height * 64 + 0.5);
    return 0;
}

typedef struct {
    int count;
    int32_t *start, *end, *width;
    int wrapped_capacity;
    unsigned char *wrapped;     /* the line ended by wrapping, not by a line break or the text's end */
    int leftMost, rightMost, contentWidth, contentHeight;
} Lines;

static void free_lines(Lines *lines)
{
    free(lines->start);
    free(lines->end);
    free(lines->width);
    free(lines->wrapped);
    memset(lines, 0, sizeof(*lines));
}

static int add_line(Lines *lines, int start, int end, int wrapped)
{
    if (lines->count == lines->wrapped_capacity) {
        int capacity = lines->wrapped_capacity ? lines->wrapped_capacity * 2 : 8;
        int32_t *s = realloc(lines->start, capacity * sizeof(int32_t));
        if (s) lines->start = s;
        int32_t *e = realloc(lines->end, capacity * sizeof(int32_t));
        if (e) lines->end = e;
        int32_t *w = realloc(lines->width, capacity * sizeof(int32_t));
        if (w) lines->width = w;
        unsigned char *f = realloc(lines->wrapped, capacity);
        if (f) lines->wrapped = f;
        if (!s || !e || !w || !f) return 0;
        lines->wrapped_capacity = capacity;
    }
    lines->start[lines->count] = start;
    lines->end[lines->count] = end;
    lines->width[lines->count] = 0;
    lines->wrapped[lines->count] = (unsigned char)wrapped;
    lines->count++;
    return 1;
}

static int is_space(uint16_t c)
{
    return c == ' ' || c == '\t' || c == 0x3000;
}

static int breakable(const Layout *l, int pos)
{
    if (l->flags != NULL) return l->flags[pos] & 1;
    return is_space(l->text[pos]) || l->text[pos] < 0x20;
}

/* Splits the text into lines at its line breaks and, when wrapWidth > 0, where the next character
   would pass wrapWidth: after the last character a line may end after, else before the character. */
static int split_lines(const Layout *l, int wrapWidth, Lines *lines)
{
    int i, start = 0;
    FT_Pos x = 0;
    GlyphMetrics m;

    for (i = 0; i < l->length; i++) {
        if (is_break_char(l->text, i)) {
            if (!add_line(lines, start, i - 1, 0)) return 0;
            start = i + 1;
            x = 0;
            continue;
        }
        if (wrapWidth <= 0) continue;
        load_glyph(l, i, &m);
        if (!m.drawn) continue;
        if (round26(x + m.advance) > wrapWidth && !is_space(l->text[i]) && i > start) {
            int j = i, end, next;
            while (j > start) {
                j--;
                if (breakable(l, j)) break;
            }
            if (j > start) {
                end = j;
                next = j + 1;
            } else {
                end = i - 1;
                next = i;
            }
            /* spaces at the seam belong to neither line */
            while (end >= start && is_space(l->text[end])) end--;
            while (next < l->length && is_space(l->text[next])) next++;
            if (!add_line(lines, start, end, 1)) return 0;
            start = next;
            i = next - 1;
            x = 0;
            continue;
        }
        x += m.advance + (FT_Pos)l->font.char_space * 64;
    }
    if (!add_line(lines, start, l->length - 1, 0)) return 0;
    /* trailing empty lines are dropped */
    while (lines->count > 1 && lines->end[lines->count - 1] < lines->start[lines->count - 1]) lines->count--;
    return 1;
}

/* Width of every line (from the pen's start to the furthest of its ink and its advance), the ink
   left of the pen's start (leftMost, 0 or negative) and the content size. */
static void measure_lines(const Layout *l, Lines *lines)
{
    int i, j;
    GlyphMetrics m;
    lines->leftMost = 0;
    lines->rightMost = 0;
    for (i = 0; i < lines->count; i++) {
        FT_Pos x = 0;
        int left = 0, width = 0;
        for (j = lines->start[i]; j <= lines->end[i]; j++) {
            load_glyph(l, j, &m);
            if (!m.drawn) continue;
            int inkLeft = round26(x) + m.left;
            if (inkLeft < left) left = inkLeft;
            x += m.advance;
            if (inkLeft + m.width > width) width = inkLeft + m.width;
            if (j < lines->end[i]) x += (FT_Pos)l->font.char_space * 64;
            if (round26(x) > width) width = round26(x);
        }
        lines->width[i] = width;
        if (left < lines->leftMost) lines->leftMost = left;
        if (width > lines->rightMost) lines->rightMost = width;
    }
    lines->contentWidth = lines->rightMost - lines->leftMost;
    for (i = 0; i < lines->count; i++) {
        lines->width[i] -= lines->leftMost;
        if (lines->width[i] > MAX_BITMAP_WIDTH) lines->width[i] = MAX_BITMAP_WIDTH;
        if (lines->width[i] > lines->contentWidth) lines->contentWidth = lines->width[i];
    }
    lines->contentHeight = l->linePitch * lines->count - l->font.line_space;
    if (lines->contentWidth > MAX_BITMAP_WIDTH) lines->contentWidth = MAX_BITMAP_WIDTH;
    if (lines->contentHeight > MAX_BITMAP_HEIGHT) lines->contentHeight = MAX_BITMAP_HEIGHT;
    if (lines->contentHeight < 0) lines->contentHeight = 0;
}

static int32_t fill_text_info(const Lines *lines, Orion_Text_Info *info)
{
    size_t bytes = (lines->count > 0 ? lines->count : 1) * sizeof(int32_t);
    memset(info, 0, sizeof(*info));
    info->line_start_pos = malloc(bytes);
    info->line_end_pos = malloc(bytes);
    info->line_width = malloc(bytes);
    if (!info->line_start_pos || !info->line_end_pos || !info->line_width) {
        Orion_Done_TextInfo(info);
        return FT_Err_Out_Of_Memory;
    }
    memcpy(info->line_start_pos, lines->start, lines->count * sizeof(int32_t));
    memcpy(info->line_end_pos, lines->end, lines->count * sizeof(int32_t));
    memcpy(info->line_width, lines->width, lines->count * sizeof(int32_t));
    info->line_count = lines->count;
    info->left_most_x = lines->leftMost;
    info->right_most_x = lines->rightMost;
    info->width = lines->contentWidth;
    info->height = lines->contentHeight;
    return 0;
}

static int32_t calculate(Layout *l, int wrapWidth, Orion_Text_Info *info)
{
    Lines lines;
    int32_t result;
    memset(&lines, 0, sizeof(lines));
    if (!split_lines(l, wrapWidth, &lines)) {
        free_lines(&lines);
        return FT_Err_Out_Of_Memory;
    }
    measure_lines(l, &lines);
    result = fill_text_info(&lines, info);
    free_lines(&lines);
    return result;
}

/* ---------------------------------------------------------------- rendering */

#define ALIGN_CENTER (0x2 | 0x20 | 0x200)
#define ALIGN_RIGHT (0x4 | 0x40 | 0x400)
#define ALIGN_MIDDLE (0x10 | 0x20 | 0x40 | 0x1000)
#define ALIGN_BOTTOM (0x100 | 0x200 | 0x400 | 0x2000)
#define ALIGN_JUSTIFY (0x800 | 0x1000 | 0x2000)

typedef struct {
    unsigned char *bits;
    int width, rows, pitch;
} Canvas;

static void set_dot(Canvas *c, int x, int y)
{
    if (x < 0 || y < 0 || x >= c->width || y >= c->rows) return;
    c->bits[y * c->pitch + (x >> 3)] &= (unsigned char)~(0x80 >> (x & 7));
}

static void draw_glyph(Canvas *c, const FT_Bitmap *glyph, int x0, int y0)
{
    unsigned int x, y;
    if (glyph->pixel_mode != FT_PIXEL_MODE_MONO) return;
    for (y = 0; y < glyph->rows; y++) {
        const unsigned char *row = glyph->buffer + (glyph->pitch >= 0 ? (int)y : (int)y - (int)glyph->rows + 1) * glyph->pitch;
        for (x = 0; x < glyph->width; x++)
            if (row[x >> 3] & (0x80 >> (x & 7))) set_dot(c, x0 + (int)x, y0 + (int)y);
    }
}

static void draw_bar(Canvas *c, int x0, int x1, int y0, int thickness)
{
    int x, y;
    for (y = y0; y < y0 + thickness; y++)
        for (x = x0; x < x1; x++) set_dot(c, x, y);
}

/* Underline and strikeout bars: their offset below the baseline and thickness in pixels. */
static void bar_metrics(const Layout *l, int strikeout, int *offset, int *thickness)
{
    FT_Face face = l->face;
    double scale = l->font.height / (double)face->units_per_EM;
    TT_OS2 *os2 = (TT_OS2 *)FT_Get_Sfnt_Table(face, FT_SFNT_OS2);
    double position, size;
    if (strikeout) {
        position = (os2 != NULL && os2->yStrikeoutSize > 0) ? os2->yStrikeoutPosition : face->units_per_EM / 4.0;
        size = (os2 != NULL && os2->yStrikeoutSize > 0) ? os2->yStrikeoutSize : face->underline_thickness;
    } else {
        position = face->underline_position;
        size = face->underline_thickness;
    }
    *thickness = (int)floor(size * scale + 0.5);
    if (*thickness < 1) *thickness = 1;
    /* the underline position is the bar's middle, the strikeout position its top */
    *offset = (int)floor(-position * scale + 0.5) - (strikeout ? 0 : *thickness / 2);
}

static void render_lines(const Layout *l, const Lines *lines, Canvas *canvas, int boxWidth, int boxHeight,
    int alignment, int leftMargin, int topMargin)
{
    int justify = (alignment & ALIGN_JUSTIFY) != 0;
    int xOffset = 0, yOffset = 0, i, j;
    int underOffset, underThickness, strikeOffset, strikeThickness;
    GlyphMetrics m;

    if (!justify && (alignment & ALIGN_CENTER)) xOffset = (boxWidth - lines->contentWidth) / 2;
    else if (!justify && (alignment & ALIGN_RIGHT)) xOffset = boxWidth - lines->contentWidth;
    if (alignment & ALIGN_MIDDLE) yOffset = (boxHeight - lines->contentHeight) / 2;
    else if (alignment & ALIGN_BOTTOM) yOffset = boxHeight - lines->contentHeight;
    bar_metrics(l, 0, &underOffset, &underThickness);
    bar_metrics(l, 1, &strikeOffset, &strikeThickness);

    for (i = 0; i < lines->count; i++) {
        int slack = (justify ? (boxWidth > lines->contentWidth ? boxWidth : lines->contentWidth) : lines->contentWidth) - lines->width[i];
        int x0, y0, breaks = 0, gaps = 0, seen = 0, gapsSeen = 0;
        FT_Pos x = 0;
        if (!justify && (alignment & ALIGN_CENTER)) x0 = slack / 2;
        else if (!justify && (alignment & ALIGN_RIGHT)) x0 = slack;
        else x0 = 0;
        x0 += xOffset + leftMargin - lines->leftMost;
        y0 = i * l->linePitch + yOffset + topMargin;
        if (y0 > canvas->rows) break;

        /* A wrapped line of a justified text is stretched to the box: the slack goes to its word
           breaks, or between its characters when it has none. */
        int stretch = justify && lines->wrapped[i] && slack > 0 && lines->end[i] > lines->start[i];
        if (stretch) {
            for (j = lines->start[i]; j < lines->end[i]; j++) {
                if (l->flags != NULL ? (l->flags[j] & 2) : (is_space(l->text[j]) && !is_space(l->text[j + 1]))) breaks++;
                gaps++;
            }
        }

        for (j = lines->start[i]; j <= lines->end[i]; j++) {
            int extra = 0;
            if (stretch) extra = breaks > 0 ? (int)((long)slack * seen / breaks) : (int)((long)slack * gapsSeen / gaps);
            load_glyph(l, j, &m);
            if (m.drawn) {
                int penX = x0 + round26(x) + extra;
                int nextX;
                draw_glyph(canvas, &l->face->glyph->bitmap, penX + m.left, y0 + l->baseline - m.top);
                x += m.advance;
                nextX = x0 + round26(x) + extra;
                if (j < lines->end[i]) x += (FT_Pos)l->font.char_space * 64;
                /* bars run under the advance and the character space after it */
                if (j < lines->end[i]) nextX = x0 + round26(x) + extra;
                if (l->font.underline || in_ranges(l->underlineRanges, j))
                    draw_bar(canvas, penX, nextX, y0 + l->baseline + underOffset, underThickness);
                if (l->font.strikeout)
                    draw_bar(canvas, penX, nextX, y0 + l->baseline + strikeOffset, strikeThickness);
            }
            if (stretch && j < lines->end[i]) {
                gapsSeen++;
                if (l->flags != NULL ? (l->flags[j] & 2) : (is_space(l->text[j]) && !is_space(l->text[j + 1]))) seen++;
            }
        }
    }
}

static int32_t render(Layout *l, int wrapWidth, int width, int height, int alignment,
    int leftMargin, int topMargin, int rightMargin, int bottomMargin, int bitsAlignment, FT_Bitmap *bitmap)
{
    Lines lines;
    Canvas canvas;
    int boxWidth, boxHeight;

    memset(&lines, 0, sizeof(lines));
    if (!split_lines(l, wrapWidth, &lines)) {
        free_lines(&lines);
        return FT_Err_Out_Of_Memory;
    }
    measure_lines(l, &lines);

    boxWidth = width < 0 ? (lines.contentWidth > -width ? lines.contentWidth : -width) : (width == 0 ? lines.contentWidth : width);
    boxHeight = height < 0 ? (lines.contentHeight > -height ? lines.contentHeight : -height) : (height == 0 ? lines.contentHeight : height);
    canvas.width = boxWidth + leftMargin + rightMargin;
    canvas.rows = boxHeight + topMargin + bottomMargin;
    if (canvas.width > MAX_BITMAP_WIDTH) canvas.width = MAX_BITMAP_WIDTH;
    if (canvas.rows > MAX_BITMAP_HEIGHT) canvas.rows = MAX_BITMAP_HEIGHT;
    if (canvas.width <= 0 || canvas.rows <= 0) {
        free_lines(&lines);
        return FT_Err_Invalid_Argument;
    }
    if (bitsAlignment < 8 || bitsAlignment % 8 != 0) bitsAlignment = 32;
    canvas.pitch = (canvas.width + bitsAlignment - 1) / bitsAlignment * (bitsAlignment / 8);
    canvas.bits = malloc((size_t)canvas.pitch * canvas.rows);
    if (canvas.bits == NULL) {
        free_lines(&lines);
        return FT_Err_Out_Of_Memory;
    }
    memset(canvas.bits, 0xFF, (size_t)canvas.pitch * canvas.rows);

    render_lines(l, &lines, &canvas, boxWidth, boxHeight, alignment, leftMargin, topMargin);
    free_lines(&lines);

    bitmap->rows = canvas.rows;
    bitmap->width = canvas.width;
    bitmap->pitch = canvas.pitch;
    bitmap->buffer = canvas.bits;
    bitmap->num_grays = 2;
    bitmap->pixel_mode = FT_PIXEL_MODE_MONO;
    bitmap->palette_mode = 0;
    bitmap->palette = NULL;
    return 0;
}

/* ---------------------------------------------------------------- exported text functions */

EXPORT int32_t Orion_CalculateTextSize(const uint16_t *text, const int32_t *charsetText, Orion_Font font,
    int32_t width, int32_t height, int32_t alignment, Orion_Text_Info *textInfo)
{
    Layout l;
    FT_Error error;
    (void)width;
    (void)height;
    (void)alignment;
    memset(textInfo, 0, sizeof(*textInfo));
    error = setup_layout(&l, text, charsetText, NULL, NULL, NULL, NULL, font);
    if (error) return error;
    return calculate(&l, 0, textInfo);
}

EXPORT int32_t Orion_RenderText(const uint16_t *text, const int32_t *charsetText, Orion_Font font,
    int32_t width, int32_t height, int32_t alignment,
    int32_t leftMargin, int32_t topMargin, int32_t rightMargin, int32_t bottomMargin,
    int32_t bmpBitsAlignment, FT_Bitmap *bitmap)
{
    Layout l;
    FT_Error error;
    memset(bitmap, 0, sizeof(*bitmap));
    error = setup_layout(&l, text, charsetText, NULL, NULL, NULL, NULL, font);
    if (error) return error;
    return render(&l, 0, width, height, alignment, leftMargin, topMargin, rightMargin, bottomMargin, bmpBitsAlignment, bitmap);
}

EXPORT int32_t Orion_CalculateParaTextSize(const uint16_t *text, const int32_t *charsetText, const unsigned char *textFlags,
    const int32_t *boldCharPositions, const int32_t *italicCharPositions, const int32_t *underlineCharPositions,
    Orion_Font font, int32_t width, int32_t height, int32_t alignment, Orion_Text_Info *textInfo)
{
    Layout l;
    FT_Error error;
    (void)height;
    (void)alignment;
    memset(textInfo, 0, sizeof(*textInfo));
    error = setup_layout(&l, text, charsetText, textFlags, boldCharPositions, italicCharPositions, underlineCharPositions, font);
    if (error) return error;
    return calculate(&l, width, textInfo);
}

EXPORT int32_t Orion_RenderParaText(const uint16_t *text, const int32_t *charsetText, const unsigned char *textFlags,
    const int32_t *boldCharPositions, const int32_t *italicCharPositions, const int32_t *underlineCharPositions,
    Orion_Font font, int32_t width, int32_t height, int32_t alignment,
    int32_t leftMargin, int32_t topMargin, int32_t rightMargin, int32_t bottomMargin,
    int32_t bmpBitsAlignment, FT_Bitmap *bitmap)
{
    Layout l;
    FT_Error error;
    memset(bitmap, 0, sizeof(*bitmap));
    error = setup_layout(&l, text, charsetText, textFlags, boldCharPositions, italicCharPositions, underlineCharPositions, font);
    if (error) return error;
    return render(&l, width, width, height, alignment, leftMargin, topMargin, rightMargin, bottomMargin, bmpBitsAlignment, bitmap);
}
