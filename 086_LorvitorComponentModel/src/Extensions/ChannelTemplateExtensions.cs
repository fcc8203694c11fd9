using Lorvitor.CommonStrings;
using System;
using System.Linq;

namespace Lorvitor.ComponentModel.Extensions
{
	public static class ChannelTemplateExtensions
	{
		/// <summary>
		/// Whether the template is a rereference channel from the R40 source whose signal type is one of the hidden rereference types.
		/// </summary>
		public static bool IsHiddenRerefernceChannelFromR40(this IChannelTemplate channelTemplate)
		{
			// Returns false for null and for anything that is not a rereference channel from that
			// exact source string, before the signal-type list is checked.
			if (channelTemplate == null || channelTemplate.Source != Strings.LifelinesNeuroR40 || channelTemplate.SourceType != SourceType.Rereference)
			{
				return false;
			}

			return SignalTypeUtilities.GetHiddenRereferenceSignalTypes().Any(s => s.IsMatch(channelTemplate.Type));
		}
	}
}
