/*
 * Groups predefined marker types into nested classes by category. Each field is created once
 * through MarkerType.Parse from a text key, usually "Category-Subtype", with the bare category
 * name for Default entries. Apnea, Hypopnea, Position and Sleep also expose Expression fields
 * built with the | operator over their own marker types, and Sleep adds fixed arrays of marker
 * types. Every member is static readonly and set by a static field initializer. C# runs these in
 * textual order within each nested class, so a combined field must stay below every field it uses.
 * The outer class holds no members of its own and only groups the nested ones.
 */
namespace Lorvitor.ComponentModel
{
   public sealed class FullTypes
   {
      public sealed class Activity
      {
         /// <summary>
         /// This is the only Activity key; there is no bare "Activity" default.
         /// </summary>
         public static readonly MarkerType Movement = MarkerType.Parse("Activity-Movement");
      }

      public sealed class Apnea
      {
         /// <summary>
         /// Default parses the bare category name, while the subtypes carry the "Apnea-" prefix;
         /// Any below combines both forms.
         /// </summary>
         public static readonly MarkerType Default = MarkerType.Parse("Apnea");
         public static readonly MarkerType Obstructive = MarkerType.Parse("Apnea-Obstructive");
         public static readonly MarkerType Mixed = MarkerType.Parse("Apnea-Mixed");
         public static readonly MarkerType Central = MarkerType.Parse("Apnea-Central");
         /// <summary>
         /// Matches the four keys above, the bare one included. It must stay below them: moved
         /// higher, it would combine fields that are still null when its initializer runs.
         /// </summary>
         public static readonly Expression Any = Default | Obstructive | Mixed | Central;
      }

      public sealed class Arousal
      {
         /// <summary>
         /// Several fields here, such as Apnea, Hypopnea and Snore, share names with sibling nested
         /// classes. Inside Arousal those simple names resolve to these fields, so code in this
         /// class must write FullTypes.Apnea and so on to reach the classes.
         /// </summary>
         public static readonly MarkerType Default = MarkerType.Parse("Arousal");
         public static readonly MarkerType Apnea = MarkerType.Parse("Arousal-Apnea");
         public static readonly MarkerType Hypopnea = MarkerType.Parse("Arousal-Hypopnea");
         public static readonly MarkerType Bruxism = MarkerType.Parse("Arousal-Bruxism");
         public static readonly MarkerType LimbMovement = MarkerType.Parse("Arousal-LimbMovement");
         /// <summary>
         /// The key "Arousal-PLM" is separate from LimbMovements.Periodic ("PLM") and from
         /// LimbMovement.Periodic.
         /// </summary>
         public static readonly MarkerType PLM = MarkerType.Parse("Arousal-PLM");
         public static readonly MarkerType Respiratory = MarkerType.Parse("Arousal-Respiratory");
         public static readonly MarkerType Spontaneous = MarkerType.Parse("Arousal-Spontaneous");
         public static readonly MarkerType PTT = MarkerType.Parse("Arousal-PTT");
         public static readonly MarkerType Desaturation = MarkerType.Parse("Arousal-Desaturation");
         public static readonly MarkerType Snore = MarkerType.Parse("Arousal-Snore");
      }

      public sealed class Arrhythmia
      {
         /// <summary>
         /// Arrhythmia has no bare-category Default; every key carries a subtype.
         /// </summary>
         public static readonly MarkerType Asystole = MarkerType.Parse("Arrhythmia-Asystole");

         public static readonly MarkerType Bradycardia = MarkerType.Parse("Arrhythmia-Bradycardia");

         public static readonly MarkerType Tachycardia = MarkerType.Parse("Arrhythmia-Tachycardia");

         public static readonly MarkerType SinusTachycardia = MarkerType.Parse("Arrhythmia-SinusTachycardia");

         public static readonly MarkerType NarrowComplexTachycardia = MarkerType.Parse("Arrhythmia-NarrowComplexTachycardia");

         public static readonly MarkerType WideComplexTachycardia = MarkerType.Parse("Arrhythmia-WideComplexTachycardia");

