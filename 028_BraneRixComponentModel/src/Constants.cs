/*
 * Holds the fixed names, codes, keys and defaults that the rest of the program shares, grouped
 * into nested static classes by topic. Most groups are plain constants or static fields, but three
 * carry logic: AttributeToType and MarkerTypesToCode each fill a dictionary once in a static
 * constructor and then translate in both directions, and Language converts between the
 * LanguageType enumeration, its member names and two-letter ids. These helpers do not throw for an
 * unknown key. They return null, "Unknown", LanguageType.Unknown or an empty string instead, so
 * callers have to check for those values. The members of Settings are mutable statics, so an
 * assignment anywhere changes that default for every reader in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BraneRix.CommonStrings;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Represents constants shared across the application.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// The Recording Name used if nothing is specified.
		/// This could be a configurable parameter in the future.
		/// </summary>
		public const string DefaultRecordingName = "Workspace Data";
		/// <summary>
		/// The extension (without the period) of old workspace file types.
		/// </summary>
		public const string OldWorkspaceExtension = "wsp";
		/// <summary>
		/// Endings of a bio-calibration step's resource names ("CH_" + step id + suffix): its instruction and its expected result.
		/// </summary>
		public const string STEP_SUFFIX = "_STEP";
		public const string RESULT_SUFFIX = "_RESULT";
		/// <summary>
		/// Like OldWorkspaceExtension, this is stored without the leading period, so a caller
		/// building a file name must add the dot itself.
		/// </summary>
		public const string DbFileExtension = "ndb";
		/// <summary>
		/// Also stored without the period, for the companion file type next to DbFileExtension.
		/// </summary>
		public const string DbEventExtension = "nef";
		/// <summary>
		/// The name of the native file format used.
		/// </summary>
		public const string NativeFileFormatName = "Native";
		/// <summary>
		/// Name including the file extension of the recording info file.
		/// </summary>
		public const string RecordingInfoNameWithExtension = "RecordingInfo.xml";
		
		/// <summary>
		/// Represents the different options available to name archive folders.
		/// </summary>
		public static class ArchiveFolderNameOptions
		{
			/// <summary>
			/// Each option is a field name that appears in square brackets inside an archive name
			/// pattern, as in "[folder]". SettingsKeys.Archive_NameDefault uses exactly that
			/// pattern, so this value and the default have to keep matching.
			/// </summary>
			public const string ArchiveOption_Folder = "folder";
			public const string ArchiveOption_Name = "name";
			public const string ArchiveOption_NameUS = "name_us";
			public const string ArchiveOption_ID = "id";
			public const string ArchiveOption_RecDate = "recdate";
			public const string ArchiveOption_RecTime = "rectime";
			public const string ArchiveOption_RecID = "recid";
			public const string ArchiveOption_RecDateISO = "recdate_iso";

			/// <summary>
			/// A new array is built on every read, so a caller that sorts or overwrites the
			/// returned array cannot change the list other callers get. Its order follows the
			/// constant declarations above.
			/// </summary>
			public static string[] ArchiveOptions
			{
				get
				{
					return new string[]  {
					ArchiveOption_Folder,
					ArchiveOption_Name,
					ArchiveOption_NameUS,
					ArchiveOption_ID,
					ArchiveOption_RecDate,
					ArchiveOption_RecTime,
					ArchiveOption_RecID,
					ArchiveOption_RecDateISO
					};
				}
			}
			/// <summary>
			/// Matches the text between each pair of square brackets and captures it in the group
			/// named "field". Against "[name]_[recdate]" it yields two matches, with fields "name"
			/// and "recdate". The lazy .*? stops at the first closing bracket; a greedy .* would
			/// capture "name]_[recdate" as a single field.
			/// </summary>
			public const string ArchiveOption_RegEx = @"\[(?<field>.*?)\]";
		}
		/// <summary>
		/// Mappings from channel data property controlID to numeric codes understood by A1+ devices.
		/// </summary>
		public static class AttributeToType
		{
			/// <summary>
			/// Keys are controlID strings and values come from SignalTypes. The static constructor
			/// fills this before any member of the class can run, and after that it is only read.
			/// </summary>
			static Dictionary<string, SignalType> typeMap;

			/// <summary>
			/// Dictionary.Add throws on a duplicate key, so repeating a controlID below would make
			/// this static constructor fail. Every later use of the class would then throw a
			/// TypeInitializationException.
			/// </summary>
			static AttributeToType()
			{
				typeMap = new Dictionary<string, SignalType>();

				typeMap.Add("cn_abdomen_belt_ac", SignalTypes.AbdomenBeltAC);
				typeMap.Add("cn_cannula_flow", SignalTypes.CannulaFlow);
				typeMap.Add("cn_activity", SignalTypes.Activity);
				typeMap.Add("cn_pulse", SignalTypes.Pulse);
				typeMap.Add("cn_saturation", SignalTypes.Saturation);
				typeMap.Add("cn_audio", SignalTypes.AudioVolume);
				typeMap.Add("cn_position", SignalTypes.Position);
				typeMap.Add("cn_thorax_belt_ac", SignalTypes.ThoraxBeltAC);

			}

			/// <summary>
			/// Uses the dictionary's default comparer, so the match is exact and case-sensitive:
			/// "cn_pulse" is found and "CN_PULSE" is not. An unknown controlID returns null rather
			/// than throwing, so check the result before using it. A null argument makes
			/// ContainsKey throw.
			/// </summary>
			public static SignalType AttribToType(string attribute)
			{
				if (typeMap.ContainsKey(attribute))
					return typeMap[attribute];
				else
					return null;
			}

			/// <summary>
			/// Reverse lookup by a linear scan over all eight entries. It compares with
			/// SignalType.IsMatch instead of dictionary equality and returns the key of the first
			/// entry that matches. Because Dictionary enumeration order is not specified, the key
			/// returned would not be defined if two values matched the same type. A null type fails
			/// at the IsMatch call.
			/// </summary>
			public static string TypeToAttribute(SignalType type)
			{
				foreach (KeyValuePair<string, SignalType> kvp in typeMap)
					if (type.IsMatch(kvp.Value))
						return kvp.Key;

				// "Unknown" is not one of the keys above, so passing this fallback back into
				// AttribToType returns null rather than a type.
				return "Unknown";

			}
		}



		/// <summary>
		/// Represents the available languages, but may not be directly tied to the list supported by BraneRix. and contains mappings between the language codes and the LanguageType enumeration.
		/// </summary>
		public static class Language
		{
			/// <summary>
			/// Represents the languages that can be supported by BraneRix as well as an unknown option.
			/// </summary>
			public enum LanguageType
			{
				/// <summary>
				/// Represents an invalid language.
				/// </summary>
				Unknown = 0,
				/// <summary>
				/// Represents the English language.
				/// </summary>
				English = 1,
				/// <summary>
				/// Represents the German language.
				/// </summary>
				German,
				/// <summary>
				/// Represents the French language.
				/// </summary>
				French,
				/// <summary>
				/// Represents the Spanish language.
				/// </summary>
				Spanish,
				/// <summary>
				/// Italian, Chinese and Portugese take the implicit values after Spanish. With
				/// English = 1 that makes German 2, French 3, Spanish 4, Italian 5, Chinese 6 and
				/// Portugese 7. Inserting a member above them would shift their numbers.
				/// </summary>
				Italian,
				Chinese,
				Portugese,

			}

			/// <summary>
			/// The default language to use.
			/// </summary>
			public const LanguageType Default = LanguageType.English;

			/// <summary>
			/// The xml identifier 
			/// </summary>
			public const string Identifier = "Language";

			/// <summary>
			/// Returns the member name, for example "German" for LanguageType.German. Enum.GetName
			/// returns null for a value outside the enumeration such as (LanguageType)42, so this
			/// method can return null.
			/// </summary>
			public static string GetNameOf(LanguageType language)
			{
				return Enum.GetName(typeof(LanguageType), language);
			}

			/// <summary>
			/// Parses a member name without regard to case, so "german" and "GERMAN" both give
			/// German. Any exception, including one raised for null, empty or unmatched text, is
			/// caught and turned into Unknown. Enum.Parse also accepts numeric text: "3" yields
			/// French, and "42" comes back as an undefined LanguageType value without error.
			/// </summary>
			public static LanguageType FromName(string name)
			{
				try
				{
					return (LanguageType)Enum.Parse(typeof(LanguageType), name, true);
				}
				catch (Exception)
				{
					return LanguageType.Unknown;
				}
			}

			/// <summary>
			/// Keeps the part of GetIdOf's result before the first hyphen. No id that GetIdOf
			/// produces contains a hyphen, so the result equals the full id, for example "de" for
			/// German. For Unknown, splitting the empty id gives one empty element, so the result
			/// is an empty string rather than an exception.
			/// </summary>
			public static string GetMainIdOf(LanguageType language)
			{
				return System.Text.RegularExpressions.Regex.Split(GetIdOf(language), "-")[0];
			}

			/// <summary>
			/// Maps each named language to its two-letter ISO 639-1 code. Unknown and any undefined
			/// value fall through to the empty string set at the start, so the result is never
			/// null.
			/// </summary>
			public static string GetIdOf(LanguageType language)
			{
				string id = string.Empty;

				switch (language)
				{
					case LanguageType.English:
						id = "en";
						break;
					case LanguageType.German:
						id = "de";
						break;
					case LanguageType.French:
						id = "fr";
						break;
					case LanguageType.Spanish:
						id = "es";
						break;
					case LanguageType.Italian:
						id = "it";
						break;
					case LanguageType.Chinese:
						id = "zh";
						break;
					case LanguageType.Portugese:
						id = "pt";
						break;
					case LanguageType.Unknown:
					default:
						break;
				}

				return id;
            
            }

			/// <summary>
			/// Gets the language from an id. Only the major language component is used if the id combines a language and culture component.
			/// </summary>
			/// <param name="id">The id.</param>
			/// <returns></returns>
			public static LanguageType FromId(string id)
			{

				//Up to 2 characters are used mainly
				if (id.Length > 2)
					id = id.Substring(0, 2);

				// Before this switch, an id longer than two characters is cut to its first two, so
				// "de-CH" becomes "de" (German) and "english" becomes "en" (English). Lower-casing
				// then lets "FR" match "fr". A null id throws at the Length check. A one-character
				// id or an unlisted code returns Unknown.
				switch (id.ToLower())
				{
					// These cases mirror GetIdOf one for one, so FromId(GetIdOf(x)) returns x for
					// each named language. For Unknown, the empty id reaches default and comes
					// back as Unknown.
					case "en":
						return LanguageType.English;
					case "de":
						return LanguageType.German;
					case "fr":
						return LanguageType.French;
					case "es":
						return LanguageType.Spanish;
					case "it":
						return LanguageType.Italian;
					case "zh":
						return LanguageType.Chinese;
					case "pt":
						return LanguageType.Portugese;
					default:
						return LanguageType.Unknown;

				}
			}

		}

		/// <summary>
		/// Mappings from marker type textual representations to numeric codes understood by A1+ devices.
		/// </summary>
		public static class MarkerTypesToCode
		{

			/// <summary>
			/// Maps marker type text to its numeric code, held as a string. The static constructor
			/// fills it once, and after that it is only read.
			/// </summary>
			static Dictionary<string, string> markerTypeListMap;

			/// <summary>
			/// Initializes the <see cref="Constants.MarkerTypesToCode"/> class.
			/// Fills the Dictionary for the mappings
			/// </summary>
			static MarkerTypesToCode()
			{
				//fill dictionary of id to code mappings

				// EEG AS Stage ranges from 100 to 150
				markerTypeListMap = new Dictionary<string, string>();
				// Codes are grouped by category into numeric ranges, with gaps left unassigned,
				// for example 109 to 119 inside the AS stage range. Dictionary.Add throws on a
				// duplicate key, which would break the static constructor. CodeToType returns the
				// first key it finds for a code, so a code used twice would make the reverse
				// lookup ambiguous.
				markerTypeListMap.Add("EEG AS Stage", "100");
				markerTypeListMap.Add("EEG AS Stage - 1", "101");
				markerTypeListMap.Add("EEG AS Stage - 2", "102");
				markerTypeListMap.Add("EEG AS Stage - 3", "103");
				markerTypeListMap.Add("EEG AS Stage - REM", "104");
				markerTypeListMap.Add("EEG AS Stage - W", "105");
				markerTypeListMap.Add("EEG AS Stage - 4", "106");
				markerTypeListMap.Add("EEG AS Stage - Unknown", "107");
				markerTypeListMap.Add("EEG AS Stage - Movement", "108");
				markerTypeListMap.Add("EEG AS Stage - S1 to W transition", "120");
				markerTypeListMap.Add("EEG AS Stage - Left eye to S1 transition", "121");
				markerTypeListMap.Add("EEG AS Stage - Left eye to W transition", "122");
				markerTypeListMap.Add("EEG AS Stage - Left eye to S2 transition", "123");
				markerTypeListMap.Add("EEG AS Stage - Left eye to S3 transition", "124");
				markerTypeListMap.Add("EEG AS Stage - Left eye to S4 transition", "125");
				markerTypeListMap.Add("EEG AS Stage - Left eye to REM transition", "126");
				markerTypeListMap.Add("EEG AS Stage - S1 to S2 transition", "127");
				markerTypeListMap.Add("EEG AS Stage - S1 to S3 transition", "128");
				markerTypeListMap.Add("EEG AS Stage - S1 to S4 transition", "129");
				markerTypeListMap.Add("EEG AS Stage - S1 to REM transition", "130");
				markerTypeListMap.Add("EEG AS Stage - S2 to W transition", "131");
				markerTypeListMap.Add("EEG AS Stage - S2 to S1 transition", "132");
				markerTypeListMap.Add("EEG AS Stage - S2 to S3 transition", "133");
				markerTypeListMap.Add("EEG AS Stage - S2 to S4 transition", "134");
				markerTypeListMap.Add("EEG AS Stage - S2 to REM transition", "135");
				markerTypeListMap.Add("EEG AS Stage - S3 to W transition", "136");
				markerTypeListMap.Add("EEG AS Stage - S3 to S1 transition", "137");
				markerTypeListMap.Add("EEG AS Stage - S3 to S2 transition", "138");
				markerTypeListMap.Add("EEG AS Stage - S3 to S4 transition", "139");
				markerTypeListMap.Add("EEG AS Stage - S3 to REM transition", "140");
				markerTypeListMap.Add("EEG AS Stage - S4 to W transition", "141");
				markerTypeListMap.Add("EEG AS Stage - S4 to S1 transition", "142");
				markerTypeListMap.Add("EEG AS Stage - S4 to S2 transition", "143");
				markerTypeListMap.Add("EEG AS Stage - S4 to S3 transition", "144");
				markerTypeListMap.Add("EEG AS Stage - S4 to REM transition", "145");
				markerTypeListMap.Add("EEG AS Stage - REM to W transition", "146");
				markerTypeListMap.Add("EEG AS Stage - REM to S1 transition", "147");
				markerTypeListMap.Add("EEG AS Stage - REM to S2 transition", "148");
				markerTypeListMap.Add("EEG AS Stage - REM to S3 transition", "149");
				markerTypeListMap.Add("EEG AS Stage - REM to S4 transition", "150");

				//EEG AASM STAGE ranges from 200 to 228
				markerTypeListMap.Add("EEG AASM Stage", "200");
				// AASM stage labels use 201 to 215 and the transitions to W use 220 to 228, so 216
				// to 219 stay unassigned.
				markerTypeListMap.Add("EEG AASM Stage - N1 S1", "201");
				markerTypeListMap.Add("EEG AASM Stage - N1 S2", "202");
				markerTypeListMap.Add("EEG AASM Stage - N1 S3", "203");
				markerTypeListMap.Add("EEG AASM Stage - N2 S1", "204");
				markerTypeListMap.Add("EEG AASM Stage - N2 S2", "205");
				markerTypeListMap.Add("EEG AASM Stage - N2 S3", "206");
				markerTypeListMap.Add("EEG AASM Stage - N3 S1", "207");
				markerTypeListMap.Add("EEG AASM Stage - N3 S2", "208");
				markerTypeListMap.Add("EEG AASM Stage - N3 S3", "209");
				markerTypeListMap.Add("EEG AASM Stage - R S1", "210");
				markerTypeListMap.Add("EEG AASM Stage - R S2", "211");
				markerTypeListMap.Add("EEG AASM Stage - R S3", "212");
				markerTypeListMap.Add("EEG AASM Stage - W1", "213");
				markerTypeListMap.Add("EEG AASM Stage - W2", "214");
				markerTypeListMap.Add("EEG AASM Stage - W3", "215");
				markerTypeListMap.Add("EEG AASM Stage - N1 S1 to W transition", "220");
				markerTypeListMap.Add("EEG AASM Stage - N1 S2 to W transition", "221");
				markerTypeListMap.Add("EEG AASM Stage - N1 S3 to W transition", "222");
				markerTypeListMap.Add("EEG AASM Stage - N2 S1 to W transition", "223");
				markerTypeListMap.Add("EEG AASM Stage - N2 S2 to W transition", "224");
				markerTypeListMap.Add("EEG AASM Stage - N2 S3 to W transition", "225");
				markerTypeListMap.Add("EEG AASM Stage - N3 S1 to W transition", "226");
				markerTypeListMap.Add("EEG AASM Stage - N3 S2 to W transition", "227");
				markerTypeListMap.Add("EEG AASM Stage - N3 S3 to W transition", "228");

				//Arousal ranges from 300 to 308
				markerTypeListMap.Add("Arousal - EEG", "300");
				// Arousal kinds run consecutively from 300 to 308, with "Arousal - NotSpecified"
				// as the last entry.
				markerTypeListMap.Add("Arousal - Chin", "301");
				markerTypeListMap.Add("Arousal - Snore", "302");
				markerTypeListMap.Add("Arousal - SnoreTone", "303");
				markerTypeListMap.Add("Arousal - Bruxism", "304");
				markerTypeListMap.Add("Arousal - Fragmented", "305");
				markerTypeListMap.Add("Arousal - Light", "306");
				markerTypeListMap.Add("Arousal - Flow", "307");
				markerTypeListMap.Add("Arousal - NotSpecified", "308");


				//Leg ranges from 350 to 370
				markerTypeListMap.Add("Leg", "350");
				// "Leg" is the bare category at 350. Side and kind variants follow up to 368, and
				// the Start and Stop pair takes 369 and 370.
				markerTypeListMap.Add("Leg - Arousal", "351");
				markerTypeListMap.Add("Leg - Not Arousal", "352");
				markerTypeListMap.Add("Leg - Right", "353");
				markerTypeListMap.Add("Leg - Left", "354");
				markerTypeListMap.Add("Leg - Right Any", "355");
				markerTypeListMap.Add("Leg - Right Hyper", "356");
				markerTypeListMap.Add("Leg - Right Chorea", "357");
				markerTypeListMap.Add("Leg - Right LFMA", "358");
				markerTypeListMap.Add("Leg - Right Spontaneous", "359");
				markerTypeListMap.Add("Leg - Right MA less", "360");
				markerTypeListMap.Add("Leg - Right Others", "361");
				markerTypeListMap.Add("Leg - Left Any", "362");
				markerTypeListMap.Add("Leg - Left Hyper", "363");
				markerTypeListMap.Add("Leg - Left Chorea", "364");
				markerTypeListMap.Add("Leg - Left LFMA", "365");
				markerTypeListMap.Add("Leg - Left Spontaneous", "366");
				markerTypeListMap.Add("Leg - Left MA less", "367");
				markerTypeListMap.Add("Leg - Left Others", "368");
				markerTypeListMap.Add("Leg - Start", "369");
				markerTypeListMap.Add("Leg - Stop", "370");

				//Resp ranges from 400 to 443
				markerTypeListMap.Add("Evaluation Error - Start", "400");
				// The respiratory range opens with the evaluation error Start/Stop pair at 400 and
				// 401 and leaves 402 unassigned.
				markerTypeListMap.Add("Evaluation Error - Stop", "401");

				// Each respiratory subtype has its own decade: 403 for the bare category and 404
				// for disregarded, then 410 obstructive, 420 central, 430 mixed and 440 hypopnea,
				// with variants numbered after each base.
				markerTypeListMap.Add("Resp", "403");
				markerTypeListMap.Add("Resp - Disregarded", "404");

				markerTypeListMap.Add("Resp - Obstructive", "410");
				markerTypeListMap.Add("Resp - Obstructive - Electrode Error", "411");
				markerTypeListMap.Add("Resp - Obstructive - Popping", "412");
				markerTypeListMap.Add("Resp - Obstructive - Snoring", "413");
				markerTypeListMap.Add("Resp - Obstructive - Rib Movement", "414");

				markerTypeListMap.Add("Resp - Central", "420");
				markerTypeListMap.Add("Resp - Central - Apnea", "421");
				markerTypeListMap.Add("Resp - Central - Hypopnea", "422");
				markerTypeListMap.Add("Resp - Central - Vaso Vagal Response", "423");
				markerTypeListMap.Add("Resp - Central - Electrode Error", "424");
				markerTypeListMap.Add("Resp - Central - Snoring", "425");
				markerTypeListMap.Add("Resp - Central - Rib Movement", "426");

				markerTypeListMap.Add("Resp - Mixed", "430");
				markerTypeListMap.Add("Resp - Mixed - Electrode Error", "431");
				markerTypeListMap.Add("Resp - Mixed - Snoring", "432");
				markerTypeListMap.Add("Resp - Mixed - Rib Movement", "433");
				markerTypeListMap.Add("Resp - Mixed - Popping", "434");

				markerTypeListMap.Add("Resp - Hypopnea", "440");
				markerTypeListMap.Add("Resp - Hypopnea - Electrode Error", "441");
				markerTypeListMap.Add("Resp - Hypopnea - Blanket or Pillow", "442");
				markerTypeListMap.Add("Resp - Hypopnea - Snoring", "443");

				//limb ranges from 500 to 515
				markerTypeListMap.Add("Limb right", "500");
				// Limb codes alternate sides, so even codes from 500 to 514 are right-side entries
				// and odd codes from 501 to 515 are the left-side counterparts.
				markerTypeListMap.Add("Limb left", "501");
				markerTypeListMap.Add("Limb right - periodic", "502");
				markerTypeListMap.Add("Limb left - periodic", "503");
				markerTypeListMap.Add("Limb right Restless - Legs", "504");
				markerTypeListMap.Add("Limb left -  Restless - Legs", "505");
				markerTypeListMap.Add("Limb right Other", "506");
				markerTypeListMap.Add("Limb left Other", "507");
				markerTypeListMap.Add("Limb right Hyper - kinetic", "508");
				markerTypeListMap.Add("Limb left Hyper - kinetic", "509");
				markerTypeListMap.Add("Limb right Chorea", "510");
				markerTypeListMap.Add("Limb left Chorea", "511");
				markerTypeListMap.Add("Limb right Lfma - Biting", "512");
				markerTypeListMap.Add("Limb left Lfma - Biting", "513");
				markerTypeListMap.Add("Limb right Spontaneous", "514");
				markerTypeListMap.Add("Limb left Spontaneous", "515");

				//EMG ranges from 600 to 624
				markerTypeListMap.Add("EMG", "600");
				// EMG and Clench use the same set of states (A, B, C, Unknown) and transitions.
				// The EMG range leaves 604 to 609 unassigned and jumps to 610, while Clench
				// numbers consecutively from 700 to 718.
				markerTypeListMap.Add("EMG - Increased", "601");
				markerTypeListMap.Add("EMG - None", "602");
				markerTypeListMap.Add("EMG - A", "603");
				markerTypeListMap.Add("EMG - A to B transision", "610");
				markerTypeListMap.Add("EMG - A to C transision", "611");
				markerTypeListMap.Add("EMG - B", "612");
				markerTypeListMap.Add("EMG - B to A transision", "613");
				markerTypeListMap.Add("EMG - B to C transision", "614");
				markerTypeListMap.Add("EMG - C", "615");
				markerTypeListMap.Add("EMG - C to A transision", "616");
				markerTypeListMap.Add("EMG - C to B transision", "617");
				markerTypeListMap.Add("EMG - Unknown", "618");
				markerTypeListMap.Add("EMG - A to Unknown transision", "619");
				markerTypeListMap.Add("EMG - B to Unknown transision", "620");
				markerTypeListMap.Add("EMG - C to Unknown transision", "621");
				markerTypeListMap.Add("EMG - Unknown to A transision", "622");
				markerTypeListMap.Add("EMG - Unknown to B transision", "623");
				markerTypeListMap.Add("EMG - Unknown to C transision", "624");



				//ECG ranges from 660 to 662
				markerTypeListMap.Add("ECG", "660");
				// ECG uses the bare category at 660 and two rhythm variants, following the same
				// base-plus-variant layout as Sat at 670 and Snore at 680.
				markerTypeListMap.Add("ECG - Bradycardia", "661");
				markerTypeListMap.Add("ECG - Tachycardia", "662");

				//Sat ranges from 670 to 672
				markerTypeListMap.Add("Sat", "670");
				markerTypeListMap.Add("Sat - Increased", "671");
				markerTypeListMap.Add("Sat - Decreased", "672");

				//Snore 680 - 681
				markerTypeListMap.Add("Snore", "680");
				markerTypeListMap.Add("Snore - Increased", "681");

				//Clench ranges from 700 to 718
				markerTypeListMap.Add("Clench", "700");
				// Clench mirrors the EMG ordering item by item. For example, "Clench - B to C
				// transision" at 708 corresponds to EMG's 614.
				markerTypeListMap.Add("Clench - Increased", "701");
				markerTypeListMap.Add("Clench - None", "702");
				markerTypeListMap.Add("Clench - A", "703");
				markerTypeListMap.Add("Clench - A to B transision", "704");
				markerTypeListMap.Add("Clench - A to C transision", "705");
				markerTypeListMap.Add("Clench - B", "706");
				markerTypeListMap.Add("Clench - B to A transision", "707");
				markerTypeListMap.Add("Clench - B to C transision", "708");
				markerTypeListMap.Add("Clench - C", "709");
				markerTypeListMap.Add("Clench - C to A transision", "710");
				markerTypeListMap.Add("Clench - C to B transision", "711");
				markerTypeListMap.Add("Clench - Unknown", "712");
				markerTypeListMap.Add("Clench - A to Unknown transision", "713");
				markerTypeListMap.Add("Clench - B to Unknown transision", "714");
				markerTypeListMap.Add("Clench - C to Unknown transision", "715");
				markerTypeListMap.Add("Clench - Unknown to A transision", "716");
				markerTypeListMap.Add("Clench - Unknown to B transision", "717");
				markerTypeListMap.Add("Clench - Unknown to C transision", "718");

				//Body ranges from 800 to 806
				markerTypeListMap.Add("Body", "800");
				// Body positions fill 800 to 806, the last range, so 806 is the highest code in
				// the table.
				markerTypeListMap.Add("Body - Horizontal", "801");
				markerTypeListMap.Add("Body - Upright", "802");
				markerTypeListMap.Add("Body - Prone", "803");
				markerTypeListMap.Add("Body - Supine", "804");
				markerTypeListMap.Add("Body - Left", "805");
				markerTypeListMap.Add("Body - Right", "806");


			}



			/// <summary>
			/// Exact, case-sensitive lookup of the marker text. "Resp - Central" gives "420", while
			/// "resp - central" or an unknown text gives an empty string rather than an exception.
			/// A null argument makes ContainsKey throw.
			/// </summary>
			public static string TypeToCode(string type)
			{
				if (markerTypeListMap.ContainsKey(type))
					return markerTypeListMap[type].ToString();
				else
					return string.Empty;
			}

			/// <summary>
			/// Reverse lookup by a linear scan over every entry, using ordinal string equality.
			/// "420" finds "Resp - Central", but "0420" or " 420" finds nothing and returns an
			/// empty string. For any code in the table, TypeToCode(CodeToType(code)) gives the code
			/// back.
			/// </summary>
			public static string CodeToType(string code)
			{
				foreach (KeyValuePair<string, string> kvp in markerTypeListMap)
					if (code == kvp.Value)
						return kvp.Key;

				return string.Empty;

			}
		}

		/// <summary>
		/// Represents identifiers for the users recording library
		/// </summary>
		public static class Recordinglibrary
		{
			/// <summary>
			/// This is a static field rather than a const because C# cannot declare a Guid as
			/// const. Since it is not readonly, an assignment elsewhere would change it for the
			/// whole process.
			/// </summary>
			public static Guid DEFAULT_GROUP_ID = new Guid("10000000-0000-0000-0000-000000000001");
		}

		/// <summary>
		/// Represents identifiers for commonly created application settings
		/// </summary>
		public static class Settings
		{
			/// <summary>
			/// These Settings members are mutable statics, not constants. Each is set once when the
			/// class is first used, and any later assignment is seen by every reader in the
			/// process.
			/// </summary>
			public static int DefaultEpochDuration = 30;

			public static string DefaultStartSheet = "Home";
			public static string DefaultAnalysisProtocol = "AASM 2013 Standard";
			public static string DefaultReportTemplate = "Standard Sleep Report";
			/// <summary>
			/// Night time is given as "HH:mm" text. From 23:00 to 09:00 the range crosses midnight,
			/// so the end time is earlier in the day than the start.
			/// </summary>
			public static string DefaultNightTimeFrom = "23:00";
			public static string DefaultNightTimeTo = "09:00";
			public static string DefaultMarkerGroup = "Sleep";
			public static double PowerlineFilter = 50.0;

			/// <summary>
			/// Holds 5.0 as the default minimum length of an analysis region.
			/// SettingsKeys.AppSettings_MinimumAnalysisRegionDuration is the matching key.
			/// </summary>
			public static double MinimumAnalysisRegionDuration= 5.0;
			public static bool NormalizeSpectrumCalculations = false;

			public static bool SynchornizeT3Time = true;

			/// <summary>
			/// Off by default. When it is switched on, IgnoreSegementsDuration below supplies the
			/// threshold, two minutes as a TimeSpan.
			/// </summary>
			public static bool IgnoreSegmentsDuringDownload = false;
            public static TimeSpan IgnoreSegementsDuration = TimeSpan.FromMinutes(2.00);

			public static int AudioGain = 100;

			public static string DeviceNetworkAdapter = string.Empty;

			public static bool AdminMode = false;
			public static string UserName = string.Empty;

			public static int DownloadFolderOption = 0;

			/// <summary>
			/// This default of 2000 is separate from DeviceUI.UPnPDefaultTimeout, which is 3000, so
			/// changing one does not affect the other.
			/// </summary>
			public static int UPnPTimeout = 2000;
			public static bool UseFixedClock = true;
			public static bool EnableDataExchange = true;

			public static bool HalfPageFlip = true;

			public static bool ApplyAliasingAutomatically = true;

			/// <summary>
			/// Sixteen "hh:mm:ss" strings in ascending order, from 30 seconds up to four hours.
			/// TimeSpan.Parse accepts this form, so "01:30:00" becomes 90 minutes. The array is
			/// shared and writable, so changing an element changes it for every reader.
			/// </summary>
			public static string[] WindowTimeSpans = new string[] 
																{                                                        
                                                        "00:00:30", "00:01:00", "00:02:00", 
                                                        "00:03:00", "00:04:00", "00:05:00", 
                                                        "00:10:00", "00:15:00", "00:20:00", 
                                                        "00:30:00", "00:40:00", "00:50:00", 
                                                        "01:00:00", "01:30:00", "02:00:00", 
                                                        "04:00:00"
                                                    };
		}


		/// <summary>
		/// Represents standard GUID used for the default sheet templates.
		/// </summary>
		public static class Sheets
		{
			/// <summary>
			/// Represents the GUID for the all signals template.
			/// </summary>
			public static Guid AllSignalsTemplateID = new Guid("00010203-0405-0607-0809-02c763cb67b0");
			/// <summary>
			/// Each default sheet template is identified by a fixed GUID held in a static field,
			/// because a Guid cannot be const. Changing a value gives that template a different
			/// identity.
			/// </summary>
			public static Guid BlankTemplateID = new Guid("00010203-0405-0607-0809-016209c49f30");
			public static Guid BlankTrendTemplateID = new Guid("00010203-0405-0607-0809-02fff9e3b578");
			public static Guid BlankSignalGridID = new Guid("00010203-0405-0607-0809-031dc244e368");
			public static Guid BlankMarkerGridID = new Guid("00010203-0405-0607-0809-0334e7c2c748");
			public static Guid BlankDasboardSheetID = new Guid("0001623F-08F9-4976-AFD1-1326C200B66F");
			public static Guid BlankSignalSegmentSheetID = new Guid("00010203-0405-0607-0809-0388a81668c8");
		}


		/// <summary>
		/// Holds strings that identify the application. ApplicationNameWithVersion is computed from
		/// ApplicationName once, during static initialisation, so a later assignment to
		/// ApplicationName does not update it.
		/// </summary>
		public static class SupplierInfo
		{
			public const string Company = "Sample Vendor";
			public const string CompanyURL = "http://www.vendor.example";
			public static string ApplicationName = "LorvitorAcamdemic";

			/// <summary>
			/// Static field initialisers run in textual order. ApplicationName is declared above
			/// this line, so it is already set here; moving this line above it would pass null to
			/// AppWithDistribution.
			/// </summary>
			public static string ApplicationNameWithVersion = AppWithDistribution(ApplicationName);

			/// <summary>
			/// Returns app unchanged when subType is null or empty; otherwise it returns app, one
			/// space and subType.
			/// </summary>
			internal static string AppWithDistribution(string app)
			{
				string subType = string.Empty;

				if (string.IsNullOrEmpty(subType))
					return app;
				else
					return app + " " + subType;
			}


		}

		/// <summary>
		/// The settings keys used when storing computer based settings between sessions.
		/// </summary>
		public static class DataExchangeKeys
		{
			/// <summary>
			/// Key indicating if data store shares its data
			/// </summary>
			public const string Published = "DataExchange.Published";
			/// <summary>
			/// Key indicating a timestamp when the computer shared data on the data network
			/// </summary>
			public const string PublishedDate = "DataExchange.PublishedDate";
			/// <summary>
			/// Key indicating whether to enable recording stream sharing.
			/// </summary>
			public const string Enabled = "EnableDataExchange";

			/// <summary>
			/// ExchangeSystem and Enabled have no "DataExchange." prefix, unlike the other keys
			/// here. Lookups must use these exact texts.
			/// </summary>
			public const string ExchangeSystem = "ExchangeSystem";

			public const string ExitWarning = "DataExchange.DisplayExitWarning";
		}

		/// <summary>
		/// Represents identifiers for common legacy device related preferences.
		/// </summary>
		public static class DeviceSettings
		{
			/// <summary>
			/// These keys pair by name with Settings defaults: SynchronizeTime with
			/// SynchornizeT3Time, IgnoreSmallSegments and IgnoreDuration with the segment fields,
			/// and AudioGain with AudioGain. The "T3." prefix is part of the key text.
			/// </summary>
			public const string SynchronizeTime = "T3.SynchronizeTime";
			public const string IgnoreSmallSegments = "T3.IgnoreSmallSegments";
			public const string IgnoreDuration = "T3.IgnoreDuration";
			public const string AudioGain = "T3.AudioGain";
			public const string DeviceNetworkAdapter = "DeviceNetworkAdapter";
			public const string DownloadFolderOption = "DownloadFolderOption";
			public const string UPnPTimeout = "UPnPTimeout";
			public const string UseFixedClock = "UseFixedClock";

			/// <summary>
			/// The delegate device keys share the "DelegateDevice." prefix and store four separate
			/// identifiers for the same device: ID, serial, IP address and BDA.
			/// </summary>
			public const string DelegateDeviceID = "DelegateDevice.ID";
			public const string DelegateDeviceSerial = "DelegateDevice.Serial";
			public const string DelegateDeviceIPAddress = "DelegateDevice.IPAddress";
			public const string DelegateDeviceBDA = "DelegateDevice.BDA";
			public const string PinNumber = "PinNumber";
			public const string BluetoothAddress = "BluetoothAddress";

			/// <summary>
			/// The video keys use the "Video." prefix. The generic video keys further down use
			/// "GenericVideo." instead, so the two families never collide.
			/// </summary>
			public const string VideoDelay = "Video.Delay";
			public const string VideoHeight = "Video.Height";
			public const string VideoWidth = "Video.Width";
			public const string VideoFramerate = "Video.Framerate";
			public const string VideoPowerlineFilter = "Video.PowerlineFilter";
			public const string VideoGenerateActivitySignal = "Video.GenerateActivitySignal";
			public const string VideoRecordAudio = "Video.RecordAudio";
			public const string VideoFlip = "Video.Flip";
			public const string VideoMirror = "Video.Mirror";
			public const string VideoProfile = "Video.Profile";


			/// <summary>
			/// These keys have no prefix, so their texts must stay distinct from every other key
			/// stored in the same settings set.
			/// </summary>
			public const string SerialNumber = "SerialNumber";
			public const string SourceRecording = "SourceRecording";

			public const string User = "User";
			public const string Password = "Password";
			public const string BTAuthentication = "BTAuthentication";

			public const string FirmwareVersion = "FirmwareVersion";

			public const string IPAddress = "IPAddress";
			public const string IPPort = "IPPort";

			public const string IsAutomatic = "IsAutomatic";

			public const string Generic_Source = "GenericVideo.Source";
			public const string Generic_DeviceId = "GenericVideo.DeviceId";
			public const string Generic_Input = "GenericVideo.Input";
			public const string Generic_Size = "GenericVideo.Size";
			public const string Generic_Subtype = "GenericVideo.Subtype";
			public const string Generic_AnalogStandard = "GenericVideo.AnalogStandard";
			public const string Generic_FileOrURL = "GenericVideo.FileOrURL";
			public const string Generic_MonitorNumber = "GenericVideo.MonitorNumber";
			public const string Generic_ShowCursor = "GenericVideo.ShowCursor";
			public const string Generic_WindowName = "GenericVideo.WindowName";

			/// <summary>
			/// This is kept as text rather than a Guid so that it can be a const. Compare it with
			/// strings, or parse it with new Guid(...) before comparing it with Guid values.
			/// </summary>
			public const string Template_AsOnDevice = "00000000-0000-0000-0000-000000000000";

			public const string TxLink_LeakOption = "TxLink.LeakOption";

			public const string VideoConfigurationPath = "Video.ConfigurationPath";

			// Bruxism specific variables for T3
			public const string EXGReference = "EXGReference";
			public const string EMGReference = "EMGREference";
			public const string EXGReference_Adaptive = "Adaptive";



		}


		/// <summary>
		/// Represents common identifiers for device preferences.
		/// </summary>
		public static class DeviceUI
		{
			/// <summary>
			/// Each identifier equals its member name, so a text search finds both the constant and
			/// any literal use of it.
			/// </summary>
			public const string StartRecording = "StartRecording";
			public const string UpgradeFirmware = "UpgradeFirmware";
			public const string ConfigureDevice = "ConfigureDevice";
			public const string AddNewDevice = "AddNewDevice";
			public const string StartCalibration = "StartCalibration";
			public const string StartImpedanceCheck = "StartImpedanceCheck";
			public const string ManageDevice = "ManageDevice";

			// Recording Details
			public const string RecordingTemplate = "RecordingTemplate";
			/// <summary>
			/// The recording detail names follow the same rule of value equal to name.
			/// </summary>
			public const string RecordingPath = "RecordingPath";
			public const string SubjectInformation = "SubjectInformation";
			public const string RecordingStart = "RecordingStart";

			// Workspace settings
			public const string WorkspacePerspective = "WorkspacePerspective";

			/// <summary>
			/// These preference names have no dotted prefix, unlike the keys in DeviceSettings.
			/// </summary>
			public const string RespiratoryDevice = "RespiratoryDevice";
			public const string OximeterDevice = "OximeterDevice";
			public const string LastRecordingTemplate = "LastRecordingTemplate";
			public const string DefaultDevicePreference = "DefaultDevicePreference";
			public const string DevicePreference = "DevicePreference";
			public const string StartInPreview = "StartInPreview";
			public const string Tags = "Tags";

			// Miscellaneous settings
			public const int VideoBackgroundColor = 0xd3d3d3;

			// UPnP - Universal Plug and Play Settings
			public const int UPnPDefaultTimeout = 3000; // Default value for Universal Plug n' Play timeout

		}


	

		/// <summary>
		/// Represents the names of environment variables used by the application.
		/// </summary>
		public static class EnvironmentVariableNames
		{

			public const string NGENCOMMONCONFIGURATIONPATH = "NGENCOMMONCONFIGURATIONPATH";  //used to specify a different location for configuration files that can be shared between T3Workflow and T3RecordingLibrary
			/// <summary>
			/// Each constant equals its own name, so passing one to
			/// Environment.GetEnvironmentVariable reads the variable of that name.
			/// </summary>
			public const string NGENCONFIGURATIONPATH = "NGENCONFIGURATIONPATH";
			public const string NGENWORKFLOWPATH = "NGENWORKFLOWPATH";
			public const string NGENRECORDINGLIBRARYPATH = "NGENRECORDINGLIBRARYPATH";
			public const string NGENDATAPATH = "NGENDATAPATH";
			public const string NGENTEMPPATH = "NGENTEMPPATH";
			public const string NGENPLUGINS = "NGENPLUGINS";
			public const string NGENLICENSEPATH = "NGENLICENSEPATH";
			public const string NGENVIDEOPROFILESPATH = "NGENVIDEOPROFILESPATH";
			public const string NGENDEVICESPATH = "NGENDEVICESPATH";
            public const string NGENPROGRAMDATAPATH = "NGENPROGRAMDATAPATH";
            public const string NGENEXTERNALHELPPATH = "NGENEXTERNALHELPPATH";


		}


		/// <summary>
		/// Message categories and logger ids are separate sets even where their texts coincide, as
		/// with "analysis" for both AnalysisCategory and AnalysisLoggerID. The test console pair
		/// differs ("testconsole" against "test-console"), so the two sets cannot be swapped.
		/// </summary>
		public static class Logger
		{
			// Categories used by messages
			public const string AnalysisCategory = "analysis";
			public const string ApplicationCategory = "application";
			public const string WorkspaceCategory = "workspace";
			public const string LicenseCategory = "licensing";
			public const string ReportCategory = "report";
			public const string TestCategory = "test";
			public const string TestConsoleCategory = "testconsole";
			public const string DataExchangeCategory = "dataexchange";


			// Log Id for distingushing different appenders when logging
			public const string ApplicationLoggerID = "application";
			public const string AnalysisLoggerID = "analysis";
			public const string WorkspaceLoggerID = "workspace";
			public const string WorkspaceRealTimeLoggerID = "realtime-workspace";
			public const string TestLoggerID = "test";
			public const string TestConsoleLoggerID = "test-console";
		}

		/// <summary>
		/// Represents the anonymous user roles defined for BraneRix
		/// </summary>
		public static class SecurityRoles
		{
            /// <summary>
            /// portal anonymous user role
            /// </summary>
			public const string User = "user";

            /// <summary>
            /// moderator anonymous user role
            /// </summary>
			public const string Moderator = "moderator";
		}

		/// <summary>
		/// Represents common identifiers of useful settings
		/// </summary>
		public static class SettingsKeys
		{
			/// <summary>
			/// These pair by name with Settings.DefaultNightTimeFrom, DefaultNightTimeTo and
			/// DefaultMarkerGroup, whose values use the "HH:mm" and plain text forms shown there.
			/// </summary>
			public const string NightTimeFrom = "NightTimeFrom";
			public const string NightTimeTo = "NightTimeTo";
			public const string DefaultMarkerGroup = "DefaultMarkerGroup";

			/// <summary>
			/// Report keys use the dotted "Report." prefix, and the header and footer positions are
			/// encoded in the key text itself.
			/// </summary>
			public const string ReportHeaderUpperLeft = "Report.Header.UpperLeft";
			public const string ReportHeaderLowerLeft = "Report.Header.LowerLeft";
			public const string ReportFooterUpperLeft = "Report.Footer.UpperLeft";
			public const string ReportFooterUpperCenter = "Report.Footer.UpperCenter";
			public const string ReportFooterUpperRight = "Report.Footer.UpperRight";
			public const string ReportFooterLowerLeft = "Report.Footer.LowerLeft";
			public const string ReportFooterLowerRight = "Report.Footer.LowerRight";
			public const string ReportFilename = "Report.Filename";
			public const string ReportSaveLocation = "Report.SaveLocation";
			public const string ReportSaveToRecordingLocation = "Report.SaveToRecordingLocation";

			public const string ReportShowExportUI = "Report.ShowExportUI";


			/// <summary>
			/// Recording keys share the "Recording." prefix, and each names one property of the
			/// current recording.
			/// </summary>
			public const string RecordingAutomaticallyResume = "Recording.AutomaticallyResume";
			public const string RecordingTimeStamp = "Recording.TimeStamp";
			public const string RecordingLocation = "Recording.Location";
			public const string RecordingRecID = "Recording.RecID";
			public const string RecordingStatus = "Recording.Status";
			public const string RecordingDeviceID = "Recording.DeviceID";
            public const string RecordingDeviceSerial = "Recording.DeviceSerial";

			/// <summary>
			/// The Category_ values name the settings groups that follow. Keys inside those groups
			/// reuse short texts: "Name" is used for event classes, event types, event groups,
			/// signal groups and signal types, and "Label" appears several times. A key is
			/// therefore only unique together with its category.
			/// </summary>
			public const string Category_EventClass = "EventClass";
			public const string Category_EventType = "EventType";
			public const string Category_EventGroup = "EventGroup";
			public const string Category_SignalType = "SignalType";
			public const string Category_SignalGroup = "SignalGroup";
			public const string Category_SignalTemplate = "SignalTemplate";
			public const string Category_Settings = "Settings";
			public const string Category_StudyTypeDefaults = "StudyTypeDefaults";

			// EventClass settings
			public const string EventClass_Name = "Name";
			public const string EventClass_Label = "Label";
			public const string EventClass_IsScoring = "IsScoring";
			public const string EventClass_IsPeriod = "IsPeriod";

			// EventType settings
			public const string EventType_Name = "Name";
			public const string EventType_Location = "Location";
			public const string EventType_Location_Type = "Location_Type";
			public const string EventType_Location_Group = "Location_Group";
			public const string EventType_SingleClick_Group = "SingleClock_Group";

			// EventTemplate settings
			public const string EventTemplate_DefaultDuration = "DefaultDuration";
			public const string EventTemplate_ShortcutKey = "ShortcutKey";
			public const string EventTemplate_Label = "Label";
			/// <summary>
			/// The stored text is "SmallLabel", not the member name, so lookups by literal text
			/// must use "SmallLabel".
			/// </summary>
			public const string EventTemplate_ShortLabel = "SmallLabel";
			public const string EventTemplate_CanMove = "CanMove";
			public const string EventTemplate_ShowBackground = "ShowBackground";
			public const string EventTemplate_ShowCaption = "ShowCaption";
			public const string EventTemplate_ShowDuration = "ShowDuration";
			public const string EventTemplate_ShowPeakToPeak = "ShowPeakToPeak";
			public const string EventTemplate_ShowAverage = "ShowAverage";
			public const string EventTemplate_ShowMedian = "ShowMedian";
			public const string EventTemplate_ShowMinimum = "ShowMinimum";
			public const string EventTemplate_ShowMaximum = "ShowMaximum";
			public const string EventTemplate_ShowLabel = "ShowLabel";
			public const string EventTemplate_ShowOnAllSignals = "ShowOnAllSignals";
			public const string EventTemplate_ShowIcon = "ShowIcon";
			public const string EventTemplate_IconIndex = "IconIndex";
			public const string EventTemplate_DrawAsMark = "DrawAsMark";
			public const string EventTemplate_DrawAccented = "DrawAccented";
			public const string EventTemplate_ShowInOverviewList = "ShowInOverviewList";
			public const string EventTemplate_SubMarker = "SubMarker";
			public const string EventTemplate_Visible = "Visible";
			public const string EventTemplate_DisplayType = "DisplayType";
			public const string EventTemplate_CaptionColor = "CaptionColor";
			public const string EventTemplate_BackgroundColor = "BackgroundColor";
			public const string EventTemplate_AccentedColor = "AccentedColor";
            public const string EventTemplate_Properties = "Properties";

			// EventGroup settings
			public const string EventGroup_Name = "Name";
			public const string EventGroup_Label = "Label";
			public const string EventGroup_Description = "Description";
			public const string EventGroup_Types = "Types";

			// SignalGroup settings
			public const string SignalGroup_Types = "Types";
			public const string SignalGroup_Name = "Name";
			public const string SignalGroup_Label = "Label";

			// SignalType settings
			public const string SignalType_Name = "Name";

			// Signal Template
			public const string SignalTemplate_Type = "Type";
			public const string SignalTemplate_Label = "Label";
			public const string SignalTemplate_Unit = "Unit";
			public const string SignalTemplate_AxisLow = "AxisLow";
			public const string SignalTemplate_AxisHigh = "AxisHigh";
			public const string SignalTemplate_AxisMax = "AxisMax";
			public const string SignalTemplate_AxisMin = "AxisMin";
			public const string SignalTemplate_Magnitude = "Magnitude";
			public const string SignalTemplate_AutoMagnitude = "AutoMagnitude";
			public const string SignalTemplate_AutoDecimals = "AutoDecimals";
			public const string SignalTemplate_DecimalsPlaces = "DecimalsPlaces";


			// Application settings group
			public const string AppSettings_ApplicationSettings = "ApplicationSettings";
			public const string AppSettings_UserName = "UserName";
			public const string AppSettings_UserEmail = "UserEmail";
			public const string AppSettings_UserInitials = "UserInitials";
			public const string AppSettings_CompanyName = "CompanyName";
			public const string AppSettings_CompanyAddress = "CompanyAddress";
			public const string AppSettings_CompanyWebSite = "CompanyWebSite";
			public const string AppSettings_CompanyEmail = "CompanyEmail";
			public const string AppSettings_CompanyLogo = "CompanyLogo";
			public const string AppSettings_PowerLineFrequency = "PowerLineFrequency";
			public const string AppSettings_HideLibraryContent = "HideLibraryContent";
			public const string AppSettings_UpdateLibrarySearchOnReturn = "UpdateLibrarySearchOnReturn";
			public const string AppSettings_ActiveLibraryColumn = "ActiveLibraryColumn";
			public const string AppSettings_LibrarySortAscending = "LibrarySortAscending";
			public const string AppSettings_LastLibraryScanTime = "LastLibraryScanTime";
			public const string AppSettings_ScannedFolderNames = "ScannedFolderNames";
			public const string AppSettings_DataLocations = "DataLocations";
			public const string AppSettings_Powerbands = "Powerbands";
			public const string AppSettings_RecordingPeriodIsDefinedBySignalsOnly = "RecordingPeriodIsDefinedBySignalsOnly";
			public const string AppSettings_ApplyAliasingAutomatically = "ApplyAliasingAutomatically";
			public const string AppSettings_PluginExcludes = "PluginExcludes";
			public const string AppSettings_DataLocation = "DataLocation";
			public const string AppSettings_PulseLowWarnValue = "PulseLowWarnValue";
			public const string AppSettings_PulseHighWarnValue = "PulseHighWarnValue";
			public const string AppSettings_SaturationLowWarnValue = "SaturationLowWarnValue";

            public const string AppSettings_UseUprightPositionAsUnknownPosition = "UseUprightPositionAsUnknownPosition";
            public const string AppSettings_DefaultRecordingPlaybackOption = "DefaultRecordingPlaybackOption";

			public const string AppSettings_SetPaperSize = "SetPaperSize";
			public const string AppSettings_PaperSize = "PaperSize";

			public const string AppSettings_AutoSaveActive = "AutoSaveActive";
			public const string AppSettings_AutoSaveInterval = "AutoSaveInterval";

			/// <summary>
			/// This key pairs with Settings.DefaultEpochDuration, whose default is 30.
			/// </summary>
			public const string AppSettings_DefaultEpochSize = "DefaultEpochSize";

			// Independent of the user's culture/region, this tells application which culture the settings was saved with.
			public const string AppSettings_UnitSystem = "UnitSystem";

			//For internal testing purpose - 
			public const string AppSettings_Protocol_1 = "Protocol_1"; // Bool do we override with Protocol_1.xml
			/// <summary>
			/// Analysis keys carry the "Analysis." prefix, unlike most application keys in this
			/// group.
			/// </summary>
			public const string AppSettings_MinimumAnalysisRegionDuration = "Analysis.MinimumRegionDuration";

			public const string AppSettings_AutomaticallyAnalyseAfterOnline = "Analysis.AutomaticallyAnalyseAfterOnline";


			public const string AppSettings_HalfPageFlip = "HalfPageFlip";

			// Archive Settings
			public const string Archive_Name = "ArchiveName";
			/// <summary>
			/// This default pattern holds one bracketed field. ArchiveOption_RegEx matches it with
			/// field "folder", which equals ArchiveOption_Folder.
			/// </summary>
			public const string Archive_NameDefault = "[folder]";
			public const string Archive_Compress = "ArchiveCompress";
			public const string Archive_DeleteRecording = "ArchiveDeleteRecording";
			public const string Archive_ShowReport = "ArchiveShowReport";
			public const string Archive_DoNoArchiveAudio = "ArchiveDoNotArchiveAudioFiles";
			public const string Archive_DoNoArchiveVideo = "ArchiveDoNotArchiveVideoFiles";
			public const string Archive_SafeDelete = "ArchiveSafeDelete";


            // Study Type Defaults
            public const string StudyTypeDefaults_Name = "StudyType";
            /// <summary>
            /// The study type defaults belong to the group named by Category_StudyTypeDefaults.
            /// DefaultAnalysis and DefaultReport are the keys whose values correspond to
            /// Settings.DefaultAnalysisProtocol and DefaultReportTemplate.
            /// </summary>
            public const string StudyTypeDefaults_Label = "StudyTypeLabel";
            public const string StudyTypeDefaults_DefaultAnalysis = "DefaultAnalysis";
            public const string StudyTypeDefaults_DefaultReport = "DefaultReport";
            public const string StudyTypeDefaults_DefaultWorkspaceLayout = "DefaultWorkspaceLayout";


			// Device Configuration 
			public const string DeviceConfig_NameReadOnly = "NameReadOnly";
			public const string DeviceConfig_ShowHookupCard = "ShowHookupCard";
			public const string DeviceConfig_OnlySupportLithiumBatteries = "OnlySupportLithiumBatteries";
            public const string DeviceConfig_AllowEditingOfPatientID = "AllowEditingOfPatientID";
			public const string DeviceConfig_StrictDataExchange = "StrictDataExchange";
		}

		/// <summary>
		/// Represents identifiers used to identify main sheet groups
		/// </summary>
		public static class SheetGroupIDs
		{
			/// <summary>
			/// Group ids step by 100 from 0 to 600, and ManagementGroupID stands apart at 1000.
			/// </summary>
			public const int MainSheetGroupID = 0;
			public const int RecordingGroupID = 100;
			public const int SignalSheetGroupID = 200;
			public const int SignalGridGroupID = 300;
			public const int ReportGroupID = 400;
			public const int AnalysisGroupID = 500;
			public const int BatchGroupID = 600;
			public const int ManagementGroupID = 1000;
		}

		/// <summary>
		/// Represents identifiers for common signal categories
		/// </summary>
		public static class SignalCategory
		{
			/// <summary>
			/// Several category texts, such as "EEG", "EOG" and "CO2", also appear with the same
			/// text in SignalGroups. A bare string therefore does not show which of the two sets it
			/// came from.
			/// </summary>
			public const string EEG = "EEG";
			public const string EOG = "EOG";
			public const string EMG = "EMG";
			public const string ECG = "ECG";
			public const string PLM = "PLM";
			public const string Audio = "Audio";
			public const string RIP = "RIP";
			public const string Airflow = "Airflow";
			public const string Oximeter = "Oximeter";
			public const string CO2 = "CO2";
            public const string PAP = "PAP";
		}

		/// <summary>
		/// Represents definitions identifying different signal groups
		/// </summary>
		public static class SignalGroups
		{
			/// <summary>
			/// Most group values equal their member names, but LimbMovementAny is "LimbMovement",
			/// so use the constant rather than the member name as text.
			/// </summary>
			public const string CannulaFlow = "CannulaFlow";
			public const string Abdomen = "Abdomen";
			public const string Thorax = "Thorax";
			public const string Saturation = "Saturation";
			public const string Activity = "Activity";
			public const string NeckEMG = "NeckEMG";
			public const string ThetaEEG = "ThetaEEG";
			public const string CorticalEEG = "CorticalEEG";
			public const string EEG = "EEG";
			public const string EOG = "EOG";
			public const string LimbMovementLeft = "LimbMovementLeft";
			public const string LimbMovementRight = "LimbMovementRight";
			public const string LimbMovementAny = "LimbMovement";
			public const string Position = "Position";
			public const string DiscretePosition = "DiscretePosition";
			public const string Elevation = "Elevation";
			public const string XAxis = "XAxis";
			public const string YAxis = "YAxis";
			public const string Phase = "Phase";
			public const string Snoring = "Snoring";
			public const string HeartRate = "HeartRate";
			public const string Pulse = "Pulse";
			public const string Pleth = "Pleth";
			public const string CPAPPressure = "CPAPPressure";
            public const string PTT = "PTT";
			public const string CO2 = "CO2";
            public const string Thermistor = "Thermistor";
            public const string CheekEMG = "CheekEMG";
            public const string RespRate = "RespRate";
            public const string EtCO2 = "EtCO2";
            public const string AudioVolumeDB = "AudioVolumeDB";
            public const string Flattening = "Flattening";
            public const string PulseWave = "PulseWave";

            /// <summary>
            /// The electrode members store only the site or a readable label, for example EEG_C3 is
            /// "C3" and EOG_E1 is "Left Eye", not their member names.
            /// </summary>
            public const string EEG_C3 = "C3";
            public const string EEG_C4 = "C4";
            public const string EEG_F3 = "F3";
            public const string EEG_F4 = "F4";
            public const string EEG_O1 = "O1";
            public const string EEG_O2 = "O2";
            public const string EOG_E1 = "Left Eye";
            public const string EOG_E2 = "Right Eye";
            public const string EMG_Submental = "Submental";
            public const string Sum = "Sum";




		}

		/// <summary>
		/// Represents standard definitions identifying study types
		/// </summary>
		public static class StudyTypes
		{
			/// <summary>
			/// Study types are plain texts.
			/// </summary>
			public const string PSG = "PSG";
			public const string Respiratory = "Respiratory";
			public const string MSLT = "MSLT";
		}

		/// <summary>
		/// Represents definitions identifying tab groups in T3Workflow
		/// </summary>
		public static class TabGroupNames
		{
			public const string Recording = "Recording";
		}


	}
}
