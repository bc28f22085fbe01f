/*
 * Defines HandlerCommand, one public string constant that other code can reference.
 */
namespace DalleFen
{
    public static class Constants
    {
        public const string HandlerCommand = "_dallefen";
    }
}
