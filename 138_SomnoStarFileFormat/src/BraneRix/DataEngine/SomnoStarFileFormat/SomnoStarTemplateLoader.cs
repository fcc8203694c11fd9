/*
 * Builds a RecordingTemplate from two INI models: a storage montage that lists each channel's
 * sample rate, signal type and scaling entries, and a display montage that supplies per-position
 * display labels and track settings. Shared reference metadata is read from the storage model
 * first; its Title names the section that holds up to 64 SignalType scaling entries. Each channel
 * is then paired with a scaling entry by label and sample rate and with a display entry by
 * position. Its signal type is then set through SignalMarkerMapper or the local label and montage
 * rules. Exceptions are logged and leave an empty or partly filled template rather than
 * propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Lorvitor.CommonStrings;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.IniFile;
using Lorvitor.SystemUtilities;
using BraneRix.DataEngine.Mapping;
using log4net;

namespace BraneRix.DataEngine.SomnoStarFileFormat
{
  public static class SomnoStarTemplateLoader
  {
    #region Private Fields

    private static readonly ILog logger = LogManager.GetLogger(typeof(SomnoStarTemplateLoader));
    /// <summary>
    /// Lowercase electrode labels that SetChannelTypes types as EEG when the channel is not
    /// bipolar; labels are trimmed and lowercased before lookup, so entries must stay lowercase.
    /// </summary>
    private static readonly List<string> BipolarAliases;

    #endregion

    /// <summary>
    /// Fills the alias list once, before any loader method can run.
    /// </summary>
    static SomnoStarTemplateLoader()
    {
      BipolarAliases = new List<string>();
      BipolarAliases.AddRange(new[]{"m1", "a1", "e1", "kh11", "kl11", "c3", "c4", "fp1", "fp2", "o1", "o2"});
    }

    /// <summary>
    /// Loads the template of somnostar file
    /// </summary>
    public static RecordingTemplate LoadTemplate(string storageMontageFile, string displayMontageFile)
    {
      // Returned only on failure, so an exception from opening either file gives an empty template
      // with no channels.
      var tmpl = new RecordingTemplate();

      try
      {
        var model = IniFile.Open(storageMontageFile);
        var displayModel = IniFile.Open(displayMontageFile);

        return LoadTemplate(model, displayModel);
      }
      catch(Exception ex)
      {
        logger.Error("Failed to load recording template", ex);
      }

      return tmpl;
    }

    /// <summary>
    /// Load template from the storage and display montage models
    /// </summary>
    public static RecordingTemplate LoadTemplate(IniModel model, IniModel displayModel)
    {
      // Channels are added one by one, so an exception partway through the loop still returns the
      // channels already built.
      RecordingTemplate tmpl = new RecordingTemplate();
      try
      {
        // An empty storage model gives an empty template without reading the display model.
        if (model.Count > 0)
        {
          // The template name is the value of the first item in the General section; if that
          // lookup throws, the catch below returns the empty template.
          tmpl.Name = model[SomnoStarFileFormatStrings.General][0].Value;

          // Both sections are read by position: entry i of each describes channel i.
          var sampleRateRoot = model[SomnoStarFileFormatStrings.RecordingSampleFrequency];
          var labelRoot = model[SomnoStarFileFormatStrings.RecordSignalType];

          // The returned item's Title names the section that LoadMontageLabels reads the
          // SignalType entries from.
          var refItem = LoadReferenceItem(model);
          var labels = LoadMontageLabels(model, refItem.Title);
          logger.DebugFormat("Found {0} channels in somnostar", labels.Count);
          // IsEnabled on a scaling entry is what becomes IsBipolar on the channel below.
          logger.DebugFormat("Found {0} bipolar channels", labels.Count(l => l.IsEnabled == true));

          LoadChannelDescriptor(displayModel);
          var displayLabels = LoadOutputMontageLabels(displayModel);
          logger.DebugFormat("Found {0} display labels", displayLabels.Count);

          // If either section is missing, a fresh empty template is returned and the display
          // labels already read are ignored.
          if (sampleRateRoot == null || labelRoot == null || refItem == null)
          {
            return new RecordingTemplate();
          }

          // The channel count comes from the sample rate section; labelRoot is indexed with the
          // same i, so a shorter label section throws and ends the loop through the catch below.
          for (int i = 0; i < sampleRateRoot.Count; ++i)
          {
            var channelTemplate = new ChannelTemplate();
            channelTemplate.ChannelNumber = i;


            var label = labelRoot[i].Value;
            channelTemplate.Label = label;
            // An unparsable rate becomes -1, and the channel is then dropped by the rate check
            // further down.
            channelTemplate.SamplingRate = ParseSamplingRate(sampleRateRoot[i].Value);

            // Scaling entries are keyed by label plus rate, for example label C3 at 256 Hz must
            // match an entry whose label text is exactly C3_256_.
            var labelItem = labels.Find(l => l.Label == channelTemplate.Label + "_" + channelTemplate.SamplingRate + "_");
            if (labelItem != null)
            {
              channelTemplate.Scale = labelItem.ComputeScale();
              channelTemplate.Offset = labelItem.DefaultOffset;
              channelTemplate.IsBipolar = labelItem.IsEnabled;
              channelTemplate.IsDC = labelItem.IsVisible;
              channelTemplate.Name = "Unsorted";
              channelTemplate.Format = DataFormat.Int16;

              // Sets the unit from the entry's Order code; codes without a rule keep the current
              // unit.
              SetPhysicalChannelUnits(labelItem, channelTemplate);
              // These reference values are the same for every channel, because refItem is read
              // once per model.
              channelTemplate.CustomProperties["TechGain"] = refItem.Comment;
              channelTemplate.CustomProperties["TechFilter"] = refItem.Title;
              channelTemplate.CustomProperties["TechNotch"] = refItem.Level;
              channelTemplate.CustomProperties["TechEKGDetector"] = refItem.Identifier;
              channelTemplate.CustomProperties["TechDecimationFactor"] = refItem.Depth;
              // These properties come from the channel's own scaling entry, unlike the shared
              // reference values above.
              channelTemplate.CustomProperties[SomnoStarFileFormatStrings.Alias] = labelItem.Index;
              channelTemplate.CustomProperties["TechDCHighPass"] = labelItem.Group;
              channelTemplate.CustomProperties["IsDC"] = labelItem.Offset;
              channelTemplate.CustomProperties[SomnoStarFileFormatStrings.ByMode] = labelItem.IsLocked;
              channelTemplate.CustomProperties["TechBaseFrequency"] = refItem.Notes;
            }
            else
            {
              // An unmatched channel keeps default scale, offset, unit and format and gets no
              // scaling properties, but still goes through display pairing and typing below.
              logger.DebugFormat("We found a channel, but we don't know what data to use for it: {0}", channelTemplate.Label);
            }

            // Display entries are numbered from 1 while ChannelNumber starts at 0, so channel i
            // pairs with display entry i + 1.
            var displayLabel = displayLabels.Find(l => l.Version == channelTemplate.ChannelNumber + 1);
            // Without a matching display entry the channel gets no Montage property, and
            // SetChannelTypes then falls back to parsing the label.
            if(displayLabel != null)
            {
              if(channelTemplate.IsBipolar)
              {
                // Only bipolar channels take the display name; others keep the storage label.
                channelTemplate.Label = displayLabel.Prefix;
              }

              // SetChannelTypes later reads this value to choose the signal type.
              channelTemplate.CustomProperties["Montage"] = displayLabel.Manufacturer;
            }

            // Channels with a rate of zero or below, including the -1 parse result, are left out
            // of the template, while ChannelNumber keeps the original position, so numbers can
            // have gaps.
            if (channelTemplate.SamplingRate > 0)
            {
              // The lookup uses the display name, which is null when no display entry matched.
              var mapping = SignalMarkerMapper.Instance.MapChannelToAlias(displayLabel?.Prefix, "Unsorted");
              if (mapping != null)
              {
                channelTemplate.Type = SignalType.Parse(mapping.DestinationType);
                channelTemplate.Label = mapping.Label;
                // A mapping with an empty unit keeps the unit set from the scaling entry.
                channelTemplate.Unit = string.IsNullOrEmpty(mapping.Unit) ? channelTemplate.Unit : mapping.Unit;
              }
              else
              {
                // The storage label is passed separately because template.Label may already hold
                // the display name.
                SetChannelTypes(label, channelTemplate);
              }
              tmpl.Channels.Add(channelTemplate);
            }
          }
        }
      }
      catch (Exception ex)
      {
        logger.Error("Failed to load recording template", ex);
      }
      return tmpl;
    }

    /// <summary>
    /// Maps the entry's Order code to a unit: 0 clears it, 2010 gives μV, 2030 gives V; any other
    /// code leaves Unit as it was.
    /// </summary>
    private static void SetPhysicalChannelUnits(ScalingParameters labelItem, ChannelTemplate template)
    {
      if (labelItem.Order == 0)
      {
        template.Unit = string.Empty;
        return;
      }
      if (labelItem.Order == 2010)
      {
        template.Unit = "μV";
        return;
      }
      if(labelItem.Order == 2030)
      {
        template.Unit = "V";
        return;
      }
    }

    /// <summary>
    /// Reads names, type and minimum from the Technician and General sections; for Type and Minimum
    /// several keys are checked in turn, and the last one present sets the value.
    /// </summary>
    private static ChannelDescriptor LoadChannelDescriptor(IniModel model)
    {
      ChannelDescriptor item = new ChannelDescriptor();
      var generalGroup = model[SomnoStarFileFormatStrings.Technician];
      if(generalGroup != null && generalGroup[SomnoStarFileFormatStrings.Value] != null)
      {
        item.Name = generalGroup[SomnoStarFileFormatStrings.Value].Value;
      }

      var referenceRoot = model[SomnoStarFileFormatStrings.General];
      if(referenceRoot != null && referenceRoot[SomnoStarFileFormatStrings.Value] != null)
      {
        item.Unit = referenceRoot[SomnoStarFileFormatStrings.Value].Value;
      }

      var techRoot = model[SomnoStarFileFormatStrings.Technician];
      if (techRoot != null)
      {
        if (techRoot[SomnoStarFileFormatStrings.TechType] != null)
        {
          item.Type = techRoot[SomnoStarFileFormatStrings.TechType].Value;
        }
        if (techRoot[SomnoStarFileFormatStrings.Value_001] != null)
        {
          item.Type = techRoot[SomnoStarFileFormatStrings.Value_001].Value;
        }
        if (techRoot[SomnoStarFileFormatStrings.Variable] != null)
        {
          item.Type = techRoot[SomnoStarFileFormatStrings.Variable].Value;
        }
        if (techRoot[SomnoStarFileFormatStrings.Label_001] != null)
        {
          // -1 is the fallback passed to GetIntValue for each of these keys.
          item.Minimum = techRoot[SomnoStarFileFormatStrings.Label_001].GetIntValue(-1);
        }
        if (techRoot[SomnoStarFileFormatStrings.Name] != null)
        {
          item.Minimum = techRoot[SomnoStarFileFormatStrings.Name].GetIntValue(-1);
        }
        if (techRoot[SomnoStarFileFormatStrings.Sample_Rate] != null)
        {
          item.Minimum = techRoot[SomnoStarFileFormatStrings.Sample_Rate].GetIntValue(-1);
        }
        if(techRoot[SomnoStarFileFormatStrings.Reaname] != null)
        {
          item.Minimum = techRoot[SomnoStarFileFormatStrings.Reaname].GetIntValue(-1);
        }
      }

      return item;
    }

    /// <summary>
    /// LoadLabels must run before LoadMasterModel, because the latter returns early unless Title is
    /// set; LoadFilters only sets Comment and does not depend on the others. The returned item is
    /// created here, so it is never null.
    /// </summary>
    private static ChannelMetadata LoadReferenceItem(IniModel model)
    {
      ChannelMetadata item = new ChannelMetadata();

      LoadLabels(model, item);
      LoadFilters(model, item);
      LoadMasterModel(model, item);

      return item;
    }

    /// <summary>
    /// Probes keys SignalType0 to SignalType63 in the section named by masterModelname and keeps
    /// each entry whose Value key has text; Rank records the probe index, so Rank 5 means
    /// SignalType5.
    /// </summary>
    private static List<ScalingParameters> LoadMontageLabels(IniModel model, string masterModelname)
    {
      List<ScalingParameters> labels = new List<ScalingParameters>();

      for (int i = 0; i < 64; ++i)
      {
        string idString = string.Format("SignalType{0}", i);
        ScalingParameters label = LoadMontageLabel(model[masterModelname], idString);
        if (label != null && !string.IsNullOrEmpty(label.Label))
        {
          label.Rank = i;
          labels.Add(label);
        }
      }

      return labels;
    }

    /// <summary>
    /// For positions 1 to 64, gathers the montage output, display order label, left and right
    /// histogram levels and track visibility, each keyed by formatting the position into a
    /// per-section key pattern; Version holds that 1-based position.
    /// </summary>
    private static List<SubjectDetails> LoadOutputMontageLabels(IniModel model)
    {
      List<SubjectDetails> labels = new List<SubjectDetails>();
      string key;

      for (int i = 1; i <= 64; ++i)
      {
        var label = new SubjectDetails();
        label.Version = i;

        var monitorGroup = model[SomnoStarFileFormatStrings.Montage];
        key = string.Format(SomnoStarFileFormatStrings.Output, i);
        if (monitorGroup != null && monitorGroup[key] != null)
        {
          label.Prefix = monitorGroup[key].Value;
        }

        var displayOrderGroup = model[SomnoStarFileFormatStrings.DisplayOrder];
        key = string.Format(SomnoStarFileFormatStrings.ChannelLabel, i);
        if (displayOrderGroup != null && displayOrderGroup[key] != null)
        {
          label.Label = displayOrderGroup[key].Value;
        }

        var leftHisGroup = model[SomnoStarFileFormatStrings.LeftHistogram];
        key = string.Format(SomnoStarFileFormatStrings.LeftLevel_d, i);
        if (leftHisGroup != null && leftHisGroup[key] != null)
        {
          label.Identifier = leftHisGroup[key].Value;
        }

        var rightHisGroup = model[SomnoStarFileFormatStrings.RightHistogram];
        key = string.Format(SomnoStarFileFormatStrings.RightLevel_d, i);
        if (rightHisGroup != null && rightHisGroup[key] != null)
        {
          label.Description = rightHisGroup[key].Value;
        }

        var trackVisGroup = model[SomnoStarFileFormatStrings.TrackVisibility];
        key = string.Format(SomnoStarFileFormatStrings.Track, i);
        if (trackVisGroup != null && trackVisGroup[key] != null)
        {
          label.Manufacturer = trackVisGroup[key].Value;
        }

        // A track value of exactly None, compared case-sensitively, drops that position, so
        // LoadTemplate finds no display entry for the channel.
        if (label.Manufacturer != "None")
        {
          labels.Add(label);
        }
      }

      return labels;
    }

    /// <summary>
    /// Reads the entry's keys, each formed by appending a suffix constant to the type prefix such
    /// as SignalType3; any missing key leaves that field at its ScalingParameters default.
    /// </summary>
    private static ScalingParameters LoadMontageLabel(IniRoot root, string type)
    {
      ScalingParameters label = new ScalingParameters();

      var item = root[type + SomnoStarFileFormatStrings.Value];
      if (item != null)
      {
        label.Label = item.Value;
      }

      var aliasItem = root[type + SomnoStarFileFormatStrings.Alias];
      if (aliasItem != null)
      {
        label.Index = aliasItem.GetIntValue(-1);
      }

      var biTempItem = root[type + SomnoStarFileFormatStrings.BiTemporal];
      if (biTempItem != null)
      {
        // The flag is true only when the value parses to 1; other text falls back to 0 and gives
        // false.
        label.IsEnabled = (biTempItem.GetIntValue(0) == 1);
      }

      var ledItem = root[type + SomnoStarFileFormatStrings.Led];
      if (ledItem != null)
      {
        label.IsVisible = (ledItem.GetIntValue(0) == 1);
      }

      var typeItem = root[type + SomnoStarFileFormatStrings.TypeValue];
      if (typeItem != null)
      {
        label.Group = typeItem.GetIntValue(-1);
      }

      var byItem = root[type + SomnoStarFileFormatStrings.ByInGround];
      if(byItem != null && typeItem != null)
      {
        label.Offset = typeItem.GetDoubleValue(double.NaN);
      }

      var bymode = root[type + SomnoStarFileFormatStrings.ByMode];
      if (bymode != null)
      {
        label.IsLocked = (bymode.GetIntValue(0) == 1);
      }

      var Unit_TypeItem = root[type + SomnoStarFileFormatStrings.Unit_Type];
      if (Unit_TypeItem != null)
      {
        label.Channel = (Unit_TypeItem.GetIntValue(-1));
      }

      var scaleItem = root[type + SomnoStarFileFormatStrings.ScaleHistory];
      if(scaleItem != null)
      {
        // A scale written as numerator/denominator, for example 1/4, gives a Gain of 0.25; text
        // that is not two integers leaves Gain unchanged, and a zero denominator gives infinity or
        // NaN rather than an exception.
        var scaleParts = scaleItem.Value.Split(new[] {'/'}, StringSplitOptions.RemoveEmptyEntries);
        int numerator, denominator;
        if(scaleParts.Length == 2 && int.TryParse(scaleParts[0], out numerator) && int.TryParse(scaleParts[1], out denominator))
        {
          label.Gain = numerator/(double)denominator;
        }
      }

      var seqItem = root[type + SomnoStarFileFormatStrings.SequenceNumber];
      if (seqItem != null)
      {
        // Order is the code that SetPhysicalChannelUnits turns into a unit.
        label.Order = seqItem.GetIntValue(-1);
      }

      return label;
    }

    /// <summary>
    /// Without the ElectrodeLabels section Title stays unset, which makes LoadMasterModel return
    /// early.
    /// </summary>
    private static void LoadLabels(IniModel model, ChannelMetadata item)
    {
      var labelsGroup = model[SomnoStarFileFormatStrings.ElectrodeLabels];
      if (labelsGroup == null)
      {
        return;
      }

      var modelItem = labelsGroup[SomnoStarFileFormatStrings.Value];
      if (modelItem != null)
      {
        item.Title = modelItem.Value;
      }

      var countItem = labelsGroup[SomnoStarFileFormatStrings.ElectrodeCount];
      if (countItem != null)
      {
        item.Depth = countItem.GetIntValue(-1);
      }
    }

    /// <summary>
    /// Needs Title from LoadLabels; Notes comes from General, then Identifier and Level come from
    /// the section whose name is Title.
    /// </summary>
    private static void LoadMasterModel(IniModel model, ChannelMetadata item)
    {
      if (string.IsNullOrEmpty(item.Title))
      {
        return;
      }

      var modelGroup = model[SomnoStarFileFormatStrings.General];
      if (modelGroup != null && modelGroup[SomnoStarFileFormatStrings.Value] != null)
      {
        item.Notes = modelGroup[SomnoStarFileFormatStrings.Value].Value;
      }

      var masterModelGroup = model[item.Title];
      if (masterModelGroup == null)
      {
        return;
      }

      var ledItem = masterModelGroup[SomnoStarFileFormatStrings.LED_Type];
      if (ledItem != null)
      {
        item.Identifier = ledItem.GetIntValue(-1);
      }

      var elecItem = masterModelGroup[SomnoStarFileFormatStrings.Electrodes];
      if (elecItem != null)
      {
        item.Level = elecItem.GetIntValue(-1);
      }
    }

    /// <summary>
    /// Only Comment is set; a missing DisplayFilter section or key leaves it unchanged.
    /// </summary>
    private static void LoadFilters(IniModel model, ChannelMetadata metadata)
    {
      var dispFiltGroup = model[SomnoStarFileFormatStrings.DisplayFilter];
      if (dispFiltGroup == null)
      {
        return;
      }

      var item = dispFiltGroup[SomnoStarFileFormatStrings.Value_001];
      if (item != null)
      {
        metadata.Comment = item.Value;
      }
    }

    /// <summary>
    /// Chooses a signal type and, for known montage names, a standard label; sourceLabel is the
    /// label from the storage file, while template.Label may already hold the display name.
    /// </summary>
    private static void SetChannelTypes(string sourceLabel, ChannelTemplate template)
    {
      if (string.IsNullOrEmpty(template.Label))
      {
        return;
      }

      string GID = string.Empty;
      // Montage holds the display entry's track value stored by LoadTemplate; without it GID stays
      // empty and falls to the default case.
      if (template.CustomProperties.ValueExists("Montage"))
      {
        GID = (string)template.CustomProperties["Montage"];
      }

      // A non-bipolar channel with a listed label, for example " C3 ", becomes EEG and keeps its
      // label, whatever its montage value.
      if (BipolarAliases.Contains(template.Label.Trim().ToLower()) && template.IsBipolar == false)
      {
        template.Type = SignalType.Parse("EEG", template.Label);
        return;
      }

      // GID is null only when a null Montage value was stored; the switch is then skipped and the
      // fallback below sets the type.
      if (GID != null)
      {
        // Montage names match after trimming and lowercasing, so Rib Cage and rib cage give the
        // same result.
        switch (GID.Trim().ToLower())
        {
          case "rib cage":
            template.Type = SignalTypes.ThoraxPiezo;
            template.Label = Strings.ThoraxRIP;
            break;
          case "abdomen":
            template.Type = SignalTypes.AbdomenPiezo;
            template.Label = Strings.AbdomenRIP;
            break;
          case "ag/agcel left electrode":
            // This case compares the storage label, not template.Label, and leaves the label
            // unchanged.
            if (sourceLabel.Equals("ZBEL Impedance", StringComparison.InvariantCultureIgnoreCase) || sourceLabel.Equals("ZBEL2 Impedance", StringComparison.InvariantCultureIgnoreCase))
            {
              template.Type = SignalType.Parse("EMG", "Thorax RR");
            }
            else {
              template.Type = SignalType.Parse("EMG", "Abdomen RR");
            }
            break;
          case "submental electromyography":
            template.Type = SignalTypes.EMGSubmental;
            template.Label = "EMG";
            break;
          case "ag/agcel right electrode":
            template.Type = SignalTypes.EKG;
            template.Label = Strings.SignalLabel_ECG;
            break;
          case "snore":
            template.Type = SignalTypes.SnorePiezo;
            template.Label = Strings.Snore;
            break;
          case "flow":
            template.Type = SignalTypes.CannulaFlow;
            template.Label = Strings.Label_Flow;
            break;
          case "rip-sum":
            template.Type = SignalTypes.RIPSum;
            template.Label = "RIP-Sum";
            break;
          case "rip-flow":
            template.Type = SignalTypes.RIPFlow;
            template.Label = "RIP-Flow";
            break;
          case "thorax effort belt":
            // Scale drops by a factor of 1000, for example 0.5 becomes 0.0005.
            template.Scale /= 1000;
            template.Type = SignalTypes.ThoraxBeltAC;
            template.Label = Strings.ThoraxRIP;
            break;
          case "abdomen effort belt":
            template.Scale /= 1000;
            template.Type = SignalTypes.AbdomenBeltAC;
            template.Label = Strings.AbdomenRIP;
            break;
          case "sao2":
            template.Type = SignalTypes.Saturation;
            template.Label = Strings.Label_SpO2;
            break;
          case "left leg electromyography":
            // The side comes from the label: only L Leg EMG, in any case, gives the left limb, and
            // any other label gives the right.
            if(template.Label.Equals("L Leg EMG", StringComparison.InvariantCultureIgnoreCase))
            {
              template.Type = SignalTypes.LimbMovementLeft;
              template.Label = Strings.SignalLabel_LegLeft;
            }
            else
            {
              template.Type = SignalTypes.LimbMovementRight;
              template.Label = Strings.SignalLabel_LegRight;
            }
            break;
          case "right leg electromyography":
            if (template.Label.Equals("L Leg EMG", StringComparison.InvariantCultureIgnoreCase))
            {
              template.Type = SignalTypes.LimbMovementLeft;
              template.Label = Strings.SignalLabel_LegLeft;
            }
            else
            {
              template.Type = SignalTypes.LimbMovementRight;
              template.Label = Strings.SignalLabel_LegRight;
            }
            break;
          case "position discrete":
            template.Type = SignalTypes.PositionDiscrete;
            template.Label = Strings.Position;
            break;
          case "actigraph":
            // Labels without act keep their existing type; the fallback at the end then sets one
            // if none exists.
            if (template.Label.ToLower().Contains("act"))
            {
              template.Type = SignalTypes.Activity;
              template.Label = Strings.Activity;
            }
            break;
          case "mic level l":
            if (template.Label.ToLower().Contains("mic"))
            {
              template.Type = SignalTypes.Audio;
              template.Label = Strings.Label_Audio;
            }
            break;
          // An unknown montage name types the channel from its current label.
          default:
            template.Type = SignalType.Parse(template.Label);
            break;
        }
      }

      // Catches cases that set no type, such as actigraph or mic entries whose label text does not
      // match.
      if(template.Type == null)
      {
        template.Type = SignalType.Parse(template.Label);
      }
    }

    /// <summary>
    /// Parses the number before Hz, for example 256Hz gives 256; text without Hz, or with Hz at the
    /// start, returns -1, and a conversion failure is logged and also returns -1.
    /// </summary>
    private static double ParseSamplingRate(string rate)
    {
      double sampleRate = -1;
      int index = rate.IndexOf("Hz", 0, StringComparison.CurrentCultureIgnoreCase);
      if (index > 0)
      {
        try
        {
          sampleRate = DoubleUtils.DoubleStringToValue(rate.Substring(0, index));
        }
        catch (Exception ex)
        {
          logger.Error("Failed to parse sampling rate", ex);
        }
      }

      return sampleRate;
    }
  }
}
