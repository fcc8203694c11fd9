/*
 * Holds two channel flags; the byte constructor maps any nonzero byte to true, and the
 * parameterless one sets both to false.
 */
namespace BraneRix.Devices.MiddleWareInterface
{
	public class ChannelInfo
	{
		public ChannelInfo (byte dc, byte diff)
		{
			DCFiltered = (dc != 0);
			Diffrential = (diff != 0);
		}
		
		public ChannelInfo ()
		{
			DCFiltered = false;
			Diffrential = false;
		}
		
		public bool DCFiltered { get; set; }
		public bool Diffrential { get; set; }
	}
}
