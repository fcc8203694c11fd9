using System;
using System.Text;
using BraneRix.Logging.Common.Pattern;
using BraneRix.Logging.DataFormatters;

namespace BraneRix.Logging.EventFormatters
{
	/// <summary>
	/// Provides basic formatting of <see cref="Event"/> object into
	/// string by specified pattern.
	/// </summary>
	public sealed class PatternEventFormatter : EventFormatter
	{
		#region Constants

		/// <summary>
		/// Starting capacity for the builder in Format. It is raised to the longest output seen at
		/// each sample and falls back to this value after a reset.
		/// </summary>
		private const int DEFAULT_BUFFER_SIZE = 64;
		/// <summary>
		/// The output length is sampled once every this many Format calls, not on every call.
		/// </summary>
		private const int SAMPLE_FREQUENCY = 5;
		/// <summary>
		/// After this many samples (5 x 1500 = 7500 calls) the learned capacity drops back to the
		/// default, so one long event does not keep every later buffer large.
		/// </summary>
		private const int BUFFER_SIZE_RESET_FREQUENCY = 1500;

		#endregion

		#region Variables

		private int _sampleCount = 0;
		private int _sampleTickCount = 0;
		private int _bufferSize = DEFAULT_BUFFER_SIZE;
		private BraneRix.Logging.Common.Pattern.Token[] _tokens = null;
		private string _patternSource = null;

		#endregion

		#region Construction

		private PatternEventFormatter() : base() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="PatternEventFormatter"/> class.
		/// </summary>
		/// <remarks>Initializes the <see cref="PatternEventFormatter"/>.
		/// <para>Sets DataFormatter to <see cref="FlatDataFormatter"/>
		/// with no entry separator.</para></remarks>
		/// <param name="_pattern">Special template to determine how <see cref="Event"/> is formatted.</param>
		public PatternEventFormatter( string _pattern ) : base()
		{
			// Null and empty are both rejected with ArgumentNullException, because an empty
			// pattern gives no tokens to format.
			if( string.IsNullOrEmpty(_pattern) )
				throw new ArgumentNullException();

			_dataFormatter = new FlatDataFormatter();

			_patternSource = _pattern;
			PatternParser parser = new PatternParser(true, true, false, true, true);
			// The suffix is not parsed with the pattern; Format appends it after the tokens.
			_tokens = parser.Parse( _patternSource );
		}

		#endregion

		/// <summary>
		/// Updates the suffix.
		/// </summary>
		/// <param name="_newSuffix">The _new suffix.</param>
		/// <returns></returns>
		protected override bool UpdateSuffix(string _newSuffix)
		{
			PatternParser parser = new PatternParser(true, true, false, true, true);
			_tokens = parser.Parse( _patternSource );
			
			return true;
		}
	
		#region IEventFormatter Members

		/// <summary>
		/// Formats the event with using specified pattern.
		/// </summary>
		/// <param name="eve">Event to format.</param>
		/// <returns>Formatted event.</returns>
		public override string Format(Event eve)
		{
			// The capacity comes from earlier samples. This only affects reallocations, never the
			// output.
			StringBuilder builder = new StringBuilder(_bufferSize);

			foreach( Token token in _tokens )
			{
				switch( token.Type )
				{
					case TokenType.Text:
					case TokenType.Separator:
						builder.Append(token.Text);
						break;
					case TokenType.ContextProperty:
					case TokenType.EventProperty:
						token.Format(eve, builder);
						break;
					
					case TokenType.Data:
						// Data tokens go to the shared data formatter, not the token, so the flat
						// data layout is set in one place.
						_dataFormatter.Format(eve.Data, builder);
						break;
					default:
						builder.Append( token.Format(eve) );
						break;
				}
			}
            builder.Append(_suffix);

			++_sampleCount;

			if( _sampleCount == SAMPLE_FREQUENCY )
			{
				// Only growth is recorded here, so between resets the capacity never shrinks.
				int count = builder.Length;
				if( count > _bufferSize )
					_bufferSize = count;

				_sampleCount = 0;
				_sampleTickCount++;

				if( _sampleTickCount >= BUFFER_SIZE_RESET_FREQUENCY )
				{
					_bufferSize = DEFAULT_BUFFER_SIZE;
					_sampleTickCount = 0;
				}
			}

			return builder.ToString();
		}

		/// <summary>
		/// Gets or sets the formatting pattern.
		/// </summary>
		/// <value>The pattern.</value>
		public string Pattern
		{
			get
			{
				return _patternSource;
			}
			set
			{
				if( string.IsNullOrEmpty(value) )
					throw new ArgumentNullException();

				// The new tokens and the source are stored together under the lock. A failed Parse
				// leaves both the old tokens and the old source in place.
				lock( _monitor )
				{
					PatternParser parser = new PatternParser(true, true, false, true, true);
					_tokens = parser.Parse( value );
					_patternSource = value;
				}
			}
		}

		/// <summary>
		/// Gets the event list header.
		/// </summary>
		/// <returns></returns>
		public override string GetEventListHeader()
		{
			return string.Empty;
		}

		/// <summary>
		/// Gets the event list footer.
		/// </summary>
		/// <returns></returns>
		public override string GetEventListFooter()
		{
			return string.Empty;
		}

		#endregion
	}
}
