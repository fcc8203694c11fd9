/*
 * Collects the constants, enumerations and marshaling layouts shared with the native middleware.
 * Most enums rely on implicit numbering from 0, so declaration order is the numeric value
 * exchanged with native code. The ErrorCode values are the return codes that
 * ProcessMiddlewareErrorCodes treats as failure when nonzero.
 */
using System.Runtime.InteropServices;

namespace BraneRix.Devices.MiddleWareInterface
{
	public static class MiddleWareDefs
	{
		// Supported Device Events
		public enum DeviceEventType
		{
			/// <summary>
			/// Numbered from 0 in declaration order, so inserting or reordering members changes the
			/// value matched against native event types.
			/// </summary>
			DEVICE_CONNECT_EVENT,
			DEVICE_DISCONNECT_EVENT,
			PATIENT_EVENT,
			IMPEDANCE_BUTTON_EVENT,
			IMPEDANCE_THRESHOLD_EVENT,
			XPOD_DATA_EVENT, // 5
			XPOD_NO_DATA_EVENT,
			XPOD_BAD_DATA_EVENT,
			XPOD_SENSOR_DISCONNECT_EVENT,
			XPOD_SIGNAL_INADEQUENCY,
			SLEEP_XPOD_DATA_EVENT, // 10
			HEAD_BOX_EVENT, 
			DEVICE_FAILURE_EVENT,
			UDP_DEAD_EVENT,
			C64_CONNECT_EVENT,			
			VIDEO_READY_EVENT,
			VIDEO_TIMEOUT_EVENT,
			MAX_EVENT_TYPE
		};
		
		// BoardTypeForMemoryBlock
		public enum BoardTypeForMemoryBlock
		{
			BASE_BOARD,
			AMP_BOARD,
			MULTIMEDIA_BOARD1,
			MULTIMEDIA_BOARD2,
			PIC_IN_PIC_BOARD,
			MAX_BOARD
		};
		
		public enum StopBits
		{
			ONE_STOP_BIT,
			ONE_POINT_FIVE_STOP_BIT,
			TWO_STOP_BIT
		};
		
		public enum SerialBaudRate
		{
			/// <summary>
			/// Members carry ordinal values, so BAUD_RATE_9600 is 0, not 9600.
			/// </summary>
			BAUD_RATE_9600,
			BAUD_RATE_19K2,
			BAUD_RATE_34K8,
			BAUD_RATE_115K2,
			BAUD_RATE_MAX
		}
		
		public enum Parity
		{
			MYPARITY_NONE,
			MYPARITY_ODD,
			MYPARITY_EVEN,
		};
		
		public enum SerialPorts
		{
			CPAP_PORT,
			ISS_PORT,
			CAMERA_PORT,
			BLUE_TOOTH_PORT,
			WIS_CHIP_PORT,
			NUMBER_SERIAL_PORT,
		};
		
		public enum AmpIDS
		{
			/// <summary>
			/// Same names and order as DeviceInfo.AmplifierTypes, so each name has the same number
			/// in both enums.
			/// </summary>
			SIMULATOR_AMP,
			AMP_CHAN_32,
			AMP_SLEEP,
			AMP_C_SERIES,
			
			AMP_V44,
			EXT_SIMULATOR,
			AMP_UNKNOWN,
			ALL_AMP		
		}
		
		public const uint CALIBRATION_20HZ = 6;
		
		/// <summary>
		/// Each count equals the length of its table below: 8 amplitudes, 5 sine frequencies and 5
		/// square frequencies.
		/// </summary>
		public const int CALIBRATION_AMPLITUDE_COUNT = 8;
		public const int SINE_FREQ_COUNT = 5;
		public const int SQUARE_FREQ_COUNT = 5;
		
		public static double[] SINE_FREQ_HZ_TABLE = new double[] { 0.03, 0.6, 20, 100, 750};
		public static double[] SQUARE_FREQ_HZ_TABLE = new double[] { 0.05, 0.1, 0.2, 1, 100};
		/// <summary>
		/// Amplitudes run from largest to smallest and end with 0.
		/// </summary>
		public static uint[] CALIBRATION_AMPLITUDE_TABLE = 
			new uint[]{1000, 500, 200, 100, 50, 20, 10, 0};
		
		public enum CalibrationWave
		{
			CALIB_SQUARE_WAVE,
			CALIB_SINE_WAVE
		};
		
		public enum ErrorCode
		{
			/// <summary>
			/// Success is 0 and every failure code is negative. ProcessMiddlewareErrorCodes throws
			/// for any nonzero code and reports only the number, not these names.
			/// </summary>
			HARDWARE_OK = 0,
			TORNADO_AMP_ERROR = -1,
			TORNADO_AMP_PARAMETER_ERROR = -2,
			TORNADO_AMP_NO_MORE_DEVICE = -3,
			
			TORNADO_AMP_NOT_SELECTED = -4,
			TORNADO_DEVICE_I2C_ADDR_ERROR = -5,
			
			TORNADO_DEVICE_I2C_WRITE_ERROR = -6,
			TORNADO_DEVICE_I2C_READ_ERROR = -7,
			
			TORNADO_DEVICE_CSR_READ_ERROR = -8,
			TORNADO_DEVICE_CSR_WRITE_ERROR = -9,
			