         public static readonly MarkerType AtrialFibrillation = MarkerType.Parse("Arrhythmia-AtrialFibrillation");
      }

      public sealed class BioCalibration
      {
         /// <summary>
         /// The bare "BioCalibration" key sits alongside twelve prefixed subtypes.
         /// </summary>
         public static readonly MarkerType Default = MarkerType.Parse("BioCalibration");
         public static readonly MarkerType RightToesDown = MarkerType.Parse("BioCalibration-RightToesDown");
         public static readonly MarkerType LeftToesDown = MarkerType.Parse("BioCalibration-LeftToesDown");
         public static readonly MarkerType GrindTeeth = MarkerType.Parse("BioCalibration-GrindTeeth");
         /// <summary>
         /// LookUDUD and LookLRLR are used as they stand, both in the field names and in the keys.
         /// </summary>
         public static readonly MarkerType LookUDUD = MarkerType.Parse("BioCalibration-LookUDUD");
         public static readonly MarkerType LookLRLR = MarkerType.Parse("BioCalibration-LookLRLR");
         public static readonly MarkerType DeepBreath = MarkerType.Parse("BioCalibration-DeepBreath");
         public static readonly MarkerType EyesOpen = MarkerType.Parse("BioCalibration-EyesOpen");
         public static readonly MarkerType EyesClosed = MarkerType.Parse("BioCalibration-EyesClosed");
         public static readonly MarkerType EyesBlink = MarkerType.Parse("BioCalibration-EyesBlink");
         public static readonly MarkerType Swallow = MarkerType.Parse("BioCalibration-Swallow");
         public static readonly MarkerType Tongue = MarkerType.Parse("BioCalibration-Tongue");
         /// <summary>
         /// Count is a marker type like its neighbours, parsed from "BioCalibration-Count", not a
         /// number of entries.
         /// </summary>
         public static readonly MarkerType Count = MarkerType.Parse("BioCalibration-Count");
      }

      public sealed class Breath
      {
         /// <summary>
         /// Breath and Breathing below are separate categories with distinct prefixes. Breath.Snore
         /// ("Breath-Snore") is a different key from Arousal.Snore and Snore.Train.
         /// </summary>
         public static readonly MarkerType Normal = MarkerType.Parse("Breath-Normal");

         public static readonly MarkerType Limitation = MarkerType.Parse("Breath-Limitation");

         public static readonly MarkerType Snore = MarkerType.Parse("Breath-Snore");
      }

      public sealed class Breathing
      {
         /// <summary>
         /// None of these seven keys is part of any Expression in this class.
         /// </summary>
         public static readonly MarkerType Disturbed = MarkerType.Parse("Breathing-Disturbed");
         public static readonly MarkerType Paradoxical = MarkerType.Parse("Breathing-Paradoxical");
         public static readonly MarkerType RMI = MarkerType.Parse("Breathing-RMI");
         public static readonly MarkerType Effort = MarkerType.Parse("Breathing-Effort");
         public static readonly MarkerType Periodic = MarkerType.Parse("Breathing-Periodic");
         public static readonly MarkerType CheyneStokes = MarkerType.Parse("Breathing-CheyneStokes");
         public static readonly MarkerType Hyperventilating = MarkerType.Parse("Breathing-Hyperventilating");
      }

      public sealed class Bruxism
      {
         /// <summary>
         /// Three subtypes with no bare "Bruxism" default.
         /// </summary>
         public static readonly MarkerType Phasic = MarkerType.Parse("Bruxism-Phasic");
         public static readonly MarkerType Tonic = MarkerType.Parse("Bruxism-Tonic");
         public static readonly MarkerType Mixed = MarkerType.Parse("Bruxism-Mixed");
      }

      public sealed class BruxismBurst
      {
         /// <summary>
         /// This key puts Burst first ("Burst-Bruxism"), so it does not share the "Bruxism-" prefix
         /// used by the sibling class above.
         /// </summary>
         public static readonly MarkerType Burst = MarkerType.Parse("Burst-Bruxism");
      }

