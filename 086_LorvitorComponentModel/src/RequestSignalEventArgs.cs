using System;
using System.Linq;

namespace Lorvitor.ComponentModel
{
	/// <summary>
	/// Arguments when a protocol requires a data input signal.
	/// </summary>
	/// <remarks>
	/// When a stream arrives from an external detector, the protocol
	/// module may require that a "definition" of the stream be available.
	/// In this case, this arguments are used when dispatching such a
	/// request. The event is allowed to return a matching definition
	/// or cancel the request (no matching definition could be found).
	/// </remarks>
	public class RequestSignalEventArgs : EventArgs
	{
		#region Private Fields

		private InputSourceDescription _description = null;
		private ISignal _signal = null;
		private bool _skip = false;
		/// <summary>
		/// The flags set in the constructor are read-only; handlers can change only Signal, Cancel
		/// and Skip.
		/// </summary>
		private bool _showConsole = false;
		private bool _requiredSignal = false;
		private string _detectorName = null;
		private string _protocolName = null;

		/// <summary>
		/// Defaults to true, so a request counts as cancelled unless a handler sets Cancel to
		/// false.
		/// </summary>
		private bool _cancel = true;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs an instance using specified description, protocol, detector and flags.
		/// </summary>
		public RequestSignalEventArgs(InputSourceDescription description, string protocolName, 
			string detectorName, bool showConsole, bool requiredSignal)
		{
			_protocolName = protocolName;
			_detectorName = detectorName;
			_description = description;
			_showConsole = showConsole;
			_requiredSignal = requiredSignal;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the input source description.
		/// </summary>
		/// <value>The input source description.</value>
		public InputSourceDescription Description { get { return _description; } }

		/// <summary>
		/// Gets or sets the matching signal.
		/// </summary>
		/// <value>The matching signal.</value>
		public ISignal Signal { get { return _signal; } set { _signal = value; } }

		/// <summary>
		/// Gets or sets a value indicating whether the request for configurations were cancelled.
		/// </summary>
		public bool Cancel { get { return _cancel; } set { _cancel = value; } }

		/// <summary>
		/// Set by handlers; this type gives no meaning to Skip apart from holding the flag.
		/// </summary>
		public bool Skip { get { return _skip; } set { _skip = value; } }

		/// <summary>
		/// If a signal is required or not. 
		/// </summary>
		public bool RequiredSignal { get { return _requiredSignal; } }

		/// <summary>
		/// The name of the protocol, which the Configuration is required for.
		/// </summary>
		public string ProtocolName { get { return _protocolName; } }

		/// <summary>
		/// The name of the detector producing the Input/Signal data
		/// </summary>
		public string DetectorName { get { return _detectorName; } }

		/// <summary>
		/// Gets a value indicating whether to show the dialog or not.
		/// </summary>
		public bool ShowConsole { get { return _showConsole; } }
		#endregion
	}
}
