/*
 * Holds one license's header details, hardware link, dongle link, version range, expiration,
 * allowed plugins, keys, options and signature, and converts them between an XML license document,
 * a database record and in-memory checks. ToXmlDocument builds the root and descriptor elements,
 * fills the descriptor from the header and extension writers and then the plugin, key and option
 * collections, and attaches the signature to the root. Load reads the same structure back by XPath
 * into the existing instance. IDbSerializable maps the same data to flat fields plus child
 * records. MeetsRestrictions chains the version, PC, dongle, plugin or trial, and expiration
 * checks, and stops at the first failed step.
 */
using System.Collections.Generic;
using System.Globalization;
#region

using System;
using System.Management;
using System.Xml;
using BraneRix.ComponentModel;
using IDbSerializable = Lorvitor.ComponentModel.IDbSerializable;
using DbSchema = Lorvitor.ComponentModel.DbSchema;
using Record = Lorvitor.ComponentModel.Record;
using FieldType = Lorvitor.ComponentModel.FieldType;
using BraneRix.Cryptography;
using Sentinel.SuperPro;

#endregion

namespace BraneRix.Licensing
{
	/// <summary>
	/// Contains licensing data.
	/// </summary>
	public class LicenseData : IDbSerializable, IComparable<LicenseData>
	{
		#region Fields

		DateTime        _createdAt;
		HardwareInfo    _hwInfo;
		Keys            _keys;
		Options         _options;
		Versions        _versions;
		DateTime        _expirationDate;
		LicenseInfo		_info;
		SuperProDongle	_dongle;
		Identifier      _id;
		/// <summary>
		/// Null means the license is not a trial; only SetTrialExpiration sets it, and none of the
		/// XML or record readers or writers touch it.
		/// </summary>
		DateTime?       _trialExpiration;
		AllowedPlugins	_plugins;
		
		/// <summary>
		/// Starts empty so an unsigned license writes no signature element and no signature record
		/// fields.
		/// </summary>
		private Signature _signature = Signature.Empty;

        #endregion Fields

		#region Names

		/// <summary>
		/// Every name in this region is resolved once when the type loads and is used as an XML
		/// element or attribute name, a date format or an XPath template.
		/// </summary>
		static readonly string DotNetLicense = StringDecoder.ResolveString( -1565764579 );
		static readonly string DescriptorElement = StringDecoder.ResolveString( -1565764593 );
		static readonly string SuperProDongleElement = StringDecoder.ResolveString( -1565764607 );
		static readonly string SuperProDongleOwner = StringDecoder.ResolveString( -1565764501 );
		static readonly string SuperProDongleSerial = StringDecoder.ResolveString( -1565764409 );
		static readonly string SuperProDongleLabelSerial = StringDecoder.ResolveString( -1565764513 );
		static readonly string DataSignature = StringDecoder.ResolveString( -1565764534 );
		static readonly string MasterKeyAttribute = StringDecoder.ResolveString( -1565763654 );
		static readonly string MasterKeyAttributeValue = StringDecoder.ResolveString( -1565763663 );
		static readonly string Id = StringDecoder.ResolveString( -1565764117 );
		static readonly string HeaderElement = StringDecoder.ResolveString( -1565763678 );
		static readonly string NameElement = StringDecoder.ResolveString( -1565763687 );
		static readonly string CompanyElement = StringDecoder.ResolveString( -1565763703 );
		static readonly string ReferenceElement = StringDecoder.ResolveString( -1565763589 );
		static readonly string ExpirationDateExtensionElementName = StringDecoder.ResolveString( -1565764430 );
		static readonly string DatetimeAttribute = StringDecoder.ResolveString( -1565763605 );
		static readonly string DateFormat = StringDecoder.ResolveString( -1565764445 );
		static readonly string VersionsExtensionElementName = StringDecoder.ResolveString( -1565763618 );
		static readonly string VersionFromAttribute = StringDecoder.ResolveString( -1565763631 );
		static readonly string VersionUptoAttribute = StringDecoder.ResolveString( -1565763644 );
		/// <summary>
		/// These three are composite format strings; string.Format fills them with element and
		/// attribute names to build the XPath queries used by the readers.
		/// </summary>
		static readonly string DataSignatureQueryTemplate = StringDecoder.ResolveString( -1565763781 );
		static readonly string CdataQueryXPathTemplate = StringDecoder.ResolveString( -1565763791 );
		static readonly string QueryAttributeXPathTemplate = StringDecoder.ResolveString( -1565764471 );

