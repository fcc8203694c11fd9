/*
 * Names the scoring categories as TypeName values built from fixed strings.
 */
namespace Lorvitor.ComponentModel {

	class TypeConstraint {
	}

	public sealed class Types {
		/// <summary>
		/// The properties written with =&gt; build a new TypeName on every access. Apnea and
		/// Hypopnea, by contrast, are public static fields: they are created once, shared by every
		/// reader, and can be assigned.
		/// </summary>
		public static TypeName Activity => new TypeName("Activity");
		public static TypeName Arousal => new TypeName("Arousal");
		public static TypeName Arrhythmia => new TypeName("Arrhythmia");
		public static TypeName Apnea = new TypeName("Apnea");
		public static TypeName BioCalibration => new TypeName("BioCalibration");
		public static TypeName Breath => new TypeName("Breath");
		public static TypeName Breathing => new TypeName("Breathing");
		public static TypeName Bruxism => new TypeName("Bruxism");
		public static TypeName Flowgenerator => new TypeName("Flowgenerator");
		public static TypeName LimbMovement => new TypeName("LimbMovement");
		public static TypeName Hypopnea = new TypeName("Hypopnea");
		public static TypeName OxygenSaturation => new TypeName("OxygenSaturation");
		public static TypeName Period => new TypeName("Period");
		public static TypeName Position => new TypeName("Position");
		public static TypeName RERA => new TypeName("RERA");
		public static TypeName Signal => new TypeName("Signal");
		public static TypeName Sleep => new TypeName("Sleep");
		public static TypeName Snore => new TypeName("Snore");
		public static TypeName Technician => new TypeName("Technician");
		public static TypeName Ventilation => new TypeName("Ventilation");

	}
}