      public sealed class Custom
      {
         /// <summary>
         /// Two numbered keys with no bare "Custom" default; the Custom field inside Flowgenerator
         /// is a separate key.
         /// </summary>
         public static readonly MarkerType Event1 = MarkerType.Parse("Custom-Event1");
         public static readonly MarkerType Event2 = MarkerType.Parse("Custom-Event2");
      }

      public sealed class Device
      {
         /// <summary>
         /// Seven keys, all under the "Device-" prefix and with no default.
         /// </summary>
         public static readonly MarkerType Notification = MarkerType.Parse("Device-Notification");
         public static readonly MarkerType Info = MarkerType.Parse("Device-Info");
         public static readonly MarkerType Warning = MarkerType.Parse("Device-Warning");
         public static readonly MarkerType Error = MarkerType.Parse("Device-Error");
         public static readonly MarkerType Alarm = MarkerType.Parse("Device-Alarm");
         public static readonly MarkerType Settings = MarkerType.Parse("Device-Settings");
         public static readonly MarkerType Questionable = MarkerType.Parse("Device-Questionable");
      }

      public sealed class Flowgenerator
      {
         /// <summary>
         /// The prefix is spelled "Flowgenerator" with a lower-case g, as in the class name. Its
         /// Hypopnea, Arousal and Custom fields hide the sibling classes of the same names inside
         /// this class.
         /// </summary>
         public static readonly MarkerType CPAP = MarkerType.Parse("Flowgenerator-CPAP");
         public static readonly MarkerType VPAP = MarkerType.Parse("Flowgenerator-VPAP");
         /// <summary>
         /// These three apnea keys and Hypopnea below are separate from the Apnea and Hypopnea
         /// categories and are not in Apnea.Any or Hypopnea.Any.
         /// </summary>
         public static readonly MarkerType ApneaUnknown = MarkerType.Parse("Flowgenerator-ApneaUnknown");
         public static readonly MarkerType ApneaOpen = MarkerType.Parse("Flowgenerator-ApneaOpen");
         public static readonly MarkerType ApneaClosed = MarkerType.Parse("Flowgenerator-ApneaClosed");
         public static readonly MarkerType Hypopnea = MarkerType.Parse("Flowgenerator-Hypopnea");
         public static readonly MarkerType ASV = MarkerType.Parse("Flowgenerator-ASV");
         public static readonly MarkerType ASVAuto = MarkerType.Parse("Flowgenerator-ASVAuto");
         public static readonly MarkerType Custom = MarkerType.Parse("Flowgenerator-Custom");
         public static readonly MarkerType None = MarkerType.Parse("Flowgenerator-None");
         public static readonly MarkerType Arousal = MarkerType.Parse("Flowgenerator-Arousal");
      }

      public sealed class Hypopnea
      {
         public static readonly MarkerType Default = MarkerType.Parse("Hypopnea");
         public static readonly MarkerType Obstructive = MarkerType.Parse("Hypopnea-Obstructive");
         public static readonly MarkerType Central = MarkerType.Parse("Hypopnea-Central");
         /// <summary>
         /// Combines the bare key with Obstructive and Central. This category has no Mixed field,
         /// so this has three members where Apnea.Any has four.
         /// </summary>
         public static readonly Expression Any = Default | Obstructive | Central;
      }

      public sealed class LimbMovement
      {
         /// <summary>
         /// Default is the bare "LimbMovement" key; PeriodicTwitch is its own key, not a
         /// combination of Periodic and Twitch.
         /// </summary>
         public static readonly MarkerType Default = MarkerType.Parse("LimbMovement");
         public static readonly MarkerType Twitch = MarkerType.Parse("LimbMovement-Twitch");
         public static readonly MarkerType Periodic = MarkerType.Parse("LimbMovement-Periodic");
         public static readonly MarkerType PeriodicTwitch = MarkerType.Parse("LimbMovement-PeriodicTwitch");
      }