		/// <summary>
		/// Database field names shared by GetSchema, WriteTo and ReadFrom, which must use the same
		/// names; CompanyElement and ReferenceElement also serve as field names there.
		/// </summary>
		static readonly string SchemaIdField = StringDecoder.ResolveString( -1565764166 );
		static readonly string CreatedAtField = StringDecoder.ResolveString( -1565763810 );
		static readonly string IdField = StringDecoder.ResolveString( -1565764350 );
		static readonly string NameField = StringDecoder.ResolveString( -1565763825 );
		static readonly string HardwareExtensionElementName = StringDecoder.ResolveString( -1565763713 );
		static readonly string Cpu = StringDecoder.ResolveString( -1565763731 );
		static readonly string Hd = StringDecoder.ResolveString( -1565763746 );
		static readonly string SuperProDongleField = StringDecoder.ResolveString( -1565763767 );
		static readonly string SuperProSerialField = StringDecoder.ResolveString( -1565763918 );
		static readonly string SuperProLabelField = StringDecoder.ResolveString( -1565763940 );
		static readonly string VersionFromField = StringDecoder.ResolveString( -1565763959 );
		static readonly string VersionUptoField = StringDecoder.ResolveString( -1565763852 );
		static readonly string ExpirationField = StringDecoder.ResolveString( -1565763869 );
		static readonly string AllPluginsAllowedField = StringDecoder.ResolveString( -1565763891 );
		static readonly string SignatureField = StringDecoder.ResolveString( -1565764048 );
		static readonly string MasterKeyField = StringDecoder.ResolveString( -1565764072 );

		#endregion Names

        #region Constructors

        /// <summary>
        /// Plugins, keys, options, versions, info and dongle go through their own copy
        /// constructors, while hardware info and the identifier are passed as the same references.
        /// The signature and trial expiration are not copied, so the copy starts unsigned and not a
        /// trial.
        /// </summary>
        public LicenseData( LicenseData src ) {
			Init( src._createdAt, new AllowedPlugins(src.Plugins), new Keys( src._keys), new Options( src._options ), new Versions( src.Versions ), src.ExpirationDate, new LicenseInfo( src.Info ), new SuperProDongle( src.Dongle ), src._hwInfo, src._id);
		}

		public LicenseData() : this( new Identifier() ) {}

        /// <summary>
        /// A creation date and expiration of DateTime.MaxValue mean none are set; a MaxValue
        /// expiration never fails ValidateExpirationDate and is left out of XML and records. A null
        /// hardware link means the license is not tied to a PC.
        /// </summary>
        public LicenseData( Identifier identifier ) {
			Init( DateTime.MaxValue, new AllowedPlugins(false), new Keys(), new Options(), new Versions(), DateTime.MaxValue, LicenseInfo.Empty, SuperProDongle.Empty, null, identifier );
		}

	    /// <summary>
	    /// Builds a new instance on each read, so changes to one Empty value never reach other
	    /// callers.
	    /// </summary>
	    public static LicenseData Empty
	    {
			get
			{
				return new LicenseData( Identifier.Empty );
			}
	    }

        #endregion Constructors

        #region Initialization

        /// <summary>
        /// The single assignment point for all constructors; it leaves _signature and
        /// _trialExpiration at their current values.
        /// </summary>
        void Init(DateTime createdAt, AllowedPlugins plugins, Keys keys, Options options, Versions versions, DateTime expirationDate, LicenseInfo info, SuperProDongle dongle, HardwareInfo pcInfo, Identifier id)
        {
            _createdAt = createdAt;
            _plugins = plugins;
            _keys = keys;
            _options = options;
            _versions = versions;
            _expirationDate = expirationDate;
			_info = info;
			_dongle = dongle;
			_hwInfo = pcInfo;
			_id = id;
		}

		#endregion Initialization

		/// <returns>
		/// The expiration <see cref="DateTime"/> of a trial license, or null if this license is not a trial license.
		/// </returns>
		public DateTime? TrialExpiration
		{
			get
			{
				return _trialExpiration;
			}
		}

		/// <summary>
		/// The value only matters to ValidateTrialExpirationDate, which MeetsRestrictions reaches
		/// only for a non-runner type whose plugin check failed.
		/// </summary>
		internal void SetTrialExpiration( DateTime? expiration )
		{
			this._trialExpiration = expiration;
		}

        #region Write XML

        /// <inheritdoc cref="ToXmlDocument(bool)"/>
        public XmlDocument ToXmlDocument()
        {
            // Uses the new-style signature, which is written as a plain text node rather than
            // CDATA.
            return ToXmlDocument( false );
        }

        /// <summary>
        /// Returns the licensing data as an <see cref="XmlDocument"/> instance.
		/// </summary>
		/// <param name="useOldStyleSignature">
		/// Indicates whether the signature should be exported as a CDATA or not.
		/// Defaults to <see langword="false"/>.
		/// </param>
		/// <returns>
		/// An <see cref="XmlDocument"/> instance.
		/// </returns>
        public XmlDocument ToXmlDocument(bool useOldStyleSignature)
        {
            // Produces a declaration, a root element holding one descriptor element, and the
            // descriptor's content; the signature becomes a sibling of the descriptor under the
            // root.
            XmlDocument qDoc = CreateEmptyDocument();

            XmlElement qLicense = qDoc.CreateElement( DotNetLicense );

            qDoc.AppendChild( qLicense );

            XmlElement qDescriptor = qDoc.CreateElement( DescriptorElement );
            qLicense.AppendChild( qDescriptor );

			this.ToXmlDocument( qDoc, qDescriptor, useOldStyleSignature );

            return qDoc;
        }

		/// <summary>
		/// Returns the licensing data as a license XML string.
		/// </summary>
		/// <returns>A license XML string.</returns>
        public string ToXml()
        {
            XmlDocument qDoc = ToXmlDocument();

            // Because it goes through the parameterless overload, this string always carries the
            // new-style signature.
            return LicenseWriter.RawXmlDocToString( qDoc );
        }

