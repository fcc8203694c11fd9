using System;

namespace BraneRix.Licensing
{
    /// <summary>
    /// Marks a type as a runner of the program itself: a valid licence (version, PC, dongle and
    /// expiry checks) covers it without a plugin permission of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class RunnerLicensingAttribute : Attribute
    {
    }
}
