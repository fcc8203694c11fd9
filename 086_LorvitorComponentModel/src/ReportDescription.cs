namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Describes a report.
	/// </summary>
	public class ReportDescription : IReportDescription
	{
		#region Private Fields

		/// <summary>
		/// The array is stored by reference and never copied, so changes made through Content are
		/// seen by every holder of the array.
		/// </summary>
		private byte[] _content;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs a new ReportDescription instance, with
		/// a content of null and empty name and category.
		/// </summary>
		public ReportDescription()
		{
			// Defaults to empty strings so ToString and callers never see a null name from this
			// constructor.
			Name = string.Empty;
			Category = string.Empty;
			_content = null;
		}

		/// <summary>
		/// Constructs an instance using specified name, category and content. The
		/// content should be a serialized version of the report.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="category">The category.</param>
		/// <param name="content">The content.</param>
		public ReportDescription(string name, string category, byte[] content)
		{
			Name = name;
			Category = category;
			_content = content;
		}

		/// <summary>
		/// Constructs an instance as a copy of the specified source.
		/// </summary>
		/// <param name="source">The source.</param>
		public ReportDescription(IReportDescription source)
		{
			// Global is not copied from the source and starts as false; Content shares the
			// source's array.
			Name = source.Name;
			_content = source.Content;
			Category = source.Category;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		public string Category { get; set; }

		/// <summary>
		/// Gets or sets the content.
		/// </summary>
		/// <value>The content.</value>
		public virtual byte[] Content
		{
			get
			{
				return _content;
			}
			set
			{
				_content = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IReportDescription"/> is global.
		/// </summary>
		/// <value><c>true</c> if global; otherwise, <c>false</c>.</value>
		public bool Global { get; set; }

		#endregion

		#region Public Methods

		/// <summary>
		/// Get the string representation of this instance.
		/// Defaults to the Name.
		/// </summary>
		/// <returns>The string representation.</returns>
		public override string ToString()
		{
			// Returns null when Name was set to null.
			return Name;
		}

		#endregion

	}
}