        private static XmlDocument CreateEmptyDocument()
        {
            // Define License document.
            XmlDocument qDoc = new XmlDocument();
            qDoc.PreserveWhitespace =
                true; // Preserve spaces in this doc so it matches the format of the actual license template

            // The declaration is appended first so it comes before the root element added by the
            // caller.
            XmlNode qRoot = qDoc.CreateNode( XmlNodeType.XmlDeclaration, string.Empty, string.Empty );
            qDoc.AppendChild( qRoot );

            return qDoc;
        }

        /// <summary>
        /// The call order fixes the element order in the output: descriptor extensions first, then
        /// plugins, keys and options, then the signature.
        /// </summary>
        private void ToXmlDocument( XmlDocument qDoc, XmlElement descriptor, bool useOldStyleSignature )
        {
            PopulateDescriptorXmlElement( qDoc, descriptor );

            _plugins.WriteXml( qDoc, descriptor );			
			
            _keys.WriteXml( qDoc, descriptor );            

			_options.WriteXml( qDoc, descriptor );
			
			PopulateSignatureXmlElement( qDoc, descriptor, useOldStyleSignature );
		}

		/// <summary>
		/// Writes the identifier and header, then hardware, dongle, version and expiration
		/// elements, in that order.
		/// </summary>
		private void PopulateDescriptorXmlElement(XmlDocument qDoc, XmlElement qDescriptor)
		{
			PopulateHeaderElements( qDoc, qDescriptor );
			
			PopulateHardwareExtensionElements( qDoc, qDescriptor );

			PopulateSuperProExtensionElements( qDoc, qDescriptor );

			PopulateVersionsExtensionElements( qDoc, qDescriptor );

			PopulateExpirationExtensionElements( qDoc, qDescriptor );
		}

		private void PopulateSuperProExtensionElements(XmlDocument qDoc, XmlElement qDescriptor)
		{
			// Any dongle that compares equal to SuperProDongle.Empty counts as no dongle link, and
			// no element is written for it.
			if (_dongle.CompareTo( SuperProDongle.Empty ) != 0)
			{
				XmlElement qSuperprotect = qDoc.CreateElement( SuperProDongleElement );
				qDescriptor.AppendChild(qSuperprotect);

				XmlAttribute atnOwner = qDoc.CreateAttribute( SuperProDongleOwner );
                qSuperprotect.Attributes.Append(atnOwner);
                // The owner is stored as its enum member name, which ReadSuperProElements turns
                // back into the enum with Enum.Parse.
                atnOwner.Value = System.Enum.GetName(typeof(SuperProOwner), _dongle.Owner);

				XmlAttribute atnSerial = qDoc.CreateAttribute( SuperProDongleSerial );
			    qSuperprotect.Attributes.Append(atnSerial);
                atnSerial.Value = _dongle.Serial;

			    // The label serial attribute is optional; when it is absent, the reader leaves the
			    // label serial as an empty string.
			    if (_dongle.LabelSerial.Length > 0)
			    {
                    XmlAttribute atnLabelSerial = qDoc.CreateAttribute( SuperProDongleLabelSerial );
                    qSuperprotect.Attributes.Append(atnLabelSerial);
                    atnLabelSerial.Value = _dongle.LabelSerial;                    
			    }
			}
		}

		private void PopulateSignatureXmlElement(XmlDocument qDoc, XmlElement qDescriptor, bool useOldStyleSignature)
		{
			if(!_signature.IsEmpty)
			{
				XmlElement qSignature = qDoc.CreateElement(DataSignature);
				// The signature goes under the root element rather than the descriptor, so it
				// needs a document element to attach to.
				if(qDoc.DocumentElement == null)
					return;

				qDoc.DocumentElement.AppendChild(qSignature);

				if(_signature.IsMaster)
				{
					XmlAttribute atnMasterType = qDoc.CreateAttribute(MasterKeyAttribute);
					atnMasterType.Value = MasterKeyAttributeValue;
					qSignature.Attributes.Append(atnMasterType);
				}

				// Old style wraps ToOldStyleString in CDATA; otherwise ToString becomes a text
				// node.
				if(useOldStyleSignature)
				{
					var qCdata = qDoc.CreateCDataSection(_signature.ToOldStyleString());
					qSignature.AppendChild(qCdata);
				}
				else
				{
					var qText = qDoc.CreateTextNode(_signature.ToString());
					qSignature.AppendChild(qText);
				}
			}
		}

		private void PopulateHeaderElements( XmlDocument qDoc, XmlElement qDescriptor )
        {
			if( _id != null )
			{
				XmlElement qId = qDoc.CreateElement( Id );
				XmlText qValue = qDoc.CreateTextNode( _id.ToString() );
                qId.AppendChild( qValue );
                qDescriptor.AppendChild( qId );
			}

			var info = _info;
			// LicenseInfo.CompareTo returns zero only when all three strings match Empty's empty
			// strings, so the header element is written when at least one field has text.
			if (info.CompareTo(LicenseInfo.Empty) != 0)
			{
                XmlElement qInfo = qDoc.CreateElement( HeaderElement );
                qDescriptor.AppendChild( qInfo );

                // Only non-empty values are collected, so each header child that is written holds
                // real text, placed in a CDATA section under an element named by the map key.
                var map = new Dictionary<string, string>();

                if (info.UserName != string.Empty)
                    map.Add( NameElement, info.UserName );
                if (info.Company != string.Empty)
                    map.Add( CompanyElement, info.Company );
                if (info.Reference != string.Empty)
                    map.Add( ReferenceElement, info.Reference );

                foreach (var key in map.Keys)
                {
                    var headerItem = qDoc.CreateElement( key );
                    qInfo.AppendChild( headerItem );
                    var value = qDoc.CreateCDataSection( map[key] );
                    headerItem.AppendChild( value );
                }
            }
		}

