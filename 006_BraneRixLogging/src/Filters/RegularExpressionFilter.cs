using System;
using System.Text.RegularExpressions;

namespace BraneRix.Logging.Filters
{
	/// <summary>
	/// Represents filter.
	/// </summary>
	public sealed class RegularExpressionFilter : Filter
  {
		private Regex _regex = null;
		private string _regularExpression = string.Empty;
		private RegexOptions _options = RegexOptions.Compiled;

		/// <summary>
		/// Initializes a new instance of the <see cref="RegularExpressionFilter"/> class.
		/// </summary>
		/// <param name="expression">A regular expression.</param>
		public RegularExpressionFilter(string expression) : this( expression, RegexOptions.Compiled ) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="RegularExpressionFilter"/> class.
		/// </summary>
		/// <param name="expression">A regular expression.</param>
		/// <param name="options">RegEx options.</param>
		public RegularExpressionFilter( string expression, RegexOptions options )
		{
			_regularExpression = expression;
			_options = options;

			CreateRegExObject();
		}

		private void CreateRegExObject()
		{
			// Null and empty expressions are rejected every time the regex is rebuilt, including
			// from the setters.
			if( string.IsNullOrEmpty(_regularExpression) )
				throw new ArgumentException("Expression can not be null or empty");

			_regex = new Regex( _regularExpression, _options );
		}

		/// <summary>
		/// Gets or sets the regular expression.
		/// </summary>
		/// <value>The regular expression.</value>
		public string RegularExpression
		{
			get
			{
				return _regularExpression;
			}
			// The field is assigned before validation, so a rejected value stays stored even
			// though the old Regex is still used.
			set
			{
				_regularExpression = value;
				CreateRegExObject();
			}
		}

		/// <summary>
		/// Gets or sets the options for regular expression.
		/// </summary>
		/// <value>The options.</value>
		public RegexOptions Options
		{
			get
			{
				return _options;
			}
			// Options set to include Compiled make each rebuild pay the compile cost again.
			set
			{
				_options = value;
				CreateRegExObject();
			}
		}


		/// <summary>
		/// Determines if event matches the filter.
		/// </summary>
		/// <param name="eve">The Event to check.</param>
		/// <returns>True if code of the specified event matches code in the filter.</returns>
		protected override bool Matches(Event eve)
		{
			// Events with no message never match, so an exclusive filter always accepts them.
			if( string.IsNullOrEmpty( eve.Message ) )
				return false;

			return _regex.IsMatch( eve.Message );
		}
	}
}
