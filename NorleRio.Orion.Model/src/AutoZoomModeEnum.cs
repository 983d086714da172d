namespace NorleRio.Orion.Model
{
    /// <summary>
    /// The index of the options dialog's zoom combo box. The older bool setting maps false to Auto
    /// and true to MessageView; the view modes carry the MessageViewZoomEnum name they select.
    /// </summary>
    public enum AutoZoomModeEnum
    {
        Auto = 0,
        MessageView = 1,
        SubstrateView = 2,
        PrintheadView = 3,
        WholeLayoutView = 4,
        LastInUseView = 5,
        RESTORE_PREVIOUSLY_SAVED = 6,
        BITMAP_SUBSTRATE = 7
    }
}