        private void PopulateHardwareExtensionElements( XmlDocument qDoc, XmlElement qDescriptor )
        {
			// The hardware object writes its own elements; a null link writes nothing.
			if(_hwInfo != null)
				_hwInfo.ExportTo( qDoc, qDescriptor );
		}

		private void PopulateExpirationExtensionElements(XmlDocument qDoc, XmlElement qDescriptor)
		{
			// MaxValue means the license never expires, so no element is written. Otherwise the
			// date is formatted with DateFormat, the same format ReadExpirationInfo tries first.
			if(_expirationDate < DateTime.MaxValue)
			{
				XmlElement qExpirationDate = qDoc.CreateElement(ExpirationDateExtensionElementName);
				qDescriptor.AppendChild(qExpirationDate);

				XmlAttribute atnDate = qDoc.CreateAttribute( DatetimeAttribute );
				qExpirationDate.Attributes.Append( atnDate );
				atnDate.Value = _expirationDate.ToString( DateFormat );
			}
		}

		private void PopulateVersionsExtensionElements(XmlDocument qDoc, XmlElement qDescriptor)
		{
			// Each bound is written only when it differs from the Versions' Empty value, so an
			// open-ended range has a single attribute.
			if(!_versions.IsEmpty)
			{
				XmlElement qVersions = qDoc.CreateElement(VersionsExtensionElementName);
				qDescriptor.AppendChild(qVersions);

				if(_versions.From != _versions.Empty)
				{
					XmlAttribute atnFrom = qDoc.CreateAttribute(VersionFromAttribute);
					atnFrom.Value = _versions.From.ToString();
					qVersions.Attributes.Append(atnFrom);
				}

				if(_versions.UpTo != _versions.Empty)
				{
					XmlAttribute atnUpto = qDoc.CreateAttribute(VersionUptoAttribute);
					atnUpto.Value = _versions.UpTo.ToString();
					qVersions.Attributes.Append(atnUpto);
				}
			}
		}

		#endregion Write XML

		#region Read XML

		public SuperProDongle Dongle
		{
			get
			{
				return _dongle;
			}

			// Assigning SuperProDongle.Empty removes the dongle link from XML output, record
			// output and ValidateDongleLink.
			set
			{
				_dongle = value;
			}
		}

		/// <summary>
		/// CompareTo uses this string form as its tie-breaker after the dongle.
		/// </summary>
		public string ID
		{
			get
			{
				return _id.ToString();
			}
		}

		/// <summary>
		/// Returns the license creation date.
		/// </summary>
		public DateTime CreatedAt
		{
			get
			{
				return _createdAt;
			}			
		}

		public LicenseInfo Info
		{
			get
			{
				return _info;
			}
		}

		/// <summary>
		/// The license expiration date. By default it is set to <see cref="DateTime.MaxValue"/>, so the license never expires.
		/// </summary>
		public DateTime ExpirationDate
		{
			get
			{
				return _expirationDate;
			}
			// Set DateTime.MaxValue to remove the expiration.
			set
			{
				_expirationDate = value;
			}
		}

		/// <summary>
		/// Reads licensing data from xml.
		/// </summary>
		/// <param name="xml">An xml string with license info.</param>
		public void Load(string xml)
		{
            XmlDocument doc = new XmlDocument();
			// With no resolver, the parser does not fetch external resources referenced by the
			// document.
			doc.XmlResolver = null;
			doc.LoadXml( xml );

			Load( doc );
		}

		/// <summary>
		/// Reads licensing data from xml.
		/// </summary>
		/// <param name="document">An xml document with licensing info.</param>
		public void Load(XmlDocument document)
		{
			// The descriptor is looked up by name directly under the root; if it is missing,
			// qDescriptor is null and ReadLicenseInfo throws NullReferenceException.
			XmlNode qDescriptor = document.DocumentElement.SelectSingleNode( DescriptorElement );

			// Load updates this instance in place. Info, dongle and hardware are replaced, but the
			// identifier, version bounds and expiration keep their old values when their XML is
			// absent, and the creation date and trial expiration are never touched.
			ReadHeaderElements( qDescriptor );
			
			_keys.ReadXml( qDescriptor );

			_plugins.ReadXml( qDescriptor );     
			
			_options.ReadXml( qDescriptor );		

			LoadSignature( document );
		}

		private void LoadSignature(XmlDocument document)
		{
			// SelectSingleNode returns null when there is no signature element, and that null is
			// passed as-is to the Signature constructor.
			_signature = new Signature( document.DocumentElement.SelectSingleNode( string.Format( DataSignatureQueryTemplate, DataSignature ) ) );
		}

