namespace Eveditor.Messages
{
    using Eveditor.Model;

    /// <summary>
    /// Represents a request to save the changes of a variable
    /// </summary>
    public class SaveChangesRequest
    {
        /// <summary>
        /// Gets or sets the original value
        /// </summary>
        public Variable OriginalValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public Variable NewValue
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveChangesRequest"/> class.
        /// </summary>
        public SaveChangesRequest(Variable origin, Variable value)
        {
            // Both values are stored as given; either may be null, since nothing here checks them.
            this.OriginalValue = origin;
            this.NewValue = value;
        }
    }
}
