using System;

namespace Eveditor.Common
{
    public static class Require
    {
        public static void IsNotNull(object target, string message = "")
        {
            // The message becomes the exception's parameter name, not its message.
            if (target == null)
                throw new ArgumentNullException(message);
        }
    }
}
