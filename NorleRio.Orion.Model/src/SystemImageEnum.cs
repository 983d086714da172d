namespace NorleRio.Orion.Model
{
    /// <summary>
    /// NorleRioLogo sits at 100, apart from the 0–2 block, so members inserted before it do not
    /// shift its value.
    /// </summary>
    public enum SystemImageEnum
    {
        Photocell = 0,
        NotAvailable = 1,
        PrintheadTexture = 2,
        NorleRioLogo = 100,
        LabelPrinter = 3,

        Other_Arrow = Photocell,
        Exclamation = NotAvailable,
        PrintheadBackground = PrintheadTexture
    }
}
