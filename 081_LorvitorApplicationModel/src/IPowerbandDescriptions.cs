/*
 * Exposes an array of PowerbandDescription values and declares nothing else.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel {

	public interface IPowerbandDescriptions {
		PowerbandDescription[] Descriptions { get; }
	}
}
