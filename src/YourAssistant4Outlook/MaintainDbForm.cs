namespace YourAssistant4Outlook
{
    public enum WorkerProgressMessage
    {
        setupFolders,
        reportFolder,
        reportNextEmail
    }

    /// <summary>
    /// none is 0, so an unassigned field means no action.
    /// </summary>
    public enum MaintainDbCAction
    {
        none,
        createNewSender,
        selectSender
    }
}
