/*
 * Handles "/configure <path>" once the application exists by loading a JSON file that describes
 * one recording and its patient. Activate checks the path and parses the file into
 * ConsoleConfigurationDto. It then runs Validate and, only on success, stores the result of
 * ToConfiguration in the shared settings. Each earlier step returns a failure naming the path. The
 * DTO classes mirror the JSON layout, with height and weight as unit-plus-number objects, and
 * ConsoleRecordingConfiguration is the read-only result.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Lorvitor.ComponentModel;
using Constants = Lorvitor.ComponentModel.Constants;
using Lorvitor.SystemUtilities.Extensions;
using BraneRix.DataEngine;

namespace Lorvitor.Dalbevik.CommandLineHandlers.ConfigurePatientInfoCommandLineHandler
{
   public class ConfigureRecordingCommandLineHandler : ICommandLineHandler
   {
      const string Switch = "/configure";


      public CommandDescription Description => new CommandDescription(Switch);

      public CommandlineActivation Activation => CommandlineActivation.Application;

      public bool CanHandle(string[] args)
      {
         if (args == null || args.Length == 0)
         {
            return false;
         }

         // Only the first argument is matched, case-insensitively; the path itself is read in
         // Activate.
         return args[0].ToLower() == Switch;
      }

      public Task<Validation> Activate(object state,
                                       CommandActivationInfo info,
                                       params string[] args)
      {
         // Any arguments after the path are ignored.
         if (args.Length < 2)
         {
            return Validation.Failure("Path to configuration file not provided").AsTask();
         }

         var path = args[1];

         if (!File.Exists(path))
         {
            return Validation.Failure("File " + path + " does not exists").AsTask();
         }

         var domainEither =
            ParsingUtilities.TryReadAndParseJson<ConsoleConfigurationDto>(path);

         // A failed read or parse arrives as an exception result, whose message is appended to the
         // failure text.
         if (domainEither.IsException)
         {
            return Validation.Failure("Error occurred while reading " + path + "\n" +
                                      domainEither.Exception.Message)
                             .AsTask();
         }

         var configurationDto = domainEither.Result;
         var validation = configurationDto.Validate();

         if (!validation.Valid)
         {
            return Validation.Failure("Error with configuration in file " + path +
                                      "\n" + validation.ErrorMessage)
                             .AsTask();
         }

         Constants.Settings.ConsoleRecordingConfiguration =
            configurationDto.ToConfiguration(path);

         return Validation.Success.AsTask();
      }

      public bool ContinueOnFailedActivation => false;
   }

   /// <summary>
   /// The JSON root object is "Dalbevik", which must contain Configuration and Patient; StudyTypes
   /// may be absent.
   /// </summary>
   public class ConsoleConfigurationDto
   {
      /// <summary>
      /// Required.Always rejects a null value as well as a missing one, so Validate and
      /// ToConfiguration dereference Root without checking it.
      /// </summary>
      [JsonPropertyAttribute("Dalbevik", Required = Required.Always)]
      public Root Root { get; set; }

      bool HasDateOfBirth => Root.Patient.DateOfBirthString != null;

      bool HasHeight => Root.Patient.HeightWithUnit != null;

      bool HasWeight => Root.Patient.WeightWithUnit != null;

      bool HasName => Root.Patient.Name != null;

      /// <summary>
      /// All rules are built before ToValidation combines them with separator. The optional fields
      /// pass their presence as the first argument to CreateIf and repeat it inside the second,
      /// because C# evaluates every argument before the call and an absent height or weight would
      /// otherwise be dereferenced. A height or weight of exactly zero passes.
      /// </summary>
      public Validation Validate(string separator = ";")
      {
         return new[]
         {
            Validation.Create(
               !string.IsNullOrEmpty(Root.Configuration.RecordingId),
               "RecordingID must be set"),
            Validation.Create(!string.IsNullOrEmpty(Root.Patient.Id),
               "PatientID must be set"),
            Validation.Create(
               Root.StudyTypes != null && Root.StudyTypes.Length > 0,
               "Study Types must have at least one value"),

            Validation.CreateIf(HasDateOfBirth,
               HasDateOfBirth && Root.Patient.DateOfBirthString.IsCompactIso(),
               "Date " + Root.Patient.DateOfBirthString + " format is invalid"),

            Validation.CreateIf(HasHeight,
               HasHeight && Root.Patient.HeightWithUnit.Value >= 0,
               "Height must be greater or equal to zero"),

            Validation.CreateIf(HasHeight,
               HasHeight &&
               string.Equals(Root.Patient.HeightWithUnit.Unit, "cm",
                  StringComparison.OrdinalIgnoreCase),
               "Height must be given in cm"),

            Validation.CreateIf(HasWeight,
               HasWeight && Root.Patient.WeightWithUnit.Value >= 0,
               "Weight must be greater or equal to zero"),

            Validation.CreateIf(HasWeight,
               HasWeight &&
               string.Equals(Root.Patient.WeightWithUnit.Unit, "kg",
                  StringComparison.OrdinalIgnoreCase),
               "Weight must be given in kg")
         }.ToValidation(separator);
      }

      /// <summary>
      /// Optional text fields become empty strings instead of null, while height, weight, date of
      /// birth and name are set only when present. Height goes through AsBaseIso but weight is
      /// copied unchanged; with the units Validate accepts, 180 cm becomes 1.8 and 75 kg stays 75.
      /// Nothing here rechecks the date format or units, which Validate covers.
      /// </summary>
      public IConsoleRecordingConfiguration ToConfiguration(string sourceFile)
      {
         var subject = new SubjectInfo
         {
            ID = Root.Patient.Id,
            Gender = Utilities.StringToGender(Root.Patient.Gender),
            SocialSecurity = Root.Patient.SocialSecurityNumber ?? string.Empty,
            Address = Root.Patient.Address ?? string.Empty,
            City = Root.Patient.City ?? string.Empty,
            State = Root.Patient.State ?? string.Empty,
            PostalCode = Root.Patient.PostalCode ?? string.Empty,
            Phone = Root.Patient.Phone ?? string.Empty,
            Email = Root.Patient.Email ?? string.Empty
         };

         if (HasHeight)
         {
            subject.Height = Root.Patient.HeightWithUnit.AsBaseIso();
         }

         if (HasWeight)
         {
            subject.Weight = Root.Patient.WeightWithUnit.Value;
         }

         if (HasDateOfBirth)
         {
            subject.DateOfBirth = Root.Patient.DateOfBirthString.CompactISOAsDateTime();
         }

         if (HasName)
         {
            subject.SetFullName(Root.Patient.Name);
         }

         return new ConsoleRecordingConfiguration(sourceFile,
            Root.Configuration.RecordingId,
            subject,
            Root.StudyTypes);
      }
   }

   public class Root
   {
      [JsonPropertyAttribute(Required = Required.Always)]
      public ConfigurationDto Configuration { get; set; }

      [JsonPropertyAttribute(Required = Required.Always)]
      public PatientDto Patient { get; set; }

      /// <summary>
      /// Not marked required, so it may be absent from the file; Validate then fails with the
      /// study-types message.
      /// </summary>
      public string[] StudyTypes { get; set; }
   }

   public class ConfigurationDto
   {
      [JsonPropertyAttribute("RecordingID")]
      public string RecordingId { get; set; }
   }

   public class PatientDto
   {
      [JsonPropertyAttribute("ID")]
      public string Id { get; set; }

      public string Name { get; set; }

      [JsonPropertyAttribute("DOB")]
      public string DateOfBirthString { get; set; }

      public string Gender { get; set; }

      [JsonPropertyAttribute("Height")]
      public HeightDto HeightWithUnit { get; set; }

      [JsonPropertyAttribute("Weight")]
      public WeightDto WeightWithUnit { get; set; }

      public string SocialSecurityNumber { get; set; }

      public string Address { get; set; }

      public string City { get; set; }

      public string State { get; set; }

      public string PostalCode { get; set; }

      public string Phone { get; set; }

      public string Email { get; set; }
   }

   public class HeightDto : ValueWithUnit
   {
   }

   public class WeightDto : ValueWithUnit
   {
   }

   /// <summary>
   /// A measurement written in JSON as an object with a "_unit" string and a "__text" number, e.g.
   /// {"_unit":"cm","__text":180}; heights and weights share it through the two empty subclasses.
   /// </summary>
   public class ValueWithUnit
   {
      [JsonPropertyAttribute("_unit")]
      public string Unit { get; set; }

      [JsonPropertyAttribute("__text")]
      public double Value { get; set; }

      /// <summary>
      /// Converts to metres. The switch ignores case and any other unit divides by 1.
      /// </summary>
      public double AsBaseIso()
      {
         // multiplier is an int but Value is a double, so the division is floating point: 180 with
         // "cm" gives 1.8, and 1750 with "mm" gives 1.75.
         var multiplier = 1;
         switch (Unit?.ToLowerInvariant())
         {
            case "m":
               multiplier = 1;
               break;
            case "dm":
               multiplier = 10;
               break;
            case "cm":
               multiplier = 100;
               break;
            case "mm":
               multiplier = 1000;
               break;
         }

         return Value / multiplier;
      }
   }

   /// <summary>
   /// Immutable after construction, since every property is get-only and assigned once in the
   /// constructor.
   /// </summary>
   public class ConsoleRecordingConfiguration : IConsoleRecordingConfiguration
   {
      public string SourceFile { get; }

      public string RecordingId { get; }

      public ISubjectInfo SubjectInfo { get; }

      public string[] StudyTypes { get; }

      public ConsoleRecordingConfiguration(string sourceFile,
                                           string recordingId,
                                           ISubjectInfo subjectInfo,
                                           string[] studyTypes)
      {
         SourceFile = sourceFile;
         SubjectInfo = subjectInfo;
         StudyTypes = studyTypes;
         RecordingId = recordingId;
      }
   }
}
