/*
 * Gathers named MarkerType constants, one nested class per marker family, each parsed once from a
 * slash-separated path such as "respiratory/apnea/obstructive". The nested classes hold only
 * static readonly fields, so callers read them as FullTypes.Apnea.Obstructive without creating
 * instances. Each class's fields are parsed by its static initializer when that class is first
 * touched, in the order they are written. Position and Sleep also build Expression values by
 * or-ing several markers, giving ready-made sets such as the non-supine positions or the sleep
 * stages.
 */
namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Holds no instance state; its role is to group the nested marker classes under one name.
    /// </summary>
    public sealed class FullTypes
    {
        /// <summary>
        ///   Generated class to represent used PeriodMarker types <para/>
        ///   These are not all of available
        /// </summary>
        public FullTypes()
        {
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Activity
        {
            /// <summary>
            /// The constructor sets nothing; Movement is static and reached through the class name,
            /// so an Activity instance carries no data.
            /// </summary>
            public Activity() { }

            /// <summary>
            /// Parsed once, when Activity is first touched; if MarkerType.Parse threw here, every
            /// later access to Activity would raise TypeInitializationException.
            /// </summary>
            public static readonly MarkerType Movement = MarkerType.Parse("signal/activity/movement");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Apnea
        {
            public Apnea() { }

            /// <summary>
            /// Default is the bare respiratory/apnea path; the three fields below each extend it by
            /// one segment, so all four share that prefix.
            /// </summary>
            public static readonly MarkerType Default = MarkerType.Parse("respiratory/apnea");
            public static readonly MarkerType Obstructive = MarkerType.Parse("respiratory/apnea/obstructive");
            public static readonly MarkerType Mixed = MarkerType.Parse("respiratory/apnea/mixed");
            public static readonly MarkerType Central = MarkerType.Parse("respiratory/apnea/central");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Arousal
        {
            public Arousal() { }

            /// <summary>
            /// Arousal markers all start with physiological/arousal; Default is that bare prefix
            /// and the ten fields below each add one segment.
            /// </summary>
            public static readonly MarkerType Default = MarkerType.Parse("physiological/arousal");
            /// <summary>
            /// Inside Arousal the simple name Apnea means this field, not the FullTypes.Apnea
            /// class, so code placed in this class must qualify the class name to reach it;
            /// Hypopnea, Bruxism, LimbMovement, PTT and Snore behave the same way.
            /// </summary>
            public static readonly MarkerType Apnea = MarkerType.Parse("physiological/arousal/apnea");
            public static readonly MarkerType Hypopnea = MarkerType.Parse("physiological/arousal/hypopnea");
            public static readonly MarkerType Bruxism = MarkerType.Parse("physiological/arousal/bruxism");
            public static readonly MarkerType LimbMovement = MarkerType.Parse("physiological/arousal/limbmovement");
            /// <summary>
            /// PLM and LimbMovement are parsed from different final segments, plm and limbmovement,
            /// so they are separate markers.
            /// </summary>
            public static readonly MarkerType PLM = MarkerType.Parse("physiological/arousal/plm");
            public static readonly MarkerType Respiratory = MarkerType.Parse("physiological/arousal/respiratory");
            public static readonly MarkerType Spontaneous = MarkerType.Parse("physiological/arousal/spontaneous");
            public static readonly MarkerType PTT = MarkerType.Parse("physiological/arousal/ptt");
            public static readonly MarkerType Desaturation = MarkerType.Parse("physiological/arousal/desaturation");
            public static readonly MarkerType Snore = MarkerType.Parse("physiological/arousal/snore");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Arrhythmia
        {
            public Arrhythmia() { }

            /// <summary>
            /// All arrhythmia markers share cardiac/arrhythmia; the three tachycardia subtypes
            /// below add a further level under cardiac/arrhythmia/tachycardia, making them the
            /// deepest paths in this class.
            /// </summary>
            public static readonly MarkerType Asystole = MarkerType.Parse("cardiac/arrhythmia/asystole");
            public static readonly MarkerType Bradycardia = MarkerType.Parse("cardiac/arrhythmia/bradycardia");
            public static readonly MarkerType Tachycardia = MarkerType.Parse("cardiac/arrhythmia/tachycardia");
            public static readonly MarkerType SinusTachycardia = MarkerType.Parse("cardiac/arrhythmia/tachycardia/sinus");
            public static readonly MarkerType NarrowComplexTachycardia = MarkerType.Parse("cardiac/arrhythmia/tachycardia/narrow");
            public static readonly MarkerType WideComplexTachycardia = MarkerType.Parse("cardiac/arrhythmia/tachycardia/wide");
            public static readonly MarkerType AtrialFibrillation = MarkerType.Parse("cardiac/arrhythmia/af");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class BioCalibration
        {
            public BioCalibration() { }

            /// <summary>
            /// BioCalibration markers live under technician/biocal; Default is that prefix, most
            /// fields add one segment, and the look, breath and eyes markers add two.
            /// </summary>
            public static readonly MarkerType Default = MarkerType.Parse("technician/biocal");
            public static readonly MarkerType RightToesDown = MarkerType.Parse("technician/biocal/legsright");
            public static readonly MarkerType LeftToesDown = MarkerType.Parse("technician/biocal/legsleft");
            public static readonly MarkerType GrindTeeth = MarkerType.Parse("technician/biocal/teeth");
            /// <summary>
            /// LookUDUD and LookLRLR share technician/biocal/look and differ only in the last
            /// segment, updown versus leftright.
            /// </summary>
            public static readonly MarkerType LookUDUD = MarkerType.Parse("technician/biocal/look/updown");
            public static readonly MarkerType LookLRLR = MarkerType.Parse("technician/biocal/look/leftright");
            public static readonly MarkerType DeepBreath = MarkerType.Parse("technician/biocal/breath/deep");
            public static readonly MarkerType EyesOpen = MarkerType.Parse("technician/biocal/eyes/open");
            public static readonly MarkerType EyesClosed = MarkerType.Parse("technician/biocal/eyes/closed");
            public static readonly MarkerType EyesBlink = MarkerType.Parse("technician/biocal/eyes/blink");
            public static readonly MarkerType Swallow = MarkerType.Parse("technician/biocal/swallow");
            public static readonly MarkerType Tongue = MarkerType.Parse("technician/biocal/tongue");
            /// <summary>
            /// Count is a marker field, not a tally of this class's members; it parses
            /// technician/biocal/count like its siblings.
            /// </summary>
            public static readonly MarkerType Count = MarkerType.Parse("technician/biocal/count");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Breath
        {
            public Breath() { }

            /// <summary>
            /// Normal and Limitation sit under respiratory/breath, while Snore uses
            /// respiratory/snore/primary/breath, a different path from SnoreBreath.Breath at
            /// respiratory/snorebreath.
            /// </summary>
            public static readonly MarkerType Normal = MarkerType.Parse("respiratory/breath/normal");
            public static readonly MarkerType Limitation = MarkerType.Parse("respiratory/breath/limitation");
            public static readonly MarkerType Snore = MarkerType.Parse("respiratory/snore/primary/breath");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Breathing
        {
            public Breathing() { }

            /// <summary>
            /// Each Breathing marker is one segment under respiratory except CheyneStokes, which
            /// nests under respiratory/periodic and so has Periodic's path as its prefix.
            /// </summary>
            public static readonly MarkerType Disturbed = MarkerType.Parse("respiratory/disturbed");
            public static readonly MarkerType Paradoxical = MarkerType.Parse("respiratory/paradoxical");
            public static readonly MarkerType RMI = MarkerType.Parse("respiratory/rmi");
            public static readonly MarkerType Effort = MarkerType.Parse("respiratory/effort");
            public static readonly MarkerType Periodic = MarkerType.Parse("respiratory/periodic");
            public static readonly MarkerType CheyneStokes = MarkerType.Parse("respiratory/periodic/cheyne-stokes");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class BreathingCycle
        {
            public BreathingCycle() { }

            /// <summary>
            /// This Periodic lives under technician/state/breathingpattern, so it is a different
            /// marker from Breathing.Periodic at respiratory/periodic despite the shared field
            /// name.
            /// </summary>
            public static readonly MarkerType Periodic = MarkerType.Parse("technician/state/breathingpattern/periodic");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Bruxism
        {
            public Bruxism() { }

            /// <summary>
            /// Bruxism markers are one segment under bruxism; BruxismBurst.Burst at bruxism/burst
            /// is a sibling path kept in its own class.
            /// </summary>
            public static readonly MarkerType Phasic = MarkerType.Parse("bruxism/phasic");
            public static readonly MarkerType Tonic = MarkerType.Parse("bruxism/tonic");
            public static readonly MarkerType Mixed = MarkerType.Parse("bruxism/mixed");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class BruxismBurst
        {
            public BruxismBurst() { }

            public static readonly MarkerType Burst = MarkerType.Parse("bruxism/burst");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Custom
        {
            public Custom() { }

            /// <summary>
            /// Event1 and Event2 are fixed paths under custom; nothing here ties them to a
            /// particular meaning.
            /// </summary>
            public static readonly MarkerType Event1 = MarkerType.Parse("custom/event1");
            public static readonly MarkerType Event2 = MarkerType.Parse("custom/event2");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Device
        {
            public Device() { }

            /// <summary>
            /// All six Device markers are one segment under device, from Notification through
            /// Settings.
            /// </summary>
            public static readonly MarkerType Notification = MarkerType.Parse("device/notification");
            public static readonly MarkerType Info = MarkerType.Parse("device/info");
            public static readonly MarkerType Warning = MarkerType.Parse("device/warning");
            public static readonly MarkerType Error = MarkerType.Parse("device/error");
            public static readonly MarkerType Alarm = MarkerType.Parse("device/alarm");
            public static readonly MarkerType Settings = MarkerType.Parse("device/settings");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Flowgenerator
        {
            public Flowgenerator() { }

            /// <summary>
            /// Flowgenerator spans two branches: CPAP and VPAP sit under
            /// signal/pressure/flowgenerator, while the apnea, hypopnea and None markers sit under
            /// respiratory/generator.
            /// </summary>
            public static readonly MarkerType CPAP = MarkerType.Parse("signal/pressure/flowgenerator/cpap");
            public static readonly MarkerType VPAP = MarkerType.Parse("signal/pressure/flowgenerator/vpap");
            public static readonly MarkerType ApneaUnknown = MarkerType.Parse("respiratory/generator/apneaunknown");
            public static readonly MarkerType ApneaOpen = MarkerType.Parse("respiratory/generator/apneaopen");
            public static readonly MarkerType ApneaClosed = MarkerType.Parse("respiratory/generator/apneaclosed");
            public static readonly MarkerType Hypopnea = MarkerType.Parse("respiratory/generator/hypopnea");
            /// <summary>
            /// None is an ordinary marker parsed from respiratory/generator/normal, not a null
            /// value, so it can be compared and selected like the others.
            /// </summary>
            public static readonly MarkerType None = MarkerType.Parse("respiratory/generator/normal");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Hypopnea
        {
            public Hypopnea() { }

            /// <summary>
            /// Default and Obstructive share respiratory/hypopnea, but Central parses
            /// respiratory/breath/limitation/hypopnea, which places it under Breath.Limitation's
            /// path instead.
            /// </summary>
            public static readonly MarkerType Default = MarkerType.Parse("respiratory/hypopnea");
            public static readonly MarkerType Obstructive = MarkerType.Parse("respiratory/hypopnea/obstructive");
            public static readonly MarkerType Central = MarkerType.Parse("respiratory/breath/limitation/hypopnea");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class LimbMovement
        {
            public LimbMovement() { }

            /// <summary>
            /// Default is physiological/limbmovement; Twitch and Periodic each add one segment to
            /// it.
            /// </summary>
            public static readonly MarkerType Default = MarkerType.Parse("physiological/limbmovement");
            public static readonly MarkerType Twitch = MarkerType.Parse("physiological/limbmovement/twitch");
            public static readonly MarkerType Periodic = MarkerType.Parse("physiological/limbmovement/periodic");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class LimbMovements
        {
            public LimbMovements() { }

            /// <summary>
            /// LimbMovements.Periodic, in the plural class, parses
            /// technician/state/link/limbmovements/periodic and is a separate marker from
            /// LimbMovement.Periodic.
            /// </summary>
            public static readonly MarkerType Periodic = MarkerType.Parse("technician/state/link/limbmovements/periodic");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class OxygenSaturation
        {
            public OxygenSaturation() { }

            /// <summary>
            /// OxygenSaturation and Oxygenation are separate classes with unrelated paths; Drop
            /// here is respiratory/oxygensat/drop.
            /// </summary>
            public static readonly MarkerType Drop = MarkerType.Parse("respiratory/oxygensat/drop");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Oxygenation
        {
            public Oxygenation() { }

            public static readonly MarkerType Rise = MarkerType.Parse("respiratory/rereox/rise");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class PTT
        {
            public PTT() { }

            /// <summary>
            /// C# forbids a member with its enclosing class's name, so a field here could not be
            /// called PTT.
            /// </summary>
            public static readonly MarkerType PTTDrop = MarkerType.Parse("pulse/activity/bump/ptt/drop");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Period
        {
            /// <summary>
            /// Inside FullTypes the simple name Period means this nested class, so code added there
            /// that needs the Period type used with Period.Relation must qualify it.
            /// </summary>
            public Period() { }

            /// <summary>
            /// Period markers are five start and stop pairs under technician, plus LightsOff and
            /// LightsOn, which pair as off and on.
            /// </summary>
            public static readonly MarkerType AnalysisStart = MarkerType.Parse("technician/analysis/start");
            public static readonly MarkerType AnalysisStop = MarkerType.Parse("technician/analysis/stop");
            public static readonly MarkerType LightsOff = MarkerType.Parse("technician/lights/off");
            public static readonly MarkerType LightsOn = MarkerType.Parse("technician/lights/on");
            public static readonly MarkerType PrePapStart = MarkerType.Parse("technician/prepap/start");
            public static readonly MarkerType PrePapStop = MarkerType.Parse("technician/prepap/stop");
            public static readonly MarkerType PapTitrationStart = MarkerType.Parse("technician/paptitration/start");
            public static readonly MarkerType PapTitrationStop = MarkerType.Parse("technician/paptitration/stop");
            public static readonly MarkerType OptimalPapStart = MarkerType.Parse("technician/optimalpap/start");
            public static readonly MarkerType OptimalPapStop = MarkerType.Parse("technician/optimalpap/stop");
            public static readonly MarkerType NapStart = MarkerType.Parse("technician/nap/start");
            public static readonly MarkerType NapStop = MarkerType.Parse("technician/nap/stop");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Position
        {
            public Position() { }

            /// <summary>
            /// Default is movement/position; the six fields below each add one segment to it.
            /// </summary>
            public static readonly MarkerType Default = MarkerType.Parse("movement/position");
            public static readonly MarkerType Supine = MarkerType.Parse("movement/position/supine");
            public static readonly MarkerType Prone = MarkerType.Parse("movement/position/prone");
            public static readonly MarkerType Left = MarkerType.Parse("movement/position/left");
            public static readonly MarkerType Right = MarkerType.Parse("movement/position/right");
            public static readonly MarkerType Upright = MarkerType.Parse("movement/position/upright");
            public static readonly MarkerType Unknown = MarkerType.Parse("movement/position/unknown");
            /// <summary>
            /// Static fields initialize in the order written, so NonSupine must stay below Prone,
            /// Left, Right and Unknown; moved above them it would read them while still null. Each
            /// marker is cast to Expression and joined with |; Supine, Upright and Default are not
            /// included.
            /// </summary>
            public static readonly Expression NonSupine = (Expression)Prone | (Expression)Left | (Expression)Right | (Expression)Unknown;
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class PulseWave
        {
            public PulseWave() { }

            /// <summary>
            /// Drop here is cardiac/pulse/wave-drop, unrelated to OxygenSaturation.Drop despite the
            /// shared field name.
            /// </summary>
            public static readonly MarkerType Drop = MarkerType.Parse("cardiac/pulse/wave-drop");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class RERA
        {
            public RERA() { }

            /// <summary>
            /// RERA paths sit under respiratory/arousal, not under Arousal's physiological/arousal;
            /// Suspected extends Default by one segment.
            /// </summary>
            public static readonly MarkerType Default = MarkerType.Parse("respiratory/arousal/rera");
            public static readonly MarkerType Suspected = MarkerType.Parse("respiratory/arousal/rera/suspected");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Signal
        {
            public Signal() { }

            /// <summary>
            /// Most Signal markers are one segment under signal, but Button parses
            /// technician/staging/button.
            /// </summary>
            public static readonly MarkerType Artifact = MarkerType.Parse("signal/artifact");
            public static readonly MarkerType Impedance = MarkerType.Parse("signal/impedance");
            public static readonly MarkerType LowQuality = MarkerType.Parse("signal/poorquality");
            public static readonly MarkerType Button = MarkerType.Parse("technician/staging/button");
            public static readonly MarkerType Invalid = MarkerType.Parse("signal/invalid");
            public static readonly MarkerType Elevated = MarkerType.Parse("signal/elevated");
            public static readonly MarkerType Theta = MarkerType.Parse("signal/theta");
            public static readonly MarkerType Baseline = MarkerType.Parse("signal/baseline");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Sleep
        {
            public Sleep() { }

            /// <summary>
            /// Wake is sleep/wake and ActiveWake extends it; State.Awake at sleep/wake/awake is
            /// another child of the same path, kept in a different class.
            /// </summary>
            public static readonly MarkerType Wake = MarkerType.Parse("sleep/wake");
            public static readonly MarkerType ActiveWake = MarkerType.Parse("sleep/wake/active");
            public static readonly MarkerType REM = MarkerType.Parse("sleep/rem");
            /// <summary>
            /// S1 to S4 and MT sit under sleep/nrem, while N1 to N3 sit under sleep/aasm, so the
            /// two staging sets are different markers.
            /// </summary>
            public static readonly MarkerType S1 = MarkerType.Parse("sleep/nrem/s1");
            public static readonly MarkerType S2 = MarkerType.Parse("sleep/nrem/s2");
            public static readonly MarkerType S3 = MarkerType.Parse("sleep/nrem/s3");
            public static readonly MarkerType S4 = MarkerType.Parse("sleep/nrem/s4");
            public static readonly MarkerType MT = MarkerType.Parse("sleep/nrem/mt");
            public static readonly MarkerType Paradoxical = MarkerType.Parse("sleep/paradoxical");
            /// <summary>
            /// SWS is the sleep/slowwave parent of SWS1 and SWS2 yet is declared after them; that
            /// order is harmless because none of these three fields reads another.
            /// </summary>
            public static readonly MarkerType SWS1 = MarkerType.Parse("sleep/slowwave/sws1");
            public static readonly MarkerType SWS2 = MarkerType.Parse("sleep/slowwave/sws2");
            public static readonly MarkerType SWS = MarkerType.Parse("sleep/slowwave");
            /// <summary>
            /// Sleep.Artifact is sleep/artifact, distinct from Signal.Artifact at signal/artifact.
            /// </summary>
            public static readonly MarkerType Artifact = MarkerType.Parse("sleep/artifact");
            public static readonly MarkerType N1 = MarkerType.Parse("sleep/aasm/n1");
            public static readonly MarkerType N2 = MarkerType.Parse("sleep/aasm/n2");
            public static readonly MarkerType N3 = MarkerType.Parse("sleep/aasm/n3");

            /// <summary>
            /// NREM joins the three sleep/aasm stages and the four sleep/nrem stages; MT, although
            /// under sleep/nrem, and the slow-wave markers are left out. It must stay below the
            /// fields it reads, since static fields initialize in written order.
            /// </summary>
            public static readonly Expression NREM = (Expression)N1 | (Expression)N2 | (Expression)N3 | (Expression)S1 | (Expression)S2 | (Expression)S3 | (Expression)S4;
            /// <summary>
            /// AllSleep reuses NREM, so it must follow it; it adds only REM, leaving out Wake,
            /// ActiveWake, MT, Paradoxical, the slow-wave markers and Artifact.
            /// </summary>
            public static readonly Expression AllSleep = (NREM | (Expression)REM);
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Snore
        {
            public Snore() { }

            /// <summary>
            /// Snore.Train is respiratory/snore/train, a sibling of the respiratory/snore/primary
            /// branch used by Breath.Snore.
            /// </summary>
            public static readonly MarkerType Train = MarkerType.Parse("respiratory/snore/train");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class SnoreBreath
        {
            public SnoreBreath() { }

            /// <summary>
            /// Inside SnoreBreath the name Breath means this field, hiding the FullTypes.Breath
            /// class for code in this class.
            /// </summary>
            public static readonly MarkerType Breath = MarkerType.Parse("respiratory/snorebreath");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Sounds
        {
            public Sounds() { }

            /// <summary>
            /// Both Sounds markers are one segment under sounds.
            /// </summary>
            public static readonly MarkerType TeethGrinding = MarkerType.Parse("sounds/teethgrinding");
            public static readonly MarkerType Cough = MarkerType.Parse("sounds/cough");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Spike
        {
            public Spike() { }

            /// <summary>
            /// Spike.Train is signal/spike/train, a child of SpikeSingle.Spike's signal/spike path.
            /// </summary>
            public static readonly MarkerType Train = MarkerType.Parse("signal/spike/train");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class SpikeSingle
        {
            public SpikeSingle() { }

            /// <summary>
            /// Inside SpikeSingle the name Spike means this field, not the Spike class; Positive
            /// and Negative extend its signal/spike path.
            /// </summary>
            public static readonly MarkerType Spike = MarkerType.Parse("signal/spike");
            public static readonly MarkerType Positive = MarkerType.Parse("signal/spike/positive");
            public static readonly MarkerType Negative = MarkerType.Parse("signal/spike/negative");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class State
        {
            public State() { }

            /// <summary>
            /// Awake lives under sleep/wake like Sleep.Wake, though it is kept in its own class.
            /// </summary>
            public static readonly MarkerType Awake = MarkerType.Parse("sleep/wake/awake");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Technician
        {
            public Technician() { }

            /// <summary>
            /// Most Technician markers sit under technician/state; BioCal parses
            /// technician/staging/trace and Rereference technician/filter/reref, so BioCal is a
            /// different path from BioCalibration.Default.
            /// </summary>
            public static readonly MarkerType OutOfRoom = MarkerType.Parse("technician/state/outofroom");
            public static readonly MarkerType IntoRoom = MarkerType.Parse("technician/state/inroom");
            public static readonly MarkerType TroubleShoot = MarkerType.Parse("technician/state/troubleshooting");
            /// <summary>
            /// Note shares the technician/state/link branch used by LimbMovements.Periodic.
            /// </summary>
            public static readonly MarkerType Note = MarkerType.Parse("technician/state/link/note");
            public static readonly MarkerType BioCal = MarkerType.Parse("technician/staging/trace");
            public static readonly MarkerType Rereference = MarkerType.Parse("technician/filter/reref");
        }

        /// <summary>
        ///   Generated class to include Period marker types
        /// </summary>
        public sealed class Ventilation
        {
            public Ventilation() { }

            /// <summary>
            /// Hypoventilation nests two levels under respiratory, at
            /// respiratory/hypoventilation/hypo.
            /// </summary>
            public static readonly MarkerType Hypoventilation = MarkerType.Parse("respiratory/hypoventilation/hypo");
        }
    }
}
