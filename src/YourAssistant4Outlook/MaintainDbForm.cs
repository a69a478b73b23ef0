/*
 * Defines MaintainDbCAction, whose members take none as 0 (the default), createNewSender as 1 and
 * selectSender as 2.
 */
namespace YourAssistant4Outlook
{
    public enum MaintainDbCAction
    {
        none,
        createNewSender,
        selectSender
    }
}