		private void ReadHeaderElements(XmlNode descriptor)
        {
			ReadLicenseInfo(descriptor);
			ReadVersionElements(descriptor);
			ReadExpirationInfo(descriptor);
			ReadHardwareInfo(descriptor);
			ReadSuperProElements(descriptor);            
		}

		private void ReadSuperProElements(XmlNode descriptor)
		{
			// Resetting first means a document without a dongle element clears any earlier link.
			_dongle = SuperProDongle.Empty;
			
			XmlNode qSuperProDongle = descriptor.SelectSingleNode(string.Format(QueryAttributeXPathTemplate, SuperProDongleElement, SuperProDongleOwner));
			if( qSuperProDongle != null )
			{
                SuperProOwner owner = default( SuperProOwner );
				try
				{
					// An unknown owner name makes Enum.Parse throw. The exception is swallowed and
					// owner stays at its default, which the next check treats as no dongle, so
					// _dongle stays Empty.
					owner = (SuperProOwner)Enum.Parse( typeof( SuperProOwner ), qSuperProDongle.Value );
				}
				catch{}

				if( owner != default( SuperProOwner ) )
				{
					var serial = string.Empty;
					var labelSerial = string.Empty;

                    XmlNode nodeSerial = descriptor.SelectSingleNode( string.Format( QueryAttributeXPathTemplate, SuperProDongleElement, SuperProDongleSerial ) );
					if( nodeSerial != null ) serial = nodeSerial.Value;

					XmlNode nodeLabelSerial = descriptor.SelectSingleNode( string.Format( QueryAttributeXPathTemplate, SuperProDongleElement, SuperProDongleLabelSerial ) );
					if( nodeLabelSerial != null ) labelSerial = nodeLabelSerial.Value;

					// At least one of serial or label serial must be present; the one that is
					// missing becomes an empty string.
					if( nodeSerial != null || nodeLabelSerial != null )
						_dongle = new SuperProDongle( owner, serial, labelSerial );
				}
			}
		}
		
		private void ReadExpirationInfo(XmlNode descriptor)
		{
			XmlNode qExpNode = descriptor.SelectSingleNode( string.Format( QueryAttributeXPathTemplate, ExpirationDateExtensionElementName, DatetimeAttribute ) );

			if (qExpNode != null)
			{
				try
				{
					// The declared format is tried first with the invariant culture; if it fails,
					// the value is read as the Int64 produced by DateTime.ToBinary. If neither
					// works, Convert.ToInt64 throws FormatException out of Load.
					_expirationDate = DateTime.ParseExact(qExpNode.Value, DateFormat, CultureInfo.InvariantCulture);
				}
				catch(Exception)
				{
					_expirationDate = DateTime.FromBinary( Convert.ToInt64( qExpNode.Value ) );
				}
			}
		}

		private void ReadHardwareInfo(XmlNode descriptor)
		{
			_hwInfo = HardwareInfo.LoadFrom( descriptor );
		}

		private void ReadLicenseInfo(XmlNode descriptor)
		{
			XmlNode qIdElement = descriptor.SelectSingleNode( string.Format( CdataQueryXPathTemplate, Id ) );
			if (qIdElement != null)
			{
				_id = Identifier.ParseFrom( qIdElement.Value );
			}

			// A fresh empty info is assigned before reading, so each header child that is missing
			// ends up as an empty string rather than a value left over from earlier.
			_info = LicenseInfo.Empty;

			// license info
			XmlNode qLicInfoElement = descriptor.SelectSingleNode( HeaderElement );

			if( qLicInfoElement != null )
			{
				XmlNode nameElement = qLicInfoElement.SelectSingleNode( string.Format( CdataQueryXPathTemplate, NameElement ) );
				if( nameElement != null ) _info.UserName = nameElement.Value;

				XmlNode companyElement = qLicInfoElement.SelectSingleNode( string.Format( CdataQueryXPathTemplate, CompanyElement ) );
				if( companyElement != null ) _info.Company = companyElement.Value;

				XmlNode referenceElement = qLicInfoElement.SelectSingleNode( string.Format( CdataQueryXPathTemplate, ReferenceElement ) );
				if( referenceElement != null ) _info.Reference = referenceElement.Value;
			}			
		}

		private void ReadVersionElements(XmlNode descriptor)
		{
			// From and UpTo are read on their own; a missing attribute leaves that bound
			// unchanged, and a malformed value makes the Version constructor throw.
			XmlNode qVersionNode = descriptor.SelectSingleNode( string.Format( QueryAttributeXPathTemplate, VersionsExtensionElementName, VersionFromAttribute ) );

			if (qVersionNode != null)
				_versions.From = new Version(qVersionNode.Value);

			qVersionNode = descriptor.SelectSingleNode( string.Format( QueryAttributeXPathTemplate, VersionsExtensionElementName, VersionUptoAttribute ) );

			if( qVersionNode != null )
				_versions.UpTo = new Version( qVersionNode.Value );
        }

		#endregion Read XML

		#region Queries

