/*
 * Holds an id and four update-file format strings (firmware, print software, printhead software,
 * ink system configuration) as settable properties with no validation.
 */
namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Each property reads and writes its own private field directly, so any of them can be null
    /// and nothing links the formats to the Id or checks their content.
    /// </summary>
    public class PrintSofwareProductModel
    {
        private string id;
        private string firmwareUpdateFileFormat;
        private string printSoftwareUpdateFileFormat;
        private string printheadSoftwareUpdateFileFormat;
        private string inkSystemConfigUpdateFileFormat;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        public string FirmwareUpdateFileFormat
        {
            get { return firmwareUpdateFileFormat; }
            set { firmwareUpdateFileFormat = value; }
        }

        public string PrintSoftwareUpdateFileFormat
        {
            get { return printSoftwareUpdateFileFormat; }
            set { printSoftwareUpdateFileFormat = value; }
        }

        public string PrintheadSoftwareUpdateFileFormat
        {
            get { return printheadSoftwareUpdateFileFormat; }
            set { printheadSoftwareUpdateFileFormat = value; }
        }

        public string InkSystemConfigUpdateFileFormat
        {
            get { return inkSystemConfigUpdateFileFormat; }
            set { inkSystemConfigUpdateFileFormat = value; }
        }
    }
}
