/*
 * Holds one print software product record: an Id plus four strings, one each for the firmware,
 * print software, printhead software and ink system configuration update file formats.
 */
namespace NorleRio.PrintMonitor.Model
{
    public class PrintSofwareProductModel
    {
        #region " Public Properties "

        public string Id
        {
            get; set;
        }

        public string FirmwareUpdateFileFormat
        {
            get; set;
        }

        public string PrintSoftwareUpdateFileFormat
        {
            get; set;
        }

        public string PrintheadSoftwareUpdateFileFormat
        {
            get; set;
        }        

        public string InkSystemConfigUpdateFileFormat
        {
            get; set;
        }
        #endregion
    }
}