      public sealed class LimbMovements
      {
         /// <summary>
         /// Despite the plural class name and the Periodic field name, the key is the bare string
         /// "PLM" with no prefix. It differs from LimbMovement.Periodic ("LimbMovement-Periodic").
         /// </summary>
         public static readonly MarkerType Periodic = MarkerType.Parse("PLM");
      }

      public sealed class Oxygen
      {
         /// <summary>
         /// Single keys; "Oxygen-O2" and "OxygenSaturation-Drop" use different prefixes.
         /// </summary>
         public static readonly MarkerType O2 = MarkerType.Parse("Oxygen-O2");
      }

      public sealed class OxygenSaturation
      {
         public static readonly MarkerType Drop = MarkerType.Parse("OxygenSaturation-Drop");
      }

      public sealed class Period
      {
         /// <summary>
         /// Start and stop keys come in pairs under the "Period-" prefix.
         /// </summary>
         public static readonly MarkerType AnalysisStart = MarkerType.Parse("Period-AnalysisStart");
         public static readonly MarkerType AnalysisStop = MarkerType.Parse("Period-AnalysisStop");
         public static readonly MarkerType LightsOff = MarkerType.Parse("Period-LightsOff");
         public static readonly MarkerType LightsOn = MarkerType.Parse("Period-LightsOn");
         /// <summary>
         /// The field names write Pap, but the keys use capitals, as in "Period-PrePAPStart".
         /// </summary>
         public static readonly MarkerType PrePapStart = MarkerType.Parse("Period-PrePAPStart");
         public static readonly MarkerType PrePapStop = MarkerType.Parse("Period-PrePAPStop");
         public static readonly MarkerType PapTitrationStart = MarkerType.Parse("Period-PAPTitrationStart");
         public static readonly MarkerType PapTitrationStop = MarkerType.Parse("Period-PAPTitrationStop");
         /// <summary>
         /// The field names put Optimal first, but the keys put PAP first: "Period-PAPOptimalStart"
         /// and "Period-PAPOptimalStop".
         /// </summary>
         public static readonly MarkerType OptimalPapStart = MarkerType.Parse("Period-PAPOptimalStart");
         public static readonly MarkerType OptimalPapStop = MarkerType.Parse("Period-PAPOptimalStop");
         public static readonly MarkerType NapStart = MarkerType.Parse("Period-NapStart");
         public static readonly MarkerType NapStop = MarkerType.Parse("Period-NapStop");
      }

      public sealed class Position
      {
         /// <summary>
         /// Default is the bare "Position" key, separate from Position.Unknown
         /// ("Position-Unknown").
         /// </summary>
         public static readonly MarkerType Default = MarkerType.Parse("Position");
         public static readonly MarkerType Supine = MarkerType.Parse("Position-Supine");
         public static readonly MarkerType Prone = MarkerType.Parse("Position-Prone");
         public static readonly MarkerType Left = MarkerType.Parse("Position-Left");
         public static readonly MarkerType Right = MarkerType.Parse("Position-Right");
         public static readonly MarkerType Upright = MarkerType.Parse("Position-Upright");
         public static readonly MarkerType Unknown = MarkerType.Parse("Position-Unknown");
         /// <summary>
         /// Made of Prone, Left, Right and Unknown only. Upright and the bare Default are in
         /// neither this expression nor Supine, so they are outside both groups.
         /// </summary>
         public static readonly Expression NonSupine = Prone | Left | Right | Unknown;
      }

      public sealed class PulseWave
      {
         /// <summary>
         /// A single key with no default.
         /// </summary>
         public static readonly MarkerType Drop = MarkerType.Parse("PulseWave-Drop");
      }

      public sealed class PTT
      {
         /// <summary>
         /// The field name repeats PTT, but the key has the prefix once: "PTT-Drop".
         /// </summary>
         public static readonly MarkerType PTTDrop = MarkerType.Parse("PTT-Drop");
      }

      public sealed class RERA
      {
         /// <summary>
         /// Default is the bare "RERA" key; Suspected is prefixed.
         /// </summary>
         public static readonly MarkerType Default = MarkerType.Parse("RERA");
         public static readonly MarkerType Suspected = MarkerType.Parse("RERA-Suspected");
      }

