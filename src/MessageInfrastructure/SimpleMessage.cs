/*
 * Pairs a MessageType with a text. The constructors chain into one another, so a parameterless
 * instance has type SwitchToMain and Message string.Empty, and only the last constructor stores a
 * caller's text.
 */
namespace Diploma.MessageInfrastructure
{
    internal class SimpleMessage
    {
        public enum MessageType
        {
            SwitchToMain,
            SettingsChanged
        }

        public SimpleMessage()
            : this(MessageType.SwitchToMain)
        { }

        public SimpleMessage(MessageType type)
            : this(type, string.Empty)
        { }

        public SimpleMessage(MessageType type, string message)
        {
            Type = type;
            Message = message;
        }

        public MessageType Type { get; set; }
        public string Message { get; set; }
    }
}