			TORNADO_DEVICE_SPI_READ_ERROR = -10,
			TORNADO_DEVICE_SPI_WRITE_ERROR = -11,
			
			TORNADO_DEVICE_COMMAND_ERROR = -12,
			TORNADO_DEVICE_I2CMEM_WRITE_ERROR = -13,

			TORNADO_DEVICE_I2CMEM_READ_ERROR = -14,
			TORNADO_BUFFER_ERROR = -15,
			
			TORNADO_UNKNOWN_PORT = -16,
			TORNADO_NO_SERIAL_DATA = -17,
			
			TORNADO_DEVICE_NOT_RESPONDING = -18,
			TORNADO_CAN_NOT_SELECT_AMP_DURING_ACQ = -19,
			
			TORNADO_FAIL_CONFIG_VIDEO_IP = -20,
			TORNADO_CAN_NOT_CHANGE_CALIB_DURING_IMPED = -21,
			
			TORNADO_FAIL_ENABLE_DC_CHANNELS = -22,
			TORNADO_BLOCK_SIZE_TOO_BIG = -23,
			
			TORNADO_FAIL_ENABLE_YOLK_CHANNELS = -24,
			TORNADO_FAIL_ENABLE_YOLK_DC_CHANNELS = -25,
			
			TORNADO_VIDEO_CONTROL_ERROR = -26,
			TORNADO_VIDEO_BITRATE_NOT_SUPPORTED = -27,
			
			TORNADO_VIDEO_FRAMERATE_NOT_SUPPORTED = -28,
			TORNADO_NULL_COMMAND = -29,
			
			TORNADO_YOLK_CONFIG_COMMAND_ABORT = -30,
			TORNADO_YOLK_CONFIG_ACCESS_DENIED = -31,			

			TORNADO_YOLK_CONFIG_WRONG_ARGUMENT = -32,
			TORNADO_YOLK_CONFIG_UART_ERROR = -33,
			
			TORNADO_PIC_IN_PIC_OUT_OF_RANGE = -34,
			TORNADO_NOT_SUPPORTED = -35,
			
			TORNADO_WRONG_AMP_TYPE = -36,
			TORNADO_SERIAL_TIMEOUT = -37,
	
			TORNADO_FAILED_SET_BAUD_RATE = -38,	
			TORNADO_DEVICE_NOT_EXIST = -39,
			
			TORNADO_VIDEO_COMMAND_NO_RESPONSE = -40,
			
			TORNADO_BOARD_NOT_PRESENT = -7,
			
		}
		
		/// <summary>
		/// Given as bit positions, not masks; the mask for RESET_BIT_FPGA would be 1 &lt;&lt; 4 =
		/// 16.
		/// </summary>
		public const int RESET_BIT_FPGA = 4;
		public const int RESET_BIT_BLUETOOTH = 5;
		public const int RESET_BIT_ELRATRO = 6;
		public const int RESET_BIT_CYPHER = 7;	
		
		public const int BASEBOARD_MEMORY_SIZE = 64;
		public const int OTHERBOARD_MEMORY_SIZE = 256;
		
		public const uint SPI_DEVICE_ADDR = 7;
		
		public const ushort XPOD_BAD_SPO2_DATA = 127;
		public const ushort XPOD_BAD_HEART_RATE_DATA = 511;
		
		public const uint MULTIMEDIA_NETWORK_CONFIG_ADDR = 200;
		
		public const uint DIFFERENTIAL_START_CHAN = 23;
		public const uint DC_CHAN = 31;
		
		public const uint C64_BIPOLAR_START_CHAN = 32;
		public const uint C64_NUMBER_OF_DC_CHAN = 8;

		/// <summary>
		/// Two 16-bit fields, 4 bytes in sequential layout.
		/// </summary>
		public struct HeartRateSpO2Data
		{
			public short HeartRate;
			public short SpO2; 
		};
		
		public struct PlethDataSet
		{
			public uint SequenceNumber;
			/// <summary>
			/// With no access modifier, Pleth and Status are private, yet they still take 4 bytes
			/// in each element's layout.
			/// </summary>
			short Pleth;
			short Status;
		};
		
		/// <summary>
		/// The fixed size of 220 bytes matches the fields: 25 pleth sets of 8 bytes give 200, four
		/// heart rate and SpO2 pairs of 4 bytes add 16, and the two shorts add 4.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 220)]
		public class SleepXPodData
		{
			/// <summary>
			/// Fixed at 25 elements laid inline in the unmanaged block.
			/// </summary>
			[MarshalAs (UnmanagedType.ByValArray , SizeConst = 25) ]
			public PlethDataSet[] PlethData;
			[MarshalAs (UnmanagedType.Struct)]
			public HeartRateSpO2Data Standard4BeatAverage;
			[MarshalAs (UnmanagedType.Struct)]
			public HeartRateSpO2Data Standard8BeatAverage;
			[MarshalAs (UnmanagedType.Struct)]
			public HeartRateSpO2Data Display4BeatAverage;
			[MarshalAs (UnmanagedType.Struct)]
			public HeartRateSpO2Data Display8BeatAverage;
			[MarshalAs (UnmanagedType.I2)]
			public short FastSpO2;
			[MarshalAs (UnmanagedType.I2)]
			public short SpO2BB;
		}
	}
}
