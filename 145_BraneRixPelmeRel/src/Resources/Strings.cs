using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;

namespace BraneRix.PelmeRel.Resources
{
    [GeneratedCode("MSBuild.Extension.Pack", "1.9.1.0"), DebuggerNonUserCode, CompilerGenerated]
    internal class Strings
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(Strings.resourceMan, null))
                {
                    Strings.resourceMan = new ResourceManager("Lorvitor.JalsaLor.Resources.Strings", typeof(Strings).Assembly);
                }
                return Strings.resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return Strings.resourceCulture;
            }
            set
            {
                Strings.resourceCulture = value;
            }
        }

        internal static string ClickOnTheGraphIcon
        {
            get
            {
                return Strings.ResourceManager.GetString("ClickOnTheGraphIcon", Strings.resourceCulture);
            }
        }

        internal static string Delete
        {
            get
            {
                return Strings.ResourceManager.GetString("Delete", Strings.resourceCulture);
            }
        }

        internal static string DoYouWantToRemoveThisNote
        {
            get
            {
                return Strings.ResourceManager.GetString("DoYouWantToRemoveThisNote", Strings.resourceCulture);
            }
        }

        internal static string EditComment
        {
            get
            {
                return Strings.ResourceManager.GetString("EditComment", Strings.resourceCulture);
            }
        }

        internal static string HighLimit
        {
            get
            {
                return Strings.ResourceManager.GetString("HighLimit", Strings.resourceCulture);
            }
        }

        internal static string LowLimit
        {
            get
            {
                return Strings.ResourceManager.GetString("LowLimit", Strings.resourceCulture);
            }
        }

        internal static string MaximumValues
        {
            get
            {
                return Strings.ResourceManager.GetString("MaximumValues", Strings.resourceCulture);
            }
        }

        internal static string MinimumValues
        {
            get
            {
                return Strings.ResourceManager.GetString("MinimumValues", Strings.resourceCulture);
            }
        }

        internal static string ModalTitleCustomPrint
        {
            get
            {
                return Strings.ResourceManager.GetString("ModalTitleCustomPrint", Strings.resourceCulture);
            }
        }

        internal static string NewNote
        {
            get
            {
                return Strings.ResourceManager.GetString("NewNote", Strings.resourceCulture);
            }
        }

        internal static string Note
        {
            get
            {
                return Strings.ResourceManager.GetString("Note", Strings.resourceCulture);
            }
        }

        internal static string NumberOfSignificantOxygenDrops
        {
            get
            {
                return Strings.ResourceManager.GetString("NumberOfSignificantOxygenDrops", Strings.resourceCulture);
            }
        }

        internal static string SLEEPPARAMETERS
        {
            get
            {
                return Strings.ResourceManager.GetString("SLEEPPARAMETERS", Strings.resourceCulture);
            }
        }

        internal static string SavingStatistics
        {
            get
            {
                return Strings.ResourceManager.GetString("SavingStatistics", Strings.resourceCulture);
            }
        }

        internal static string SettingForNewNote
        {
            get
            {
                return Strings.ResourceManager.GetString("SettingForNewNote", Strings.resourceCulture);
            }
        }

        internal static string SnorePercent
        {
            get
            {
                return Strings.ResourceManager.GetString("SnorePercent", Strings.resourceCulture);
            }
        }

        internal static string TimeToDeepSleepValue
        {
            get
            {
                return Strings.ResourceManager.GetString("TimeToDeepSleepValue", Strings.resourceCulture);
            }
        }

        internal static string TimeToEnterDeepSleep
        {
            get
            {
                return Strings.ResourceManager.GetString("TimeToEnterDeepSleep", Strings.resourceCulture);
            }
        }

        internal static string TimeToOnsetOfPersistentCentralApneaValue
        {
            get
            {
                return Strings.ResourceManager.GetString("TimeToOnsetOfPersistentCentralApneaValue", Strings.resourceCulture);
            }
        }

        internal static string TimeToSleepValue
        {
            get
            {
                return Strings.ResourceManager.GetString("TimeToSleepValue", Strings.resourceCulture);
            }
        }

        internal static string TimeToStage3SleepValue
        {
            get
            {
                return Strings.ResourceManager.GetString("TimeToStage3SleepValue", Strings.resourceCulture);
            }
        }

        internal static string TurnOnDesaturationMarkers
        {
            get
            {
                return Strings.ResourceManager.GetString("TurnOnDesaturationMarkers", Strings.resourceCulture);
            }
        }

        internal static string Validating
        {
            get
            {
                return Strings.ResourceManager.GetString("Validating", Strings.resourceCulture);
            }
        }

        internal static string ValueCategory
        {
            get
            {
                return Strings.ResourceManager.GetString("ValueCategory", Strings.resourceCulture);
            }
        }

        internal static string ValueIndex
        {
            get
            {
                return Strings.ResourceManager.GetString("ValueIndex", Strings.resourceCulture);
            }
        }

        internal static string StartPage
        {
            get
            {
                return Strings.ResourceManager.GetString("StartPage", Strings.resourceCulture);
            }
        }

        internal static string FailedToGetConfigurationInfoText
        {
            get
            {
                return Strings.ResourceManager.GetString("FailedToGetConfigurationInfoText", Strings.resourceCulture);
            }
        }

        // names the parameter managers use
        internal static string AverageSpO2
        {
            get
            {
                return Strings.ResourceManager.GetString("AverageSpO2", Strings.resourceCulture);
            }
        }

        internal static string MinSpO2
        {
            get
            {
                return Strings.ResourceManager.GetString("MinSpO2", Strings.resourceCulture);
            }
        }

        internal static string AveragePulse
        {
            get
            {
                return Strings.ResourceManager.GetString("AveragePulse", Strings.resourceCulture);
            }
        }

        internal static string AveragePulseValueTooltip
        {
            get
            {
                return Strings.ResourceManager.GetString("AveragePulseValueTooltip", Strings.resourceCulture);
            }
        }

        internal static string MaxPulse
        {
            get
            {
                return Strings.ResourceManager.GetString("MaxPulse", Strings.resourceCulture);
            }
        }

        internal static string MaxPulseValueTooltip
        {
            get
            {
                return Strings.ResourceManager.GetString("MaxPulseValueTooltip", Strings.resourceCulture);
            }
        }

        internal static string MinPulse
        {
            get
            {
                return Strings.ResourceManager.GetString("MinPulse", Strings.resourceCulture);
            }
        }

        internal static string MinPulseValueTooltip
        {
            get
            {
                return Strings.ResourceManager.GetString("MinPulseValueTooltip", Strings.resourceCulture);
            }
        }

        internal static string LegMovementPeriodicLegMovementIndex
        {
            get
            {
                return Strings.ResourceManager.GetString("LegMovementPeriodicLegMovementIndex", Strings.resourceCulture);
            }
        }

        internal static string SleepHypnogram
        {
            get
            {
                return Strings.ResourceManager.GetString("SleepHypnogram", Strings.resourceCulture);
            }
        }

        internal static string AnalysisStart
        {
            get
            {
                return Strings.ResourceManager.GetString("AnalysisStart", Strings.resourceCulture);
            }
        }

        internal static string AnalysisStop
        {
            get
            {
                return Strings.ResourceManager.GetString("AnalysisStop", Strings.resourceCulture);
            }
        }

        internal static string StudyResults
        {
            get
            {
                return Strings.ResourceManager.GetString("StudyResults", Strings.resourceCulture);
            }
        }

        internal static string UnlicensedDevice
        {
            get
            {
                return Strings.ResourceManager.GetString("UnlicensedDevice", Strings.resourceCulture);
            }
        }

        internal static string DownloadStudyError
        {
            get
            {
                return Strings.ResourceManager.GetString("DownloadStudyError", Strings.resourceCulture);
            }
        }

        internal Strings()
        {
        }

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;
    }
}
