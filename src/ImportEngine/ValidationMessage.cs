using System.Collections.Generic;

namespace LANNOLOR.Amelia.Tools.ImportTool.ImportEngine
{
    /// <summary>
    /// A message of a validation; two messages with the same priority and text are equal.
    /// </summary>
    public class ValidationMessage
    {
        public ValidationMessage(MsgPriority priority, string message)
        {
            Priority = priority;
            Message = message;
            Muids = new List<string>();
        }

        /// <summary>
        /// Gets the priority.
        /// </summary>
        public MsgPriority Priority { get; private set; }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the MUIDs of the records the message is about.
        /// </summary>
        public List<string> Muids { get; private set; }

        public override bool Equals(object obj)
        {
            ValidationMessage other = obj as ValidationMessage;
            return other != null && other.Priority == Priority && other.Message == Message;
        }

        public override int GetHashCode()
        {
            return Priority.GetHashCode() ^ (Message ?? string.Empty).GetHashCode();
        }
    }
}
