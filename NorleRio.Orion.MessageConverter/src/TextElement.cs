/*
 * Holds one text section's settings; every string starts empty except TextWidth, which holds the
 * text "1", and PromptFromIM is an int starting at 0.
 */
namespace NorleRio.Orion.MessageConverter
{
    /// <summary>
    /// A "[Text n]" section of an ImageMaster message file.
    /// </summary>
    public class TextElement
    {
        public int Index { get; set; }
        public string FontFileName { get; set; } = string.Empty;
        public string TextData { get; set; } = string.Empty;
        public string TextWidth { get; set; } = "1";
        public string Current { get; set; } = string.Empty;
        public int PromptFromIM { get; set; }
        public string UserData { get; set; } = string.Empty;
        public string FieldName { get; set; } = string.Empty;
    }
}
