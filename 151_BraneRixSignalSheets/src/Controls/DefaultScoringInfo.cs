/*
 * Builds a ScoringKey for a group from the user's domain name and an empty string.
 */
using Lorvitor.ComponentModel;
using System;

namespace BraneRix.SignalSheets.Controls
{
    class DefaultScoringInfo
    {
        public static ScoringKey NewScoringKey(ScoringType group)
        {
            return new ScoringKey(Environment.UserDomainName, "", group);
        }

    }
}
