/*
 * Guard helper that throws ArgumentNullException when target is null, naming parameterName, which
 * is empty by default.
 */
using System;

namespace Eveditor.Common
{
    public static class Require
    {
        public static void IsNotNull(object target, string parameterName = "")
        {
            if (target == null)
                throw new ArgumentNullException(parameterName);
        }
    }
}
