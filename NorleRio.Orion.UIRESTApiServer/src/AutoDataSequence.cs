namespace NorleRio.Orion.UIRESTApiServer
{
    /// <summary>
    /// One auto-data record for one printer: the caller's sequence id and the data string sent to
    /// the printer ("value~value~qty").
    /// </summary>
    public class AutoDataSequence
    {
        public AutoDataSequence(int sequenceId, string autoData)
        {
            SequenceId = sequenceId;
            AutoData = autoData;
        }

        public int SequenceId { get; private set; }

        public string AutoData { get; private set; }
    }
}