		private bool IsHardwareSignatureValid()
        {
            if( _hwInfo == null ) return false;

		    bool result;

		    var info = _hwInfo;

		    // Locking on the shared ThisPC instance serializes Matches calls across threads.
		    // Monitor.Enter with lockTaken lets the finally block call Exit only when the lock was
		    // acquired.
		    bool lockTaken = false;
		    HardwareInfo thisPc = null;
		    try
		    {
		        thisPc = ThisPC.Instance;
		        System.Threading.Monitor.Enter( thisPc, ref lockTaken );
		        result = ThisPC.Instance.Matches( info );
		    }
		    finally
		    {
		        if (lockTaken) System.Threading.Monitor.Exit( thisPc );
		    }
		    return result;
		}

		#endregion Queries

		#region Access

		public string ReadKeyValue(string uid)
		{
			// Returns null when no key has this uid.
			string result = null;

			if( _keys.ContainsUid( uid ) )
				result = _keys[uid].Value;

			return result;
		}

		public bool LinkedToPc
		{
			get
			{
				return _hwInfo != null;
			}
			set
			{
				// True snapshots the current machine's hardware info into the license; false
				// removes the link so ValidatePCLink always passes.
				_hwInfo = value ? ThisPC.Instance : null;
			}
		}

		public HardwareInfo PC
		{
			// Write-only; lets a caller link the license to hardware info other than the current
			// machine's.
			set
			{
				_hwInfo = value;
			}
		}

		public Versions Versions
		{
			get
			{
				return _versions;
			}
			set
			{
				_versions = value;
			}
		}
		public Signature Signature
		{
			get
			{
				return _signature;
			}
			set
			{
				_signature = value;
			}
		}

		public AllowedPlugins Plugins
		{
			get
			{
				return _plugins;
			}
			set
			{
				_plugins = value;
			}
		}

		public Keys Keys
		{
			get
			{
				return _keys;
			}
		}

		public Options Options
		{
			get
			{
				return _options;
			}
		}

		#endregion Access

        #region Validation

        private bool MeetsRestrictions(Type type)
        {
            // An empty version range passes without a check. Runner types skip the plugin list,
            // while other types need an allowed plugin or else an unexpired trial. Expiration
            // applies to every type. For example, a non-runner type that is not in the plugin
            // list, with a trial ending tomorrow and no expiration, returns true; the same case
            // with no trial returns false.
            bool result = _versions.IsEmpty;
            if (!result)
                result = ValidateVersion( type );
            if (result)
                result = ValidatePCLink();
            if (result)
                result = ValidateDongleLink();
            if (result)
            {
                result = isRunner( type );
                if (!result)
                {
                    result = _plugins.Validate( type );

                    if (!result)
                        result = ValidateTrialExpirationDate();
                }
            }
            if (result)
                result = ValidateExpirationDate();

            return result;
        }

        private static bool isRunner(Type type)
        {
            // Passing false for inherit means the attribute must be declared on the type itself;
            // it does not count when it appears only on a base class.
            return type.GetCustomAttributes( typeof( RunnerLicensingAttribute ), false ).Length > 0;
        }

        internal bool IsValidFor(Type type)
        {
            return MeetsRestrictions( type );
        }

        internal bool IsValidForPlugin(IPlugin plugin)
        {
            // The plugin's runtime type is used, so a subclass is checked against its own assembly
            // version and attributes.
            return MeetsRestrictions( plugin.GetType() );
        }

        /// <summary>
        /// Validates the version of the assembly that defines the given type against the version restriction.
        /// </summary>
        /// <param name="type">Item type to be validated, used to determine the assembly version.</param>
        /// <returns>
        /// <see langword="true"/> if the license is valid, <see langword="false"/> otherwise.
        /// </returns>
        public bool ValidateVersion( Type type )
        {
            // The version checked is that of the assembly that defines the type; a null type makes
            // Assembly.GetAssembly throw ArgumentNullException.
            return ValidateVersion( System.Reflection.Assembly.GetAssembly( type ).GetName().Version );
        }

		///<summary>
		///Validates a version against the version restriction.
		///</summary>
		///<param name="version">A version to be validated against the version restriction.</param>
		///<returns>
		///<see langword="true"/> if the license is valid, <see langword="false"/> otherwise.
		///</returns>
		public bool ValidateVersion( Version version )
		{
			return _versions.Validate( version );
		}

		///<summary>
		///Validates the current date against the expiration date.
		///</summary>
		///<returns>
		///<see langword="true"/> if the license is valid, <see langword="false"/> otherwise.
		///</returns>
		public bool ValidateExpirationDate()
		{
			// Compares against local time and needs a strictly earlier moment; a MaxValue
			// expiration therefore always passes.
			return DateTime.Now < _expirationDate;
		}

		///<summary>
		///Validates the current date against the trial expiration date.
		///</summary>
		///<returns>
		///<see langword="true"/> if the license is valid, <see langword="false"/> otherwise.
		///</returns>
		public bool ValidateTrialExpirationDate()
		{
			var trialExpiration = this.TrialExpiration;
			// A null trial expiration returns false, so a non-trial license never passes through
			// the trial branch of MeetsRestrictions.
			return trialExpiration != null && DateTime.Now < trialExpiration.Value;
		}

