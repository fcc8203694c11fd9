namespace Lorvitor.DataManagement.DeviceSupport
{
	/// <summary>
	/// Written from its caller ASDBConfiguration, which names a device stream's signal type as
	/// SignalType.Parse(label, DataType.X): the sample data type is the type's second part.
	/// </summary>
	public static class DataType
	{
		public const string Integer = "Integer";
		public const string Float = "Float";
		public const string Short = "Short";
	}
}
