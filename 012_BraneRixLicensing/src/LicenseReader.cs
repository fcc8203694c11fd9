/*
 * Finds, reads, verifies and caches the licence XML file, then adds option upgrades kept in the
 * licence database. The base directory is the one given to SetLicenseDirectory, else
 * PathInfo.LicensePath, else the all-users settings path. When license.xml is not at that writable
 * location, a search scope is scanned for a directory that holds it. The loaded licence sits in a
 * static cache that Reset and SetLicenseDirectory clear, and the plugin, type and vendor-key
 * lookups all read through it. Signatures are checked by hashing the content element and verifying
 * it with a public key read from an embedded resource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using BraneRix.ComponentModel;
using PathInfo = Lorvitor.ApplicationModel.PathInfo;
using BraneRix.Cryptography;
using BraneRix.Data.Sqlite;
using IData = Lorvitor.ComponentModel.IData;
using Lorvitor.ComponentModel.Extensions;
using System.Xml;

namespace BraneRix.Licensing
{
	public class LicenseReader
	{
		/// <summary>
		/// Null means nothing is loaded yet or the last load found no usable licence, so a missing
		/// licence is looked for again on every Data() call.
		/// </summary>
		private static LicenseData _chachedLicense;
		/// <summary>
		/// Explicit directory override. It takes precedence in BasePath, and in GenerateSearchScope
		/// when that directory holds license.xml.
		/// </summary>
		private static string _licensePath;
		/// <summary>
		/// Provider for the master public key, created once by MasterKey().
		/// </summary>
		private static ICryptoServiceProvider _content;
		/// <summary>
		/// Provider for the regular public key. It is created from the first key text handed to
		/// GetCryptoProvider and reused afterwards.
		/// </summary>
		private static ICryptoServiceProvider _provider;

		public LicenseReader()
		{
		}

		/// <summary>
		/// Lazily loads through LoadLicense. It can still return null when no readable, correctly
		/// signed licence exists.
		/// </summary>
		private static LicenseData Data()
		{
			if (_chachedLicense == null)
			{
				LoadLicense();
			}
			return _chachedLicense;
		}

		public static void Reset()
		{
			_chachedLicense = null;
		}

		internal static void SetLicenseDirectory(string licensePath)
		{
			_licensePath = licensePath;
			// Dropping the cache makes the next access read from the new directory instead of the
			// old one.
			_chachedLicense = null;
		}

		public static string LicenseFileName
		{
			get
			{
				return "license.xml";
			}
		}

		public static string LicenseDbName
		{
			get
			{
				return "license.db";
			}
		}

		public static string DefaultLicenseFileName
		{
			get
			{
				return "default.lic";
			}
		}

		/// <summary>
		/// Returns null for a null name, a document with no root element, a failed signature check,
		/// or any exception while loading, because the catch swallows everything. On success it
		/// loads the XML into LicenseData.Empty and applies the trial expiration from
		/// PartialUnlocker.
		/// </summary>
		private static LicenseData Read(string fileName, bool checkSignature)
		{
			if (fileName == null)
			{
				return null;
			}
			LicenseData licenseDatum = null;
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				// With no resolver, external entities and DTDs referenced by the file are not
				// fetched while it loads.
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(fileName);
				if (xmlDocument.DocumentElement != null)
				{
					// The unverified path skips CheckSignature entirely.
					bool flag = (!checkSignature ? true : LicenseReader.CheckSignature(xmlDocument));
					if (flag)
					{
						licenseDatum = LicenseData.Empty;
						licenseDatum.Load(xmlDocument);
						licenseDatum.SetTrialExpiration(PartialUnlocker.GetExpirationDate());
					}
				}
			}
			catch
			{
			}
			return licenseDatum;
		}

		/// <summary>
		/// True when either the located readable file or the writable path exists on disk.
		/// </summary>
		public static bool LicenseFileExists
		{
			get
			{
				string readableLicenseFile = ReadableLicenseFile;
				bool flag = (readableLicenseFile == null ? false : File.Exists(readableLicenseFile));
				if (!flag)
				{
					flag = File.Exists(WritableLicenseFile);
				}
				return flag;
			}
		}

		/// <summary>
		/// Uses plain string equality, with no path normalisation. The readable path is compared
		/// when that file exists, otherwise the writable path is.
		/// </summary>
		public static bool IsSameAsDefault(string fileName)
		{
			string readableLicenseFile = ReadableLicenseFile;
			if (readableLicenseFile != null && File.Exists(readableLicenseFile))
			{
				return readableLicenseFile == fileName;
			}
			return WritableLicenseFile == fileName;
		}

		public static LicenseData ReadUnverified()
		{
			return LicenseReader.ReadUnverified(null);
		}

		/// <summary>
		/// A null or empty name falls back to the located licence file, which may itself be null;
		/// Read then returns null.
		/// </summary>
		public static LicenseData ReadUnverified(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = ReadableLicenseFile;
			}
			return LicenseReader.Read(fileName, false);
		}

		/// <summary>
		/// Same fallback as ReadUnverified, but the signature must verify or the result is null.
		/// </summary>
		public static LicenseData Read(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				fileName = ReadableLicenseFile;
			}
			return LicenseReader.Read(fileName, true);
		}

		/// <summary>The licence in force: the loaded licence, or an empty one (no options) when there is none.</summary>
		public static LicenseData GetActiveLicense()
		{
			return LoadLicense() ?? LicenseData.Empty;
		}

		/// <summary>Reads the active licence again (with the upgrades in the licence store), dropping the one held.</summary>
		public static LicenseData UpdateActiveLicense()
		{
			Reset();
			return GetActiveLicense();
		}

		/// <summary>
		/// On a cache miss it reads the located file with signature checking, then enables stored
		/// upgrades on the result. When no file is found it returns null and leaves the cache null.
		/// </summary>
		public static LicenseData LoadLicense()
		{
			if (_chachedLicense != null)
			{
				return _chachedLicense;
			}
			_chachedLicense = null;
			string readableLicenseFile = ReadableLicenseFile;
			if (string.IsNullOrEmpty(readableLicenseFile))
			{
				return _chachedLicense;
			}
			_chachedLicense = Read(readableLicenseFile);
			// Upgrades are applied to the cached object in place. A null licence, or one with no
			// options, is left as it is.
			UpdateDataFrom(ref _chachedLicense);
			return _chachedLicense;
		}

		public static IData OpenLicenseDB()
		{
			// Opens license.db in the same base directory that the writable licence file uses.
			return DefaultData.Create(Path.Combine(BasePath(), LicenseDbName));
		}

		public static string WritableLicenseFile
		{
			get
			{
				// When the base path is null or empty, it is returned unchanged and no file name
				// is appended.
				string str = BasePath();
				if (!string.IsNullOrEmpty(str))
				{
					str = Path.Combine(str, LicenseFileName);
				}
				return str;
			}
		}

		/// <summary>
		/// Precedence: explicit directory, then PathInfo.LicensePath, then
		/// PathInfo.AllUsersSettingsPath, taking the first non-empty one.
		/// </summary>
		private static string BasePath()
		{
			string str = _licensePath;
			if (string.IsNullOrEmpty(str))
			{
				str = PathInfo.LicensePath;
				if (string.IsNullOrEmpty(str))
				{
					str = PathInfo.AllUsersSettingsPath;
				}
			}
			return str;
		}

		public static string ReadableLicenseFile
		{
			get
			{
				// The writable path wins only when a file exists there. Otherwise the first
				// search-scope directory that contains license.xml is used, or null when none
				// does.
				string str = WritableLicenseFile;
				if (!IsFullPath(str))
				{
					str = (LocateBasePath() != null ? Path.Combine(LocateBasePath(), LicenseFileName) : null);
				}
				return str;
			}
		}

		private static bool IsFullPath(string str)
		{
			// True only for a non-empty path whose file exists.
			return ((string.IsNullOrEmpty(str) ? false : true) && File.Exists(str) ? true : false);
		}

		/// <summary>
		/// Returns the first directory in scope that exists and contains license.xml, or null.
		/// </summary>
		private static string LocateBasePath()
		{
			foreach (string str in GenerateSearchScope())
			{
				if (!IsValid(str))
				{
					continue;
				}
				return str;
			}
			return null;
		}

		/// <summary>
		/// If the explicit directory holds license.xml, it is the only entry. Otherwise, when the
		/// BraneRix.License environment variable is set, its value is the only entry. Failing both,
		/// PathInfo.LicensePath and then PathInfo.ApplicationPath are searched in that order.
		/// </summary>
		private static string[] GenerateSearchScope()
		{
			List<string> strs = new List<string>();
			string licensePath = _licensePath;
			if (!IsValid(licensePath))
			{
				licensePath = Environment.GetEnvironmentVariable("BraneRix.License");
				if (!string.IsNullOrEmpty(licensePath))
				{
					strs.Add(licensePath);
				}
				else
				{
					strs.Add(PathInfo.LicensePath);
					strs.Add(PathInfo.ApplicationPath);
				}
			}
			else
			{
				strs.Add(_licensePath);
			}
			return strs.ToArray();
		}

		/// <summary>
		/// A path is valid only when the directory exists and has license.xml directly inside it.
		/// </summary>
		public static bool IsValid(string path)
		{
			if (!(string.IsNullOrEmpty(path) ? false : Directory.Exists(path)))
			{
				return false;
			}
			string str = Path.Combine(path, LicenseFileName);
			return File.Exists(str);
		}

		/// <summary>
		/// Each Upgrade record in the database is decrypted with the V2 licence-upgrade public key.
		/// Every valid result with a positive OptionId enables that option on the licence. The
		/// reference itself is never replaced.
		/// </summary>
		private static void UpdateDataFrom(ref LicenseData license)
		{
			if (!(license == null) && license.Options != null && license.Options.Count > 0)
			{
				using (IData data = OpenLicenseDB())
				{
					// Without a database, the licence keeps only the options from its file.
					if (data == null)
					{
						return;
					}
					SimpleAsymmetricKey v2 = PublicKeys.LicenseUpgrade.V2;
					Upgrade[] upgradeArray = (data.All<Upgrade>()).ConvertTo<Upgrade>();
					for (int i = 0; i < (int)upgradeArray.Length; i++)
					{
						UpgradeInfo upgradeInfo = UpgradeInfo.FromEncrypted(upgradeArray[i].Content, v2);
						if (upgradeInfo.IsValid && upgradeInfo.OptionId > 0)
						{
							license.EnableOption(upgradeInfo.OptionId);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the root has no content child. Otherwise it encrypts that element's
		/// inner XML.
		/// </summary>
		public static byte[] EncryptContentOf(XmlElement root)
		{
			byte[] numArray = null;
			XmlNode xmlNodes = root.SelectSingleNode("content");
			if (xmlNodes != null)
			{
				numArray = Encrypt(xmlNodes.InnerXml);
			}
			return numArray;
		}

		public static byte[] Encrypt(string content)
		{
			// Encoding.Unicode is UTF-16 little-endian, the same encoding the signature hash uses.
			return Encrypt(Encoding.Unicode.GetBytes(content));
		}

		public static byte[] Encrypt(byte[] contentBytes)
		{
			ICryptoServiceProvider crypto = Crypto();
			return crypto.Encrypt(contentBytes);
		}

		/// <summary>
		/// The MD5 hash covers the UTF-16 bytes of the content element's InnerXml. Any change to
		/// that inner markup, including whitespace the parser keeps, changes the hash and breaks
		/// verification. Returns null when there is no content element.
		/// </summary>
		public static byte[] ComputeContentHashFrom(XmlNode root)
		{
			byte[] numArray = null;
			XmlNode xmlNodes = root.SelectSingleNode("content");
			if (xmlNodes != null)
			{
				byte[] bytes = Encoding.Unicode.GetBytes(xmlNodes.InnerXml);
				MD5 mD5CryptoServiceProvider = new MD5CryptoServiceProvider();
				numArray = mD5CryptoServiceProvider.ComputeHash(bytes);
			}
			return numArray;
		}

		/// <summary>
		/// Fails when no signature node is found. A type attribute equal to "master" selects the
		/// master key, and any other value or a missing attribute selects the regular key.
		/// </summary>
		private static bool CheckSignature(XmlDocument xmlDocument)
		{
			XmlNode documentElement = xmlDocument.DocumentElement;
			bool flag = false;
			XmlNode xmlNodes = documentElement.SelectSingleNode(string.Format(StringDecoder.ResolveString(-1565763781), StringDecoder.ResolveString(-1565764534)));
			if (xmlNodes != null)
			{
				byte[] numArray = Signature.FromString(xmlNodes.InnerText);
				byte[] numArray1 = ComputeContentHashFrom(documentElement);
				XmlNode xmlNodes1 = xmlNodes.Attributes.GetNamedItem("type");
				if (xmlNodes1 != null && xmlNodes1.Value == "master")
				{
					flag = MasterKey().VerifyHash(numArray1, numArray);
				}
				else
				{
					flag = Crypto().VerifyHash(numArray1, numArray);
				}
			}
			return flag;
		}

		/// <summary>
		/// Only the first call's key text counts. Later calls return the same provider whatever
		/// argument they pass.
		/// </summary>
		public static ICryptoServiceProvider GetCryptoProvider(string xmlKeyContent)
		{
			if (_provider == null)
			{
				_provider = Cryptographer.CreateCryptoProvider(xmlKeyContent);
			}
			return _provider;
		}

		private static ICryptoServiceProvider Crypto()
		{
			return LicenseReader.GetCryptoProvider(LicenseReader.Content());
		}

		private static ICryptoServiceProvider MasterKey()
		{
			if (_content == null)
			{
				_content = Cryptographer.CreateCryptoProvider(MasterContent());
			}
			return _content;
		}

		private static string MasterContent()
		{
			return LicenseReader.ContentOf("BraneRix.Licensing.keys.public-master.pkc");
		}

		private static string Content()
		{
			return LicenseReader.ContentOf("BraneRix.Licensing.keys.public.pkc");
		}

		/// <summary>
		/// Returns string.Empty when the named resource is not in this assembly.
		/// </summary>
		private static string ContentOf(string resourceName)
		{
			Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
			string empty = string.Empty;
			if (manifestResourceStream == null)
			{
				return empty;
			}
			StreamReader streamReader = new StreamReader(manifestResourceStream);
			try
			{
				empty = streamReader.ReadToEnd();
			}
			finally
			{
				if (streamReader != null)
				{
					streamReader.Dispose();
				}
			}
			return empty;
		}

		/// <summary>
		/// No loaded licence means no plugin is licensed.
		/// </summary>
		internal static bool IsPluginLicensed(IPlugin plugin)
		{
			return (Data() == null ? false : Data().IsValidForPlugin(plugin));
		}

		internal static bool IsTypeLicensed(Type type)
		{
			return (Data() == null ? false : Data().IsValidFor(type));
		}

		/// <summary>
		/// Reads the stored value for the vendor and transforms it with the vendor public key.
		/// Returns null when the licence has no value for that id.
		/// </summary>
		public static byte[] GetVendorKey(string vendorID)
		{
			LicenseData licenseDatum = Data();
			string str = licenseDatum.ReadKeyValue(vendorID);
			if (str != null)
			{
				byte[] numArray = SimpleAsymmetric.EncryptDecryptAsBytes(str, PublicKeys.Vendor);
				return numArray;
			}
			return null;
		}
	}
}
