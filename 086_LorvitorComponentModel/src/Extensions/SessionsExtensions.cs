/*
 * Finds the session that contains a time, counting the start as inside and the stop as outside.
 */
using System;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class SessionsExtensions
    {
        public static ISession FromTime(this ISession[] sessions, DateTime time)
        {
            foreach (var session in sessions)
            {
                if (time >= session.StartTime && time < session.StopTime)
                    return session;

                // The search stops at the first session that starts after the time, so sessions
                // are expected in start order.
                if (session.StartTime > time)
                    break;
            }

            return null;
        }
    }
}