      public sealed class Signal
      {
         /// <summary>
         /// Signal.Artifact ("Signal-Artifact") and Sleep.Artifact ("Sleep-Artifact") are distinct
         /// keys.
         /// </summary>
         public static readonly MarkerType Artifact = MarkerType.Parse("Signal-Artifact");
         public static readonly MarkerType Impedance = MarkerType.Parse("Signal-Impedance");
         public static readonly MarkerType LowQuality = MarkerType.Parse("Signal-LowQuality");
         public static readonly MarkerType Button = MarkerType.Parse("Signal-Button");
         public static readonly MarkerType Invalid = MarkerType.Parse("Signal-Invalid");
         public static readonly MarkerType Elevated = MarkerType.Parse("Signal-Elevated");
         public static readonly MarkerType Theta = MarkerType.Parse("Signal-Theta");
         public static readonly MarkerType Baseline = MarkerType.Parse("Signal-Baseline");
      }

      public sealed class Sleep
      {
         /// <summary>
         /// Wake parses "Sleep-Wake", a separate key from ActiveWake and from State.Awake
         /// ("State-Wake").
         /// </summary>
         public static readonly MarkerType Wake = MarkerType.Parse("Sleep-Wake");

         public static readonly MarkerType ActiveWake =
            MarkerType.Parse("Sleep-ActiveWake");

         public static readonly MarkerType REM = MarkerType.Parse("Sleep-REM");
         /// <summary>
         /// Stages S1 to S4 and N1 to N3 below are separate keys; AllNREM combines both sets.
         /// </summary>
         public static readonly MarkerType S1 = MarkerType.Parse("Sleep-S1");
         public static readonly MarkerType S2 = MarkerType.Parse("Sleep-S2");
         public static readonly MarkerType S3 = MarkerType.Parse("Sleep-S3");
         public static readonly MarkerType S4 = MarkerType.Parse("Sleep-S4");
         public static readonly MarkerType MT = MarkerType.Parse("Sleep-MT");

         public static readonly MarkerType Paradoxical =
            MarkerType.Parse("Sleep-Paradoxical");

         public static readonly MarkerType SWS1 = MarkerType.Parse("Sleep-SWS1");
         public static readonly MarkerType SWS2 = MarkerType.Parse("Sleep-SWS2");
         /// <summary>
         /// SWS, SWS1, SWS2, MT, Paradoxical and Artifact appear in none of the expressions or
         /// arrays below.
         /// </summary>
         public static readonly MarkerType SWS = MarkerType.Parse("Sleep-SWS");
         public static readonly MarkerType Artifact = MarkerType.Parse("Sleep-Artifact");
         public static readonly MarkerType N1 = MarkerType.Parse("Sleep-N1");
         public static readonly MarkerType N2 = MarkerType.Parse("Sleep-N2");
         public static readonly MarkerType N3 = MarkerType.Parse("Sleep-N3");
         public static readonly MarkerType NREM = MarkerType.Parse("Sleep-NREM");
         /// <summary>
         /// The key is "Sleep-Sleep". A field named Sleep would not compile here, because a member
         /// cannot share the name of its enclosing class.
         /// </summary>
         public static readonly MarkerType SleepType = MarkerType.Parse("Sleep-Sleep");

         /// <summary>
         /// Eight keys: N1 to N3, the bare NREM and S1 to S4. It must stay below all of them.
         /// </summary>
         public static readonly Expression AllNREM =
            N1 | N2 | N3 | NREM | S1 | S2 | S3 | S4;

         /// <summary>
         /// Holds the coarse NREM key but none of N1 to N3 or S1 to S4, so it differs from AllNREM
         /// plus REM and Wake.
         /// </summary>
         public static readonly Expression AllBodySleep =
            NREM | REM | Wake;

         /// <summary>
         /// Built from AllNREM, so it must stay below it. It adds REM and leaves out Wake and
         /// ActiveWake.
         /// </summary>
         public static readonly Expression AllSleep = AllNREM | REM;

