namespace Eveditor.Messages
{
    using Eveditor.Model;

    /// <summary>
    /// Represents a validation info
    /// </summary>
    public class ValidationInfo
    {
        /// <summary>
        /// Gets or sets the message
        /// </summary>
        public string Message
        {
            // Text shown for the failed check; null when there is nothing to report.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the property name
        /// </summary>
        public string PropertyName
        {
            // Name of the property the message refers to, used to place it in the view.
            get;
            set;
        }
    }
}
