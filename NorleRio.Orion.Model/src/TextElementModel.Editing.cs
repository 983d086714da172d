namespace NorleRio.Orion.Model
{
    public partial class TextElementModel
    {
        /// <summary>
        /// Redraws the element so the views take its size as it now is.
        /// </summary>
        public void UpdateDisplayToRememberSizeChange()
        {
            NotifyBitmapChanged(this);
        }
    }
}
