/*
 * Provides three fixed scope objects, one each for the user, machine and process environment
 * targets. The constructor is private, so these are the only instances, and they can be compared
 * and used as keys by reference.
 */
using System;
using System.Security.Principal;

namespace Eveditor.Model
{
    public class EnvironmentScope
    {
        public static EnvironmentScope User { get; private set; }
        public static EnvironmentScope System { get; private set; }
        public static EnvironmentScope Process { get; private set; }

        static EnvironmentScope()
        {
            User = new EnvironmentScope(EnvironmentVariableTarget.User);
            System = new EnvironmentScope(EnvironmentVariableTarget.Machine);
            Process = new EnvironmentScope(EnvironmentVariableTarget.Process);
        }

        EnvironmentScope(EnvironmentVariableTarget target)
        {
            Target = target;

            // Only the machine scope can be read-only. It is marked so when the current Windows
            // user is not in the Administrators role, and this is checked once, when the type is
            // first used. With UAC, a non-elevated administrator also fails this check.
            if (target == EnvironmentVariableTarget.Machine)
            {
                var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
                    IsReadOnly = true;
            }
        }

        public EnvironmentVariableTarget Target { get; private set; }
        public bool IsReadOnly { get; private set; }
    }
}
