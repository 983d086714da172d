/*
 * Draws TrueType text into printhead bitmaps and checks where the dots land. Single-line text
 * elements must fill their bound, leave the area to the right of and below it blank, and grow in
 * width with the text. A paragraph element must wrap into lines within its given width. Both tests
 * switch on TrueType support in the configuration of the fixture's shared printer before building
 * a message, and the setting stays on for later tests of the collection.
 */
using System.Drawing;
using NorleRio.Orion.Model;
using Xunit;

namespace NorleRio.Orion.Model.Tests
{
    /// <summary>
    /// Text in a TrueType font, drawn by FreeType (stubs/FreeType4Orion) from a font file of the system's font
    /// folder (Mono: ~/.fonts, where DejaVuSans.ttf of fonts-dejavu-core is linked; see the README).
    /// </summary>
    [Collection("Message")]
    public class TrueTypeTextTests
    {
        private const string FaceName = "DejaVu Sans";
        private readonly MessageFixture _fixture;

        public TrueTypeTextTests(MessageFixture fixture)
        {
            _fixture = fixture;
        }

        private static int Dots(Bitmap bmp, Rectangle area)
        {
            int dots = 0;
            // Clipping first keeps GetPixel inside the bitmap, so a region reaching past the edge
            // counts only what lies on the bitmap, and a region entirely outside gives 0.
            area.Intersect(new Rectangle(Point.Empty, bmp.Size));
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) dots++;
            return dots;
        }

        [Fact]
        public void TrueTypeTextIsDrawnWhereTheElementStandsAndGrowsWithTheText()
        {
            IFont font = Host.FontManagerInstance.GetTrueTypeFont(FaceName);
            // A missing font fails here with a hint instead of a null reference further on.
            Assert.True(font != null, FaceName + " is not among the TrueType fonts (link DejaVuSans.ttf into ~/.fonts)");
            // The printer reports TrueType support in its configuration, as a CoPilot does.
            _fixture.Printhead.Printer.Configuration.SetProperty(PrinterConfigurationModel.FONT_INFORMATION_SECTION, "true_type_support", true);
            MessageModel message = _fixture.NewMessage("TrueType");
            MessageModel.PrintheadData head = message.GetPrintheadData(_fixture.Printhead);
            TextElementModel[] texts = new TextElementModel[2];
            string[] data = { "LOT 42", "LOT 42 LOT 42" };
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = new TextElementModel(head);
                texts[i].SetFontData(Host.FontManagerInstance.CreateFontData(font, 24));
                texts[i].Data = data[i];
                texts[i].Location = new Point(10, 10 + 50 * i);
                head.AddElement(texts[i], false);
            }

            Rectangle content;
            using (Bitmap bmp = message.GeneratePrintheadBitmap(_fixture.Printhead, false, false, false, out content))
            {
                foreach (TextElementModel text in texts)
                {
                    Rectangle bound = text.Bound;
                    // Bounds are in message coordinates; shifting left by content.Left puts them
                    // in bitmap columns, while rows need no shift.
                    bound.Offset(-content.Left, 0);
                    // A 24-dot font gives a bound exactly 24 rows high.
                    Assert.Equal(24, bound.Height);
                    Assert.True(Dots(bmp, bound) > 100, text.Data + " has too few dots in " + bound);
                    // Nothing beside the text: right of it, and in the rows between the two lines.
                    Assert.Equal(0, Dots(bmp, new Rectangle(bound.Right, bound.Top, 40, bound.Height)));
                    Assert.Equal(0, Dots(bmp, new Rectangle(bound.Left, bound.Bottom, bound.Width, 10)));
                }
                int shortWidth = texts[0].Bound.Width, longWidth = texts[1].Bound.Width;
                // The long text is the short one twice with a space between, so its width must be
                // at least double, with at most 24 more dots, the font size, to allow for the
                // space.
                Assert.InRange(longWidth, 2 * shortWidth, 2 * shortWidth + 24);
            }
            message.Close();
        }
    
        [Fact]
        public void TrueTypeParagraphWrapsWithinItsWidth()
        {
            _fixture.Printhead.Printer.Configuration.SetProperty(PrinterConfigurationModel.FONT_INFORMATION_SECTION, "true_type_support", true);
            MessageModel message = _fixture.NewMessage("TrueTypeParagraph");
            MessageModel.PrintheadData head = message.GetPrintheadData(_fixture.Printhead);
            ParaTextElementModel para = new ParaTextElementModel(head);
            para.SetFontData(Host.FontManagerInstance.CreateFontData(Host.FontManagerInstance.GetTrueTypeFont(FaceName), 24));
            para.Data = "LOT 42 LOT 42 LOT 42";
            // The bound starts one line high; drawing grows its height to fit the wrapped lines
            // while the 100-dot width stays.
            para.Bound = new Rectangle(10, 10, 100, 24);
            head.AddElement(para, false);

            Rectangle content;
            using (Bitmap bmp = message.GeneratePrintheadBitmap(_fixture.Printhead, false, false, false, out content))
            {
                // One "LOT 42" a line, three lines of 24 dots, nothing right of the 100 dots.
                Assert.Equal(new Rectangle(10, 10, 100, 72), para.Bound);
                // Each 24-row band, starting at rows 10, 34 and 58, must hold one line of text.
                for (int line = 0; line < 3; line++)
                    Assert.True(Dots(bmp, new Rectangle(10 - content.Left, 10 + 24 * line, 100, 24)) > 100, "line " + line);
                Assert.Equal(0, Dots(bmp, new Rectangle(110 - content.Left, 0, 40, bmp.Height)));
            }
            message.Close();
        }
    }
}
