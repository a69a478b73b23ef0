/*
 * Looks up a string in the add-in's resource table by name; ResourceManager returns null for a
 * name it does not contain.
 */
using System.Text;

namespace YourAssistant4Outlook
{
    static class ResourceString
    {
        static public string Get(string resource_text)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager("YourAssistant4Outlook.Properties.Resources", typeof(YourAssistant4Outlook.Properties.Resources).Assembly);
            string text = rm.GetString(resource_text);
            return text;
        }
    }
}
