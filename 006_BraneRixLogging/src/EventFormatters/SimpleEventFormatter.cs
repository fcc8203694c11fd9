using System.Text;
using BraneRix.Logging.DataFormatters;

namespace BraneRix.Logging.EventFormatters
{
	/// <summary>
	/// Provides simple formatting of <see cref="Event"/> objects into string.
	/// </summary>
	public class SimpleEventFormatter : EventFormatter
	{
		#region Constants

		private const char COLON_CHAR = ':';
		private const char HYPHEN_CHAR = '-';
		private const char PERIOD_CHAR = '.';
		private const char SPACE_CHAR = ' ';
		/// <summary>
		/// CR LF is built explicitly, so the line ending is the same on every platform.
		/// </summary>
		private static string NEW_LINE = new string(new char []{ '\r', '\n' } );

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleEventFormatter"/> class.
		/// </summary>
		/// <remarks>Initializes the <see cref="SimpleEventFormatter"/>.
		/// <para>Sets DataFormatter to <see cref="FlatDataFormatter"/>
		/// with no entry separator. And sets Suffix to RETURN.</para></remarks>
		public SimpleEventFormatter() : base()
		{
			_dataFormatter = new FlatDataFormatter();
			// Each formatted line ends with CR LF unless the suffix is changed later.
			_suffix = NEW_LINE;
		}			
		#endregion

		/// <summary>
		/// Formats the specified event to a string.
		/// </summary>
		/// <param name="_event">An event object to format.</param>
		/// <returns>A formatted string.</returns>
		public override string Format(Event _event)
		{
			StringBuilder _builder = new StringBuilder(128);
			
			// The parts are not zero-padded. For example, 2024-3-5 7:04:09.005 is written as
			// "2024-3-5 7:4:9.5", so the text does not sort by time.
			_builder.Append( _event.Timestamp.Year.ToString() ).Append( HYPHEN_CHAR );
			_builder.Append( _event.Timestamp.Month ).Append( HYPHEN_CHAR );
			_builder.Append( _event.Timestamp.Day ).Append( SPACE_CHAR );
			_builder.Append( _event.Timestamp.Hour ).Append( COLON_CHAR );
			_builder.Append( _event.Timestamp.Minute ).Append( COLON_CHAR );
			_builder.Append( _event.Timestamp.Second ).Append( PERIOD_CHAR );
			_builder.Append( _event.Timestamp.Millisecond );
			// This space plus the one added before the message gives two spaces between the time
			// and the message.
			_builder.Append( SPACE_CHAR );

			// When there is no message and no data, the line is the timestamp, a trailing space
			// and the suffix.
			if( _event.Message != null )
				_builder.Append(SPACE_CHAR).Append( _event.Message );

			if( _event.Data != null )
				_builder.Append( SPACE_CHAR ).Append( _dataFormatter.Format( _event.Data ) );

			_builder.Append( _suffix );
			return _builder.ToString();
		}
	}
}