		///<summary>
		///Validates the current license data against dongle specific restrictions.
		///</summary>
		///<returns>
		///<see langword="true"/> if the license is valid, <see langword="false"/> otherwise.
		///</returns>
		public bool ValidateDongleLink()
		{
			if (_dongle.CompareTo( SuperProDongle.Empty ) == 0) return true; // No dongle signature -> no need to validate.

			// Check the dongle matches the license.
			var sps = new SuperProScanner( _dongle.Owner );
			// Only the owner and serial are checked; the label serial plays no part in validation.
			return sps.IsConnected( _dongle.Serial );
		}

		/// <summary>
		/// Validates the current license data against the current PC restrictions.
		/// </summary>
		/// <returns><see langword="true"/> if the license is valid, <see langword="false"/> otherwise.</returns>
		public bool ValidatePCLink()
		{
			// A license with no hardware link passes; a linked one passes only when the current
			// machine matches.
			if( _hwInfo != null )
				if( !IsHardwareSignatureValid() ) return false;

			return true;
		}

		internal void EnableOption(int optionId)
		{
			// Looks up the option by id and does nothing if it is not found. Otherwise it copies
			// the option's plugins into the allowed set and its keys into the key collection,
			// which widens this license in place.
			Option option = _options[optionId];

			if(option == null)
				return;

			foreach( AllowedPlugin allowedPlugin in option.Plugins )
				_plugins.Enable( allowedPlugin );

			foreach( Key key in option.Keys )
				_keys.Add( key.UID, key.Value );
		}

		#endregion Validation

		#region Database Serialization

		DbSchema IDbSerializable.GetSchema()
		{
			// The fields declared here must match the names WriteTo and ReadFrom use. Plugins,
			// keys and options are stored as child records declared through HasMany.
			DbSchema mainSchema = new DbSchema( SchemaIdField, DotNetLicense );

			mainSchema.AddField( CreatedAtField, FieldType.Ticks );
			mainSchema.AddField( IdField, FieldType.Text, true );
			
			mainSchema.AddField( NameField, FieldType.Text );
			mainSchema.AddField( CompanyElement, FieldType.Text );
			mainSchema.AddField( ReferenceElement, FieldType.Text );

			mainSchema.AddField( HardwareExtensionElementName, FieldType.Text );
			mainSchema.AddField( Cpu, FieldType.Text );
			mainSchema.AddField( Hd, FieldType.Text );
			
			mainSchema.AddField( SuperProDongleField, FieldType.Text );
			mainSchema.AddField( SuperProSerialField, FieldType.Text );
			mainSchema.AddField( SuperProLabelField, FieldType.Text );

			mainSchema.AddField( VersionFromField, FieldType.Text );
			mainSchema.AddField( VersionUptoField, FieldType.Text );

			mainSchema.AddField( ExpirationField, FieldType.Text );
			mainSchema.AddField( AllPluginsAllowedField, FieldType.Bool );

			mainSchema.AddField( SignatureField, FieldType.Text );
			mainSchema.AddField( MasterKeyField, FieldType.Bool );

			mainSchema.HasMany<AllowedPlugin>();
			mainSchema.HasMany<Key>();
			mainSchema.HasMany<Option>();
			mainSchema.HasMany<PluginProperty>();
			

			return mainSchema;
		}

		void IDbSerializable.WriteTo(Record record)
		{
			// The creation field gets the current time in ticks, not _createdAt, so each write
			// stamps a new creation time that ReadFrom later loads into _createdAt.
			record[CreatedAtField] = DateTime.Now.Ticks;

			if (_id != null)
				record[IdField] = _id.ToString();

			record[NameField]	= _info.UserName;
			record[CompanyElement]	= _info.Company;
			record[ReferenceElement] = this._info.Reference;

			// Hardware fields are written only when a link exists; ReadFrom rebuilds the link only
			// when the MAC address field is non-empty.
			if (_hwInfo != null)
			{
				record[HardwareExtensionElementName]	= _hwInfo.MacAddresses;
				record[Cpu]			= _hwInfo.CpuId;
				record[Hd]			= _hwInfo.HardDriveSerial;
			}

            if( _dongle.CompareTo( SuperProDongle.Empty ) != 0 )
            {
                record[SuperProDongleField]		= System.Enum.GetName(typeof(SuperProOwner), _dongle.Owner);
                record[SuperProSerialField]	= _dongle.Serial;

			    if(_dongle.LabelSerial.Length > 0)
                    record[SuperProLabelField]	= _dongle.LabelSerial;
            }

			if(!_versions.IsEmpty)
			{
				if (_versions.From != _versions.Empty)
					record[VersionFromField] = _versions.From.ToString();

				if (_versions.UpTo != _versions.Empty)
					record[VersionUptoField] = _versions.UpTo.ToString();
			}
			
			if( _expirationDate < DateTime.MaxValue )
				record[ExpirationField] = _expirationDate.ToBinary().ToString();

			// The all-allowed flag is always written, while child rows for plugins, keys and
			// options are written only when their collection has items.
			record[AllPluginsAllowedField] = _plugins.AllAllowed;

			if (_plugins.Count > 0)
				record.WriteMany<AllowedPlugin>(_plugins);

			if (_keys.Count > 0)
				record.WriteMany<Key>(_keys);

			if (_options.Count > 0) 
				record.WriteMany<Option>(_options);

			// The signature text and master flag are written together, only for a signed license.
			if (!_signature.IsEmpty)
			{
				record[SignatureField] = _signature.ToString();
				record[MasterKeyField] = _signature.IsMaster;
			}
		}

