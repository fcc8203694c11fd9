/*
 * Static helpers that turn enum values into display labels and back, rewrite specific localized
 * label texts for Spanish, French, German and Italian UI cultures, convert untyped values to a
 * field type, prefix paths for long-path access, and do small numeric and folder calculations.
 * FixTranslationText is the only public entry to the per-language tables: it strips colons and
 * outer whitespace, reads the current thread's UI culture, and hands the text to one private table
 * chosen by the culture name's prefix. TextToStatus and StatusToText compare against the same
 * resource strings, so changing one of those texts changes both directions at once. No method
 * keeps state between calls.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Lorvitor.ComponentModel.Resources;
using Lorvitor.ComponentModel.Status;

namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// General eclipsed definitions
    /// </summary>
    public sealed class Utilities
    {
        /// <summary>
        /// Converts gender enumeration to string, for future use in case of multilanguage support
        /// </summary>
        /// <returns>Gender string</returns>
        public static string GenderToString(GenderType gender)
        {
            // Any value other than Male or Female falls to the unknown label, including Unknown
            // itself and integers cast to GenderType that match no member.
            switch (gender)
            {
                case GenderType.Male:
                    return Strings.GenderMale;
                case GenderType.Female:
                    return Strings.GenderFemale;
                default:
                    return Strings.GenderUnknown;
            }
        }

        /// <summary>
        /// Converts gender string to Gender enumeration, fo future use in case of multilanguage support
        /// </summary>
        /// <returns>Gender enumeration</returns>
        public static GenderType StringToGender(string genderString)
        {
            // Null is mapped to Unknown here rather than throwing on the ToLower call below.
            if (genderString == null)
            {
                return GenderType.Unknown;
            }

            // Only the first character decides the result: "Male", "MALE" and "m" all give Male,
            // "female" gives Female, and "" or "x" give Unknown. The test is against the letters m
            // and f, not against the Strings texts that GenderToString returns, so a label read
            // back from the UI maps correctly only if it starts with one of those letters.
            String local = genderString.ToLower();

            if (local.StartsWith("m"))
            {
                return GenderType.Male;
            }

            if (local.StartsWith("f"))
            {
                return GenderType.Female;
            }

            return GenderType.Unknown;
        }

        /// <summary>
        /// Converts current time to epoch number based on start time
        /// </summary>
        /// <param name="currentime">Current time</param>
        /// <param name="startTime">Start time</param>
        /// <param name="epochDuration">Epoch duration</param>
        /// <returns>Epoch number</returns>
        public static int CalculateEpochNumber(DateTime currentime, DateTime startTime, TimeSpan epochDuration)
        {

            // Elapsed seconds are divided by the epoch length and rounded up. With a 30 s epoch,
            // 75 s elapsed gives 2.5, then 3; exactly 60 s gives 2; a current time equal to the
            // start gives 0; 45 s before the start gives -1.5, then -1. The epoch duration must be
            // nonzero, since a zero divisor makes the quotient infinite or NaN before the int
            // cast.
            return (int)Math.Ceiling((currentime - startTime).TotalSeconds / epochDuration.TotalSeconds);
        }

        /// <summary>
        /// Labels come from two resource classes, Strings and CommonStrings.Strings, and several
        /// types share one label: StreamingStarted and RecordingStarted give the same text, as do
        /// StreamingStopped, RecordingStopped and LowDiskspaceStop, as do Button and
        /// RecButtonPressed, and as do OximeterBatteryLow and OximeterBatteryCritical. A label
        /// therefore cannot be mapped back to a single event type. Types not listed return an empty
        /// string, not null.
        /// </summary>
        public static string GetDeviceEventTypeLabel(DeviceEventType type)
        {
            switch (type)
            {
                case DeviceEventType.Log:
                    return Strings.Log;
                case DeviceEventType.Button:
                    return CommonStrings.Strings.Button;
                case DeviceEventType.StreamingStarted:
                    return Strings.RecordingStarted;
                case DeviceEventType.StreamingStopped:
                    return Strings.RecordingStopped;
                case DeviceEventType.ManualStart:
                    return Strings.UserStarting;
                case DeviceEventType.AutoStart:
                    return Strings.SchedulerStart;
                case DeviceEventType.DeviceRestart:
                    return Strings.DeviceRestarting;
                case DeviceEventType.RecordingStarted:
                    return Strings.RecordingStarted;
                case DeviceEventType.StopAbruptly:
                    return CommonStrings.Strings.Recording_stopped_abruptly;
                case DeviceEventType.RecordingStopped:
                    return Strings.RecordingStopped;
                case DeviceEventType.ManualStop:
                    return Strings.UserStopping;
                case DeviceEventType.AutoStop:
                    return Strings.SchedulerStop;
                case DeviceEventType.BatteryStop:
                    return Strings.LowBattery;
                case DeviceEventType.LowDiskspaceStop:
                    return Strings.RecordingStopped;
                case DeviceEventType.BatteryStatus:
                    return CommonStrings.Strings.BatteryStatus;
                case DeviceEventType.DisplayTurnedOn:
                    return Strings.DisplayTurnedOn;
                case DeviceEventType.DisplayTurnedOff:
                    return Strings.DisplayTurnedOff;
                case DeviceEventType.ScheduledRecordingDuration:
                    return Strings.Scheduled_recording_duration;
                case DeviceEventType.RecButtonPressed:
                    return CommonStrings.Strings.Button;
                case DeviceEventType.ThoraxOff:
                    return Strings.ThoraxOff;
                case DeviceEventType.ThoraxOn:
                    return Strings.Thorax_On;
                case DeviceEventType.AbdomenOff:
                    return Strings.AbomenOff;
                case DeviceEventType.AbdomenOn:
                    return Strings.Abdomen_On;
                case DeviceEventType.OximeterProbeNotOnFinger:
                    return Strings.OximeterProbeNotOnFinger;
                case DeviceEventType.OximeterSensorFault:
                    return CommonStrings.Strings.Oximeter_Sensor_Fault;
                case DeviceEventType.OximeterDeviceOff:
                    return Strings.OximeterDeviceOff;
                case DeviceEventType.OximeterDeviceOn:
                    return Strings.OximeterDeviceOn;
                case DeviceEventType.OximeterBatteryLow:
                    return Strings.OximeterBatteryLow;
                case DeviceEventType.OximeterBatteryCritical:
                    return Strings.OximeterBatteryLow;
                case DeviceEventType.Etco2DeviceOff:
                    return Strings.Etco2DeviceTurnedOff;
                case DeviceEventType.Etco2DeviceOn:
                    return Strings.Etco2DeviceTurnedOn;
                case DeviceEventType.OximeterUnstable:
                    return Strings.Oximeter_Unstable;
                case DeviceEventType.Etco2TrapFull:
                    return Strings.EtCO2_Device_Trap_Full;
                case DeviceEventType.Etco2Occlusion:
                    return Strings.EtCO2_Device_Occlusion;
                case DeviceEventType.Etco2BatteryLow:
                    return Strings.EtCO2_Device_Battery_Low;
                case DeviceEventType.DeviceConnected:
                    return CommonStrings.Strings.DeviceConnected;
                case DeviceEventType.DeviceDisconnected:
                    return CommonStrings.Strings.DeviceDisconnected;
                case DeviceEventType.SppDeviceOn:
                        return Strings.SPP_Device_Turned_On;
                case DeviceEventType.SppDeviceOff:
                        return Strings.SPP_Device_Turned_Off;
                case DeviceEventType.CalibrationStarted:
                        return CommonStrings.Strings.StartCalibration;
                case DeviceEventType.CalibrationEnded:
                        return CommonStrings.Strings.StopCalibration;
                case DeviceEventType.ImpedanceCheckStarted:
                        return Strings.Impedance_Check_Started;
                case DeviceEventType.ImpedanceCheckEnded:
                        return Strings.Impedance_Check_Ended;
                case DeviceEventType.ImpedanceValue:
                        return CommonStrings.Strings.Impedance;
                default: return string.Empty;
            }
        }

		/// <summary>
		/// Temporary helper to convert pending tasks to friendlier names for PMP.
		/// </summary>
        public static string PendingTaskToText(string task)
        {
            // Matching is exact and case-sensitive against four fixed English names, and the
            // replacements are fixed English text rather than resources. Anything else, null
            // included, is returned unchanged, so "review" stays "review" while "Review" becomes
            // "Review Study".
            switch (task)
            {
                case "None":
                    return "None";
                case "Review":
                    return "Review Study";
                case "Score":
                    return "Score Study";
                case "Interpret":
                    return "Interpret Study";
                default:
                    return task;
            }
        }

        /// <summary>
        /// The localized status texts are tested first and the first equal one wins. Text that
        /// matches none falls through to an enum-name parse, which accepts StatusToText's output
        /// for statuses without a resource label. Null text matches none of the comparisons and
        /// ends in the parse.
        /// </summary>
        public static RecordingStatus TextToStatus(string text)
        {
            if (text == Strings.RecordingStatusNew)
            {
                return RecordingStatus.RecordingIsNew;
            }

            if (text == Strings.RecordingStatusInvalid)
            {
                return RecordingStatus.RecordingIsInvalid;
            }

            if (text == Strings.RecordingStatusScored)
            {
                return RecordingStatus.RecordingIsScored;
            }
            else if (text == Strings.RecordingStatusReviewed)
            {
                return RecordingStatus.RecordingIsReviewed;
            }
            
            if (text == CommonStrings.Strings.Interpreted)
            {
                return RecordingStatus.RecordingIsInterpreted;
            }

            if (text == Strings.RecordingStatusDone)
            {
                return RecordingStatus.RecordingIsDone;
            }

            // The parse result is ignored. Member names such as "RecordingIsDone" and numeric
            // strings are accepted case-sensitively, and a numeric string parses even when no
            // member has that value. On failure, null included, status keeps
            // default(RecordingStatus), the member whose value is 0.
            Enum.TryParse(text, out RecordingStatus status);
            return status;
        }

        /// <summary>
        /// Six statuses map to resource texts, and every other value is written as its enum name.
        /// Because TextToStatus parses enum names, a named status round-trips through both methods
        /// as long as the six resource texts differ from each other and from the enum member names.
        /// </summary>
        public static string StatusToText(RecordingStatus status)
        {
            switch (status)
            {
                case RecordingStatus.RecordingIsNew:
                    return Strings.RecordingStatusNew;

                case RecordingStatus.RecordingIsInvalid:
                    return Strings.RecordingStatusInvalid;

                case RecordingStatus.RecordingIsScored:
                    return Strings.RecordingStatusScored;

                case RecordingStatus.RecordingIsReviewed:
                    return Strings.RecordingStatusReviewed;

                case RecordingStatus.RecordingIsInterpreted:
                    return CommonStrings.Strings.Interpreted;

                case RecordingStatus.RecordingIsDone:
                    return Strings.RecordingStatusDone;

                default:
                    return status.ToString();
            }
        }

        /// <summary>
        /// The caller has already removed colons and trimmed the text. The checks run in order.
        /// Most branches return at once, so the first match wins. Branches that only reassign txt
        /// (such as "Apnea", "O2 minimum (%)", "Analysis Settings" or "Hauteur") let the rewritten
        /// text continue through the later checks and reach the final Indice replacement.
        /// </summary>
        private static string FixFrenchTranslationText(string inputTxt)
        {
            string txt = inputTxt;
            // Both phrases are replaced wherever they occur, not only at the start. For example,
            // "Durée de pulsation totale" becomes "Durée totale", and that text continues down the
            // chain.
            if (txt.StartsWith("Durée de pulsation") || txt.StartsWith("Durée des pulsations"))
            {
                txt = txt.Replace("Durée de pulsation", "Durée");
                txt = txt.Replace("Durée des pulsations", "Durée");
            }

            //AS-3250
            if (txt.Contains("Durée Non Allongé"))
            {
                return "Durée autre position";
            }

            //AS-3251
            if (txt == "Rythme cardiaque le plus faible")
            {
                return "Rythme cardiaque le plus bas";
            }

            //AS-3708
            if (txt.Contains("Rythme cardiaque (bpm)"))
            {
                // This and the other Contains checks discard everything around the matched phrase.
                // Any text that contains "Rythme cardiaque (bpm)" collapses to one fixed label.
                return "Fréquence Cardiaque (bmp)";
            }

            //AS-3708
            if (txt.Contains("Histogramme du rythme cardiaque"))
            {
                return "Histogramme Fréquence Cardiaque";
            }

            //AS-3712
            if (txt == "Durée de l'apnée/Hypopnée (sec)")
            {
                return "Durée des Apnées/Hypopnées";
            }

            //AS-3716
            if (txt == "Nombre d'événements")
            {
                return "Nbre Evènements";
            }
            //AS-3719
            if (txt == "Décompte apnée/hypopnée")
            {
                return "Nombre Apnées/Hypopnées";
            }
            //AS-3720
            if (txt == "Décompte(#)")
            {
                return "Nombre (#)";
            }

            //AS-3713
            if (txt == "Apnea")
            {
                // This is reassigned rather than returned, so "Apnea" continues as "Apnées"
                // through the later checks.
                txt = "Apnées";
            }
            if (txt == "Hypopnea")
            {
                txt = "Hypopnées";
            }

            //AS-3714
            if (txt == "Apnea/Hypopnea Duration (sec)")
            {
                txt = "Durée des Apnées/Hypopnées (sec)";
            }

            //AS-3750
            if (txt == "O2 minimum (%)")
            {
                txt = "SpO2 minimum (%)";
            }

            //AS-3754
            if (txt == "O2 de base (%)")
            {
                txt = "SpO2 de base(%)";
            }

            //3757
            if (txt.StartsWith("Durée (min) inférieure à 90%"))
            {
                // This is a prefix match, so any suffix after "90%" is dropped and all such texts
                // get the same short label.
                txt = "Durée (min) sous 90%";
            }

            //3760
            if (txt == "Moyenne faible O2 < 90%")
            {
                txt = "Moyenne SpO2 < 90%";
            }

            //AS-3760
            if (txt == "Moyenne faible O2 (%)")
            {
                txt = "Moyenne SpO2 basse (%)";
            }

            // 3813
            if (txt == "Artifactuel (%)")
            {
                txt = "Artéfacts (%)";
            }

            // 3840
            if (txt == "Événement le plus long (sec)")
            {
                return "Le plus long (Sec)";
            }

            // AS-3821
            if (txt == "SpO2 Histogram")
            {
                return "Histogramme SpO2";
            }

            // AS-3821
            if (txt == "Cumulative SpO2 Histogram")
            {
                return "Histogramme cumulatif SpO2";
            }

            // AS-3821
            if (txt == "Heart Rate Histogram")
            {
                return "Histogramme Fréquence Cardiaque";
            }

            // AS-3821
            if (txt == "EtCO2 Histogram")
            {
                return "Histogramme EtCO2";
            }

            // 3821
            if (txt == "Heart Rate (bpm)")
            {
                return "Fréquence Cardiaque (bpm)";
            }

            // 3828
            if (txt == "Désat. la plus longuet (%)")
            {
                return "Désat. la plus longue (%)";
            }

            // 3829
            if (txt == "Désat (s) la/les plus longue(s)")
            {
                return "Désat. la plus longue (Sec)";
            }

            // Equality is case-sensitive, so "Supin" and "supine" each need their own check, and
            // other spellings pass through unchanged.
            if (txt == "Supin")
            {
                return "Sur le dos";
            }

            if (txt == "supine")
            {
                return "Sur le dos";
            }

            // Case selects different outputs here: "compter" becomes "nombre", while "Compter"
            // becomes "Apnées/Hypopnées" in the next check.
            if (txt == "compter")
            {
                return "nombre";
            }

            if (txt == "Compter")
            {
                return "Apnées/Hypopnées";
            }

            if (txt == "Époques")
            {
                return "Episodes";
            }

            //AS-3725
            if (txt == "Heure où le lit a été quitté")
            {
                return "Levé à";
            }

            //AS-3729
            if (txt == "Heure de couchage")
            {
                return "Couché à";
            }

            //3743
            if (txt == "Recorded at")
            {
                return "Examen du";
            }

            //3743
            if (txt == "starting at")
            {
                return "Début à";
            }

            //3747
            if (txt == "Analysis Settings")
            {
                // The result keeps going down the chain instead of returning. The later checks
                // leave "Configs Analyse" as it is, so it comes out unchanged.
                txt = "Configs Analyse";
            }

            //3756
            if (txt == "Est. Efficacité du Sommeil")
            {
                return "Efficacité sommeil";
            }

            //3758
            if (txt == "Poor")
            {
                return "Médiocre";
            }


            // 3950
            if (txt == "Désat. la plus longue (%)")
            {
                return "Désat. la plus longue (%)";
            }

            // 3331
            if (txt == "Données horaires invalides")
            {
                return "Durée données Invalides";
            }

            // 3331
            if (txt == "Heure activité")
            {
                return "Durée Activité";
            }

            // 3331
            if (txt == "Temps debout")
            {
                return "Durée debout";
            }

            // 3331
            if (txt == "Durée Allongé")
            {
                return "Durée sur le dos";
            }

            // 3826 3838
            if (txt == "Durée sur le côté ou ventre")
            {
                return "Durée autre position";
            }

            // 3826
            if (txt == "Est. Efficacité du Sommeil")
            {
                return "Efficacité sommeil";
            }

            // AS-3726
            if (txt == "allongé")
            {
                return "Sur le dos";
            }

            // excessive text
            if (txt.Contains("Pulse time"))
            {
                // Only the phrase itself is replaced and the rest of the text is kept, e.g. "Pulse
                // time SpO2" becomes "Durée SpO2".
                return txt.Replace("Pulse time", "Durée");
            }

            // 3748, 3797
            if (txt.Contains("Coeur/Pulsations"))
            {
                return "F.C./ Pouls";
            }
            // AS-3768
            if (txt == "Pulsation la plus faible")
            {
                return "Minimum";
            }

            // AS-3780
            if (txt.Contains("SpO2 time"))
            {
                // The longer phrase is replaced first. Otherwise "Durée SpO2 time" would first
                // become "Durée Durée SpO2" through the shorter replacement.
                txt = txt.Replace("Durée SpO2 time", "Durée SpO2");
                txt = txt.Replace("SpO2 time", "Durée SpO2");
            }

            // AS-3764
            if (txt == "Central/Mixe")
            {
                return "Centrales/Mixtes";
            }

            // AS-3718
            if (txt == "Nombre de respirations")
            {
                return "Nombre d'évènements";
            }

            // AS-3725
            if (txt == "Temps d'enregistrement")
            {
                return "Début d'enregistrement";
            }

            // AS-3729
            if (txt == "Durée hors du lit")
            {
                return "Levé à";
            }

            // AS-3746
            if (txt == "Aperçu Respiration")
            {
                return "Aperçu des évènements";
            }

            // AS-3720
            if (txt == "Durée dans le lit")
            {
                return "Couché à";
            }

            // AS-3884
            if (txt == "Hauteur")
            {
                // This is reassigned rather than returned, so "Taille" still passes through the
                // checks below and comes out unchanged.
                txt = "Taille";
            }

            // AS-3950
            if (txt == "Recorded at")
            {
                return "Examen du";
            }

            // AS-3788
            if (txt == "starting at")
            {
                return "Début à";
            }

            // AS-3791
            if (txt == "Ronflements")
            {
                return "Ronfl.";
            }

            // AS-3728
            if (txt == "Allongé sur le dos")
            {
                return "Sur le dos";
            }

            // AS-3787
            if (txt == "Taux de pulsation moyen (bpm)")
            {
                return "Pouls moyen (bpm)";
            }

            // AS-3789
            if (txt == "Pulsations les plus élevées")
            {
                return "Maximum";
            }

            // AS-3790
            if (txt == "Pulsations les plus élevées (bpm)")
            {
                return "Pouls le plus élevé (bpm)";
            }

            // AS-3884
            if (txt == "Prostré")
            {
                return "Sur le ventre";
            }

            // AS-3733
            if (txt == "Gauche")
            {
                return "Côté Gauche";
            }

            // AS-3734
            if (txt == "Latérale" || txt == "Latérale Droite")
            {
                return "Côté Droit";
            }

            // AS-4051
            if (txt == "Taux de pulsation moyen")
            {
                return "Pouls moyen";
            }

            // AS-4051
            if (txt == "Pulsations les plus élevées")
            {
                return "Maximum";
            }

            // AS-4051
            if (txt == "Apnea/Hypopnea Count")
            {
                return "Nombre Apnées/Hypopnées";
            }

            // AS-3763
            if (txt == "Obstructif")
            {
                return "Obstructives";
            }

            // AS-3765
            if (txt == "Mixe")
            {
                return "Mixtes";
            }

            // AS-3768
            if (txt == "Central")
            {
                return "Centrales";
            }

            // AS-3767
            if (txt == "Hypopnée")
            {
                return "Hypopnées";
            }

            // AS-3791
            if (txt.StartsWith("Indice de ronflement"))
            {
                return "Index Ronfl.";
            }

            // AS-3930
            if (txt == "Valeur")
            {
                return "Durée";
            }

            // AS-3836
            if (txt == "Apnée centrale ou mélangée la plus longue")
            {
                return "Apnée Centr. ou Mixte la plus longue";
            }

            // AS-3838
            if (txt == "SpO2 le plus faible")
            {
                return "SpO2 la plus faible";
            }

            // AS-3838
            if (txt == "Désaturation la plus faible")
            {
                return "Plus grande désaturation";
            }

            // AS-3728
            if (txt == "allongé")
            {
                return "Sur le dos";
            }

            // AS-3764
            if (txt == "Central/Mixe")
            {
                return "Centrales/Mixtes";
            }

            // AS-3831
            if (txt == "Nombre de respirations")
            {
                return "Nombre d'évènements";
            }

            // AS-3835
            if (txt == "Tous")
            {
                return "Toutes";
            }

            // AS-3838
            if (txt == "Respiration")
            {
                return "Evènements";
            }

            // AS-3831
            if (txt == "Nombre")
            {
                return "Nbre";
            }

            // AS-3938
            if (txt == "Plus court [s]")
            {
                return "Plus courte (S)";
            }

            // AS-3938
            if (txt == "Plus long [s]")
            {
                return "Plus lounge (S)";
            }

            // AS-3727
            if (txt == "- Allongé")
            {
                return "- Sur le Dos";
            }

            // AS-3727
            if (txt == "- Allongé sur le ventre")
            {
                return "- Sur le Ventre";
            }

            // AS-3727
            if (txt == "- Gauche")
            {
                return "- Côté Gauche";
            }

            // AS-3727
            if (txt == "- Droite")
            {
                return "- Côté Droit";
            }

            // AS-3715
            if (txt == "Date de naissance")
            {
                return "Né(e) le";
            }
            if (txt == "Répartition des épisodes d'apnée/d'hypopnée")
            {
                return "Répartition Apnées/Hypopnées";
            }

            if (txt == "O2 de base (%)")
            {
                return "SpO2 de Base (%)";
            }

            // 4234
            if (txt == "Pulsation moyenne")
            {
                return "Pouls moyen SD";
            }

            if (txt == "Age")
            {
                return "Âge";
            }

            // Only texts that get this far are affected, that is, texts that were unmatched or
            // only reassigned. "Indices" is replaced before "Indice" so that the plural becomes
            // "Index" and not "Indexs". For example, "Indices de désaturation" becomes "Index de
            // désaturation".
            txt = txt.Replace("Indices", "Index");
            txt = txt.Replace("Indice", "Index");
            
            return txt;
        }

        /// <summary>
        /// Exact, case-sensitive matches only, with each match returned at once. "N/D" yields an
        /// empty string, so the caller gets "" even though its input was not empty. Some entries
        /// return text equal to their input, which leaves that text unchanged.
        /// </summary>
        private static string FixSpanishTranslationText(string inputText)
        {
            string txt = inputText;

            // AS-3228
            if (txt == "¡Excelente!")
            {
                return "Excelente";
            }

            // AS-3222
            if (txt == "N/D")
            {
                return "";
            }

            // AS-3881
            if (txt == "Número de ID")
            {
                return "ID";
            }

            // 3877
            if (txt == "Medición de actividad")
            {
                return "Medición de actividad";
            }

            // 3748
            if (txt == "Fecha de nacimiento")
            {
                return "Fecha de nacimiento";
            }

            // 3797
            if (txt == "Distribución de eventos de Apnea / Hipopnea")
            {
                return "Distribución Apnea / Hipopnea";
            }

            // 4030
            if (txt == "Age")
            {
                return "Edad";
            }

            // 4111
            if (txt == "Tiempo boca abajo")
            {
                return "Tiempo boca arriba";
            }
            return txt;
        }

        /// <summary>
        /// Every branch returns immediately, so only one rewrite ever applies. The label name only
        /// matters where the same text needs different wording on a particular control. Those
        /// label-specific checks must stay above the general check for the same text, or the
        /// general one would win.
        /// </summary>
        private static string FixGermanTranslationText(string inputText, string labelName)
        {
            string txt = inputText;

            // 3747
            if (txt == "Analysis Settings")
            {
                return "Analysis Einstellungen";
            }

            // 3746
            if (txt == "Oximetriebericht")
            {
                return "Oximetrie Report";
            }

            // 3743
            if (txt == "Fall aufgenommen auf")
            {
                return "Aufgezeichnet am";
            }

            // AS-3753
            if (txt == "Gesamtereignisse" && labelName == "label72")
            {
                // "Gesamtereignisse" becomes "Entsättigungen" only on the control named label72.
                // On any other label the next check turns it into "Gesamtzahl".
                return "Entsättigungen";
            }

            if (txt == "Gesamtereignisse")
            {
                return "Gesamtzahl";
            }

            // AS-3997
            if (txt == "Zeit der Ereignisse")
            {
                return "Gesamtzeit (min)";
            }

            if (txt == "Zeit der Ereignisse (min)")
            {
                return "Gesamtzeit (min)";
            }

            // AS-3757
            if (txt == "Durchschn. Ereignisdauer (s)")
            {
                return "Durchschn. Dauer (s)";
            }

            // This catches any remaining text that contains "Durchschn." (with the dot) and
            // replaces the whole text with one fixed label. It does not match "Durchschnittliche",
            // which is handled further down.
            if (txt.Contains("Durchschn."))
            {
                return "Durchschn. Dauer (s)";
            }

            // 3717
            if (txt == "Index (#/hr)")
            {
                return "Index (1/h)";
            }

            // 3813
            if (txt == "Artefaktisch (%)")
            {
                return "Artefakt (%)";
            }

            // 3756
            if (txt == "Anp.index (#/hr)")
            {
                return "Korr. Index (1/hr)";
            }

            // AS-3760
            if (txt == "Längstes Ereignis")
            {
                return "Längstes Ereignis (s)";
            }

            // AS-3760
            if (txt == "Längstes Ereignis (sek.)")
            {
                return "Längstes Ereignis (s)";
            }

            // AS-3750
            if (txt == "Mindest-O2 (%)")
            {
                return "Minimal-O2 (%)";
            }

            // AS-3815
            if (txt == "Diagrammübersicht")
            {
                return "Grafische Zusammenfassung";
            }

            // AS-3815
            if (txt == "Oximetrie - Ereignisverteilung")
            {
                return "SpO2 – Verteilung";
            }

            // AS-3816
            if (txt == "AS Pro Oximetry Report")
            {
                return "AS Pro Oximetrie Report";
            }

            // AS-3814
            if (txt == "Atmungsbericht")
            {
                return "Respiratorischer Report";
            }

            // AS-3814
            if (txt == "Apnoe / Hypnoe Zusammenfassung")
            {
                return "Apnoe/Hypnoe Report";
            }

            // AS-3814
            if (txt == "Apnoe / Hypopnoe Ereignisverteilung")
            {
                return "Verteilung Apnoe/Hypopnoe Dauer";
            }

            // AS-3754
            if (txt.Contains("Supine"))
            {
                // A substring test, so any text containing the English word "Supine" collapses to
                // "- Rücken", whatever else it holds.
                return "- Rücken";
            }

            // AS-3754
            if (txt.Contains("-Bauchlage"))
            {
                return "- Bauchlage";
            }

            // AS-3754
            if (txt == "-Linke Seitenlage")
            {
                return "- Links";
            }

            // AS-3754
            if (txt == "-Rechte Seitenlage")
            {
                return "- Rechts";
            }

            // AS-3754
            if (txt.StartsWith("-Rückenlage"))
            {
                return "- Rücken";
            }

            // AS-3770
            if (txt == "Längstes Ereignis")
            {
                return "Längstes Ereignis (s)";
            }

            // A suffix test: any text ending in "Entsättigungen." (with the trailing dot) is
            // shortened to the single abbreviation.
            if (txt.EndsWith("Entsättigungen."))
            {
                return "Entsätt.";
            }

            // AS-3791
            if (txt == "Schnarchen")
            {
                return "Schnarchen";
            }

            // AS-3724
            if (txt == "Erwachen")
            {
                return "Aufwacher";
            }

            // AS-3725
            if (txt == "Aufzeichnungszeit")
            {
                return "Aufzeichnungsbeginn";
            }

            // AS-3729
            if (txt == "Zeit Im-Bett")
            {
                return "Zeit im Bett";
            }

            // AS-3718
            if (txt == "Respiratorischer Zählimpuls")
            {
                return "Respiratorische Ereignisse";
            }

            // AS-3718
            if (txt == "Apnoe")
            {
                return "Apnoen";
            }

            // AS-3730
            if (txt == "Zentral/gemischt")
            {
                return "zentral/gemischt";
            }

            // AS-3718
            if (txt == "Hypopnoet")
            {
                return "Hypopnoen";
            }

            // 3744
            if (txt == "Zeit in der Rückenlage")
            {
                return "Zeit in Rückenlage";
            }

            // 3744
            if (txt == "Zeit in der Nicht-Rückenlage")
            {
                return "Zeit in Nicht-Rückenlage";
            }

            if (txt == "Zeit der Aktivität")
            {
                return "Zeit mit Aktivität";
            }

            if (txt == "Ungültige Datenzeit")
            {
                return "Ungültige Daten";
            }

            // AS-3718
            if (txt == "Apnoe und Hypopnoe")
            {
                return "Apnoen und Hypopnoen";
            }

            if (txt == "Hypnoe")
            {
                return "Hypopnoen";
            }

            // AS-3720
            if (txt == "Längste gemischte oder zentrale Apnoe")
            {
                return "Längste gemischte/zentrale Apnoe";
            }

            if (txt.Contains("Aktivitätensignal"))
            {
                // This and the following Replace branches keep the surrounding sentence. Because
                // each branch returns, a text containing two of these phrases gets only the first
                // matching replacement.
                return txt.Replace("Aktivitätensignal", "Aktivitätssignal");
            }

            // AS-3720
            if (txt.Contains("im RIP Fluss Signal zwischen"))
            {
                return txt.Replace("im RIP Fluss Signal zwischen", "im RIP Fluss Signal auftritt und zwischen");
            }

            if (txt.Contains("Sekunden auftritt"))
            {
                return txt.Replace("Sekunden auftritt", "Sekunden andauert");
            }

            // AS-3725
            if (txt.Contains("ermitteln"))
            {
                return txt.Replace("ermitteln", "ermittelt");
            }

            if (txt == "Durchschnittliche geringes O2 (%)")
            {
                // This exact text is handled before the general "Durchschnittliche" prefix rule
                // below, so it gets its own abbreviation instead of the generic one.
                return "Durchschn. min. O2 (%)"; 
            }

            if (txt.Contains("Durchschnittlich geringes O2 < 90%"))
            {
                return "Durchschn. min. O2 < 90%";
            }

            // AS-3725
            if (txt == "AS Pro Summary Report")
            {
                return "AS Pro Übersicht Report";
            }

            if (txt == "Schlafeintritt (min.)")
            {
                return "Schlafbeginn nach (min.)";
            }

            if (txt == "Messung der Aktivität")
            {
                return "Aktivitätsmessung";
            }

            if (txt == "Zusammenfassender Bericht" && labelName == "label14")
            {
                // As with label72 above, the control name picks the shorter "Zusammenfassung"
                // wording, and this check must come before the general one for the same text.
                return "Zusammenfassung";
            }

            if (txt == "Zusammenfassender Bericht")
            {
                return "Übersicht Report";
            }

            if (txt == "Age")
            {
                return "Alter";
            }

            if (txt.StartsWith("Durchschnittliche"))
            {
                // Only the leading word is abbreviated and the rest is kept, e.g.
                // "Durchschnittliche Dauer" becomes "Durchschn. Dauer".
                return txt.Replace("Durchschnittliche", "Durchschn.");
            }

            if (txt == "Entsättigungszählung")
            {
                return "Entsättigungen";
            }

            // AS-4863
            if (txt == "supine")
            {
                return "Rückenlage";
            }

            // AS-5328
            if (txt.StartsWith("Sind Sie sicher, dass Sie diese"))
            {
                // A prefix match, so every confirmation text starting this way is replaced by the
                // one fixed sentence.
                return "Sind Sie sicher, dass Sie diese Aufzeichnung zurücksetzen möchten? Alle vorherigen Änderungen gehen verloren und sie wird auf die Rohdaten zurückgesetzt.";
            }

            // AS-5334
            if (txt == "Speicherort archivieren")
            {
                return "Speicherort ist Archiv";
            }

            // AS-5335
            if (txt == "Browsen")
            {
                return "Suchen";
            }

            // AS-5338
            if (txt == "Die Aufzeichnung wird für die Navigation und Schlafphasenbewertung in Zeiträume unterteilt. Die Zeitraumdauer schwankt zwischen 2 und 300 Sekunden.")
            {
                return "Die Aufzeichnung wird für die Navigation und Schlafphasenbewertung in Zeiträume unterteilt. Die Zeitraumdauer ist einstellbar zwischen 2 und 300 Sekunden.";
            }

            // ar-11
            if (txt == "Integralarbeitsblatt schließen")
            {
                return "Schaltfläche schließen einblenden";
            }

            if (txt == "Integral Schließen-Schaltfläche")
            {
                return "Schaltfläche schließen";
            }

            if (txt.Trim() == "Wählen Sie das Einheitensystem für die Angabe von Höhe und Gewicht.")
            {
                return "Wählen Sie das Einheitensystem für die Angabe von Größe und Gewicht.";
            }

            if( txt == "Initialien:")
            {
                return "Initialen:";
            }

            if( txt == "Neue Aufzeichnungen werden in den unten bezeichneten Speicherort geladen.")
            {
                return "Neue Aufzeichnungen werden im folgenden Ordner gespeichert.";
            }

            if( txt.StartsWith("Tastenkürzel bewerten"))
            {
                return "Tastenkürzel für Auswertung";
            }
           
            if( txt == "Anpassen Skalieren aller Signale")
            {
                return "Alle Signale anpassen & skalieren";
            }

            if(txt == "Wählen Sie die zu exportierenden Elemente durch Anklicken und drücken Sie anschließend auf die Schaltfläche Export.")
            {
                return "Wählen Sie die zu exportierenden Elemente aus und klicken Sie anschließend auf die Schaltfläche Export.";
            }

            if(txt == "Zu importierende Elemente zunächst durch das Laden einer Datenbankdatei auswählen, die zu importierenden Elemente anwählen und dann auf die Schaltfläche Import drücken.")
            {
                return "Laden Sie zunächst eine Datenbankdatei mit den zu importierendenElementen. Danach wählen Sie die zu importierenden Elemente in der Liste aus und klicken anschließend auf Import.";
            }

            if(txt == "Veränderung") 
            {
                return "ändern";
            }

            if(txt =="Minimaler PTT")
            {
                return "Minimale PTT";
            }
            
            if(txt == "Maximaler PTT")
            {
                return "Maximale PTT";
            }

            if( txt == "T3-Installationshinweise ansehen/drucken")
            {
                return "T3-Anschlußhinweise ansehen/drucken";
            }

            if(txt == "Wertebereich")
            {
                return "Größenordnung";
            }
            
            if(txt == "Automatischer Wertebereich")
            {
                return "Automatische Größenordnung";
            }

            if(txt == "Koordinatenkreuz zeichnen")
            {
                return "Achsenkreuz zeichnen";
            }

            return txt;
        }

        /// <summary>
        /// Two exact, case-sensitive matches. Any other text is returned unchanged.
        /// </summary>
        private static string FixItalianTranslationText(string inputText)
        {
            string txt = inputText;

            // 4030
            if (txt == "Age")
            {
                return "Età";
            }

            // AS-4863
            if (txt == "supine")
            {
                return "supino";
            }

            return txt;
        }

        /// <summary>
        /// Temporary helper to fix mis-translation
        /// </summary>
        public static string FixTranslationText(string txt, string labelName)
        {
            // Null and empty are returned as they came, before any culture lookup. Whitespace-only
            // text is not caught here and comes back as "" after trimming.
            if (string.IsNullOrEmpty(txt))
            {
                return txt;
            }


            // AS-3713
            // AS-3897
            string cleanText = txt.Replace(":", "").Trim();

            // The caller always receives the stripped text, even when no language table applies.
            // Every colon is removed, not just a trailing one: under an English UI, "Time: 10:30 "
            // comes back as "Time 1030". Stripping first lets the tables match "Age:" as "Age".
            string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            // The match is on the culture name's prefix, so "fr-FR", "fr-CA" and the neutral "fr"
            // all use the French table. The invariant culture, with an empty name, matches none
            // and gets no language rewrite.
            if (cultureName.StartsWith("es"))
            {
                cleanText = FixSpanishTranslationText(cleanText);
            }
            else if (cultureName.StartsWith("fr"))
            {
                cleanText = FixFrenchTranslationText(cleanText);
            }
            else if (cultureName.StartsWith("de"))
            {
                cleanText = FixGermanTranslationText(cleanText, labelName);
            }
            else if (cultureName.StartsWith("it"))
            {
                cleanText = FixItalianTranslationText(cleanText);
            }


            return cleanText;
        }

        /// <summary>
        /// Converts the supplied with the proper type
        /// </summary>
        public static object ConvertToFieldtype(FieldType type, object value)
        {
            // Byte, Long, Ticks and Bool use Convert directly. Those calls throw on text they
            // cannot parse or on values out of range, e.g. 300 as Byte raises OverflowException.
            // Text returns the same object unchanged. Blob and any unlisted FieldType throw.
            switch (type)
            {
                case FieldType.Byte:
                    return Convert.ToByte(value);
                case FieldType.Long:
                    return Convert.ToInt64(value);
                case FieldType.Double:
                    try
                    {
                        if (value is string)
                        {
                            // Commas become dots so that both "1,5" and "1.5" read as 1.5 in the
                            // invariant culture. A string with both separators, such as "1,234.5",
                            // becomes "1.234.5" and fails, ending as NaN.
                            value = ((string)value).Replace(",", ".");
                        }

                        return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        // Every failure in the Double case, whatever its exception type, returns
                        // NaN instead of propagating. Callers therefore must test for NaN here,
                        // while the other numeric cases throw.
                        return Double.NaN;
                    }
                case FieldType.Ticks:
                    return Convert.ToInt64(value);
                case FieldType.Text:
                    return value;
                case FieldType.Blob:
                    throw new Exception("Cannot convert blob.");
                case FieldType.Bool:
                    return Convert.ToBoolean(value);
                default:
                    throw new Exception("Unhandled enumeration value");
            }
        }

        /// <summary>
        /// Converts the given local-storage path to a long path, or given network-storage path to a long network path.
        /// If the given path is a UNC path, convert it to a long network path. Otherwise, convert it to a long local path.
        /// If any exception occurred while determining the path type, assume best and return the original path.
        /// </summary>
        /// <param name="path">local-storage or network-storage path</param>
        /// <returns>long, access ready path</returns>
        public static string ConvertToLongPath(string path)
        {
            try
            {
                // The local long-path prefix is removed before classification, so a path that
                // already carries it is still parsed as a Uri. A null path throws from Replace,
                // and that exception is not caught below. Relative paths such as "data\file" make
                // the Uri constructor throw UriFormatException.
                Uri pathUri = new Uri(path.Replace(Constants.LongPathAlternatives.LongLocalPathPrefix, ""));

                if (pathUri.IsUnc)
                {
                    // Leading backslashes are trimmed so that "\\server\share\f" joins as the
                    // network prefix followed by "server\share\f". Without the trim, the rooted
                    // second argument would replace the prefix in Path.Combine.
                    path = Path.Combine(
                        Constants.LongPathAlternatives.LongNetworkPathPrefix, 
                        path.TrimStart('\\'));
                }
                else if (!path.Contains(Constants.LongPathAlternatives.LongLocalPathPrefix)
                         && Path.DirectorySeparatorChar == '\\')
                {
                    // The prefix is joined as text, since Path.Combine would return a rooted
                    // second argument alone; paths outside Windows take no prefix.
                    path = Constants.LongPathAlternatives.LongLocalPathPrefix + path;
                }
            }
            catch (UriFormatException)
            {
                // The catch covers only UriFormatException: such paths, relative ones included,
                // are returned exactly as given, without a prefix.
                return path;
            }

            return path;
        }

        public static bool CanParseFloatToUnitInterval(string floatAsString, out float value)
        {
            // The out value is 0 on every false return, so callers can ignore it when the method
            // fails.
            value = 0.0f;
            if (string.IsNullOrWhiteSpace(floatAsString))
            {
                return false;
            }

            // Commas become dots before the invariant parse, so "0,5" reads as 0.5.
            // NumberStyles.Any also admits forms such as "1e-1" (0.1) and surrounding whitespace.
            floatAsString = floatAsString.Replace(",", ".");
            if (!float.TryParse(floatAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out float calculatedValueOfFloat))
            {
                return false;
            }

            // The negated comparisons reject NaN as well as values outside the range, since both
            // comparisons are false for NaN. Both bounds are inclusive: "0" and "1" pass, while
            // "1.0001" and "-0.1" fail.
            if (!(calculatedValueOfFloat >= 0.0f) || !(calculatedValueOfFloat <= 1.0f))
            {
                return false;
            }

            value = calculatedValueOfFloat;
            return true;
        }

        /// <summary>
        /// Calculates the distance between two values on a circular segment of counterSize
        /// </summary>
        public static int GetCircularDistance(ushort newValue, ushort oldValue, int counterSize)
        {
            // The counter is assumed to wrap at counterSize, with both values below it. With
            // counterSize 65536, old 65530 and new 4 give 4 + 65536 - 65530 = 10, while old 4 and
            // new 10 give 6. Equal values count as a full wrap and return counterSize, not 0.
            if (newValue <= oldValue)
            {
                return newValue + counterSize - oldValue;
            }

            return newValue - oldValue;
        }

        /// <returns>"$/public/documents/Lorvitor Cloud Recordings/recordingId"</returns>
        public static string GetPublicCloudRecordingFolderPath(string recordingId)
        {
            // The folder sits under the shared Documents folder, with a fixed subfolder name and
            // the recording id as the last segment. A rooted recordingId replaces the whole
            // combined path in Path.Combine, and a null recordingId throws.
            return Path.Combine(
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), 
                    "Lorvitor Cloud Recordings"), 
                recordingId);
        }

        /// <returns>"$/user/documents/Lorvitor Cloud Recordings/recordingId"</returns>
        public static string GetLocalCloudRecordingFolderPath(string recordingId)
        {
            // Same layout as GetPublicCloudRecordingFolderPath, but under the current user's
            // Documents folder. The two methods give different folders for the same id.
            return Path.Combine(
                Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    "Lorvitor Cloud Recordings"),
                recordingId);
        }
    }
}
