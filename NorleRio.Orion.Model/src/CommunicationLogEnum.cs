namespace NorleRio.Orion.Model
{
    /// <summary>
    /// Stored in User.General LogCommunication: 0 key commands only, 1 no log, 2 all commands.
    /// The second names are the ones the options dialog uses.
    /// </summary>
    public enum CommunicationLogEnum
    {
        KeyCommandsOnly = 0,
        NoLog = 1,
        AllCommands = 2,

        Default = KeyCommandsOnly,
        None = NoLog,
        IncludeAllCommands = AllCommands
    }
}