		void IDbSerializable.ReadFrom(Record record)
		{
			// Unlike Load, this rebuilds info, versions, expiration, dongle, plugins, keys,
			// options and signature from the record instead of keeping old values. The trial
			// expiration is left untouched.
			this._createdAt					= new DateTime(record.Long(CreatedAtField));
			this._info						= LicenseInfo.Empty;
			this._id						= Identifier.ParseFrom(record[IdField].ToString());
			this._info.UserName				= record[NameField].ToString();
			this._info.Company				= record[CompanyElement].ToString();
			this._info.Reference			= record[ReferenceElement].ToString();

			this._versions = new Versions();

            string verFrom = record[VersionFromField].ToString();
            
            if( verFrom != string.Empty )
				this._versions.From				= new Version(verFrom);
			
			string verUpto = record[VersionUptoField].ToString();
            if( verUpto != string.Empty )
				this._versions.UpTo				= new Version(verUpto);

			string expirationDateVal = record[ExpirationField].ToString();
			// An empty string gives DateTime.MaxValue (no expiration); any other value must be the
			// Int64 written by WriteTo.
			_expirationDate = expirationDateVal == string.Empty ? DateTime.MaxValue : DateTime.FromBinary( Convert.ToInt64( expirationDateVal ) );

            string macsVal = record[HardwareExtensionElementName].ToString();
			// With an empty MAC address field, _hwInfo is not assigned and keeps whatever value it
			// had before.
			if( macsVal != string.Empty )
			{
				string cpuId		= record[Cpu].ToString();
				string diskSerial	= record[Hd].ToString();
				_hwInfo = new HardwareInfo(cpuId, diskSerial, MacAddresses.ParseList(macsVal));
			}

			this._dongle = SuperProDongle.Empty;
            string dongleType = record[SuperProDongleField].ToString();
            if( dongleType != string.Empty )
            {
                SuperProOwner owner = default( SuperProOwner );

                try
                {
                    owner = (SuperProOwner) Enum.Parse( typeof( SuperProOwner ), dongleType );
				}
                catch { }

                // This follows the XML reader's owner rules: an unparsable or default owner leaves
                // the dongle Empty. Unlike the XML reader, it does not require a serial.
                if( owner != default( SuperProOwner ) )
                {
                    string serial = record[SuperProSerialField].ToString();
                    string labelSerial = record[SuperProLabelField].ToString();
                    _dongle = new SuperProDongle( owner, serial, labelSerial );
				}
			}

            // When all plugins are allowed, any plugin child rows are ignored.
            this._plugins = record.Boolean( AllPluginsAllowedField ) 
				? new AllowedPlugins( true ) : new AllowedPlugins( record.ChildRecordsAsObjects<AllowedPlugin>() );

            this._keys = new Keys( record.ChildRecordsAsObjects<Key>() );
			this._options = new Options( record.ChildRecordsAsObjects<Option>() );

			string signatureText = record[SignatureField].ToString();
            // An empty signature field means the license is unsigned; returning early is safe
            // because the signature is the last field read.
            if( signatureText == string.Empty )
			{
				_signature = Signature.Empty;
				return;
			}

			var raw = Signature.FromString( signatureText );
			bool isMaster = record.Boolean( MasterKeyField );

			// The master flag comes from its own Boolean field and is joined with the parsed
			// signature text.
			_signature = new Signature( raw, isMaster );
		}

		#endregion Database Serialization

        #region IComparable<LicenseData> Members

        /// <summary>
        /// Compares field by field in a fixed order and returns the first non-zero result. The
        /// creation date, hardware link and trial expiration play no part, and other must not be
        /// null.
        /// </summary>
        public int CompareTo(LicenseData other)
        {
            int cmp = Info.CompareTo(other.Info);
            if (cmp != 0) return cmp;

            cmp = Plugins.CompareTo(other.Plugins);
            if (cmp != 0) return cmp;

            cmp = Keys.CompareTo(other.Keys);
            if (cmp != 0) return cmp;

            cmp = Options.CompareTo(other.Options);
            if (cmp != 0) return cmp;

            cmp = Versions.From.CompareTo(other.Versions.From);
			if (cmp != 0) return cmp;

			cmp = Versions.UpTo.CompareTo(other.Versions.UpTo);
			if (cmp != 0) return cmp;

			// Expirations are compared as ordinal strings in the current culture's short date
			// format, so the time of day is ignored and the order follows characters rather than
			// chronology.
			cmp = String.Compare(ExpirationDate.ToShortDateString(), other.ExpirationDate.ToShortDateString(), StringComparison.Ordinal);
			if (cmp != 0) return cmp;

			cmp = Dongle.CompareTo( other.Dongle );
			if (cmp != 0) return cmp;

			cmp = ID.CompareTo(other.ID);
			if (cmp != 0) return cmp;

			cmp = Signature.CompareTo( other.Signature );
			if (cmp != 0) return cmp;

			return cmp;
		}

		#endregion
	}
}
