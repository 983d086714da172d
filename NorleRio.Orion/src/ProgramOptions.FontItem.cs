using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using NorleRio.Orion.Model;
using NorleRio.Orion.UI;
using C1.Win.C1Command;

namespace NorleRio.Orion
{
	internal partial class ProgramOptions : OrionFormBase
	{
        #region "Inner Classes"
        /// <summary>
        /// Internal class so we can have an item that is an
        /// IFont be displayed as a string
        /// </summary>
        internal class FontItem
        {
            private IFont _font = null;

            /// <summary>
            /// A null font is accepted here.
            /// </summary>
            public FontItem(IFont iFont)
            {
                _font = iFont;
            }

            /// <summary>
            /// The font that we are encapsulating for ToString
            /// </summary>
            public IFont Font
            {
                get
                {
                    return _font;
                }
            }

            public override string ToString()
            {
                if (_font != null)
                {
                    // ToString is what the list shows, so this yields "face - size", e.g. a face
                    // of Arial at 12 pixels reads "Arial - 12".
                    return _font.FontFaceName + " - " + _font.FontPixelSize;
                }

                // A null font shows as a blank entry rather than throwing.
                return string.Empty;
            }
        }
        #endregion
    }
}