         /// <summary>
         /// Each array stores the references its fields hold when the initializer runs, so it must
         /// follow those fields. Readonly fixes only the array reference, not its elements. Order
         /// here is Wake, REM, N1, N2, N3.
         /// </summary>
         public static readonly MarkerType[] SleepGroup = new[] { Wake, REM, N1, N2, N3 };

         /// <summary>
         /// Holds the same three keys as AllBodySleep, as an ordered array: Wake, REM, NREM.
         /// </summary>
         public static readonly MarkerType[] BodySleepGroup
            = new[] { Wake, REM, NREM };

         /// <summary>
         /// SleepGroup without Wake: four entries, REM first.
         /// </summary>
         public static readonly MarkerType[] SleepGroupWithoutWake
            = new[] { REM, N1, N2, N3 };

         /// <summary>
         /// Pairs Wake with SleepType, the "Sleep-Sleep" key.
         /// </summary>
         public static readonly MarkerType[] SleepAwake = new[] { Wake, SleepType };
      }

      public sealed class Sounds
      {
         /// <summary>
         /// Two keys under the "Sounds-" prefix.
         /// </summary>
         public static readonly MarkerType TeethGrinding =
            MarkerType.Parse("Sounds-TeethGrinding");

         public static readonly MarkerType Cough = MarkerType.Parse("Sounds-Cough");
      }

      public sealed class State
      {
         /// <summary>
         /// The field is named Awake, but the key is "State-Wake", distinct from Sleep.Wake.
         /// </summary>
         public static readonly MarkerType Awake = MarkerType.Parse("State-Wake");
      }

      public sealed class SnoreBreath
      {
         /// <summary>
         /// The bare key "SnoreBreath" has no hyphen and differs from Breath.Snore
         /// ("Breath-Snore"). Inside this class, Breath refers to this field, not to the Breath
         /// class.
         /// </summary>
         public static readonly MarkerType Breath = MarkerType.Parse("SnoreBreath");
      }

      public sealed class Snore
      {
         /// <summary>
         /// Train is the only Snore key; there is no bare "Snore" default.
         /// </summary>
         public static readonly MarkerType Train = MarkerType.Parse("Snore-Train");
      }

      public sealed class Spikes
      {
         /// <summary>
         /// Train and Spike are two separate keys under the "Spikes-" prefix.
         /// </summary>
         public static readonly MarkerType Train = MarkerType.Parse("Spikes-Train");
         public static readonly MarkerType Spike = MarkerType.Parse("Spikes-Spike");
      }

      public sealed class Technician
      {
         /// <summary>
         /// Eight keys under the "Technician-" prefix, with no default.
         /// </summary>
         public static readonly MarkerType OutOfRoom =
            MarkerType.Parse("Technician-OutOfRoom");

         public static readonly MarkerType IntoRoom =
            MarkerType.Parse("Technician-IntoRoom");

         public static readonly MarkerType TroubleShoot =
            MarkerType.Parse("Technician-TroubleShoot");

         public static readonly MarkerType Note = MarkerType.Parse("Technician-Note");
         /// <summary>
         /// "Technician-BioCal" is a different key from the BioCalibration category.
         /// </summary>
         public static readonly MarkerType BioCal = MarkerType.Parse("Technician-BioCal");

         public static readonly MarkerType Rereference =
            MarkerType.Parse("Technician-Rereference");

         public static readonly MarkerType MontageChange =
            MarkerType.Parse("Technician-MontageChange");

         public static readonly MarkerType Feeding =
            MarkerType.Parse("Technician-Feeding");
      }

      public sealed class Unknown
      {
         /// <summary>
         /// The bare "Unknown" key, separate from Position.Unknown.
         /// </summary>
         public static readonly MarkerType Default = MarkerType.Parse("Unknown");
      }

      public sealed class Ventilation
      {
         /// <summary>
         /// The only key under the "Ventilation-" prefix.
         /// </summary>
         public static readonly MarkerType Hypoventilation =
            MarkerType.Parse("Ventilation-Hypoventilation");
      }
   }
}
