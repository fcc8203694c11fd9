/*
 * Supplies sample request bodies as help text: a graph export layout in JSON, a serialized arousal
 * configuration, and two device configuration XML samples. Each method builds a new string on
 * every call and shares no state, so the methods can be called in any order. Only the arousal
 * sample comes from a live object, so it follows whatever ArousalToolConfiguration serializes. The
 * graph and device samples are fixed literals and do not change when the types or formats they
 * illustrate change.
 */
namespace Lorvitor.ComponentModel
{
    /// <summary>
    /// Each of the three methods returns a short heading followed by the sample text, so none of
    /// the results can be parsed directly as JSON or XML.
    /// </summary>
    public static class ExtraInfoStrings
    {
        /// <summary>
        /// Returns a heading and a sample graph export configuration. The sample is a JSON object
        /// with one "charts" array. Each entry gives a chart type, a height, a width and a
        /// "properties" object whose keys depend on the type. Position and sleep stage charts carry
        /// mostly grid and axis switches. Signal plot charts name an InputSignalGroup and an
        /// AxisLow/AxisHigh range. Markers bar charts list MarkerType or MarkerGroup entries to
        /// draw.
        /// </summary>
        public static string CreateGraphExportString()
        {
            // This is a verbatim literal, so each doubled quote becomes one quote in the output,
            // and the line breaks, leading space and indentation are kept in the returned text. It
            // lists thirteen charts, all with width 680 and heights from 11 to 56. Every entry
            // sets SelectedPeriod to Analysis and DrawBorder to false. Only the Flattening chart,
            // the last signal plot, sets ShowXAxis to true. Examples of signal ranges are 70 to
            // 100 for Saturation, 40 to 120 for Pulse, 0 to 360 for Phase and 0.05 to 0.35 for
            // Flattening.
            const string jsonEx = @" {
      ""charts"": [
          {
              ""height"": 41,
              ""properties"": {
                  ""DrawBorder"": false,
                  ""Guid"": ""5010f540-b670-460f-9eb0-eafc8887ac7e"",
                  ""HighlightSupine"": true,
                  ""MarkerGroup:"": """",
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowTimeAxisGrid"": true,
                  ""ShowValueAxisGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true
              },
              ""type"": ""PositionChart"",
              ""width"": 680
          },
          {
              ""height"": 19,
              ""properties"": {
                  ""AutoScale"": true,
                  ""AxisHigh"": 110.0,
                  ""AxisLow"": 80.0,
                  ""DrawBorder"": false,
                  ""DrawContentLabel"": true,
                  ""EnableLabels"": false,
                  ""Guid"": ""c8a9118a-6af3-49da-88df-7fe84dd1812f"",
                  ""InputSignalGroup"": ""Activity"",
                  ""Labels"": """",
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowMinMaxValues"": false,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true,
                  ""SignalColor"": ""Gray""
              },
              ""type"": ""SignalPlotChart"",
              ""width"": 680
          },
          {
              ""height"": 21,
              ""properties"": {
                  ""AutoScale"": true,
                  ""AxisHigh"": 120.0,
                  ""AxisLow"": 0.0,
                  ""DrawBorder"": false,
                  ""DrawContentLabel"": true,
                  ""EnableLabels"": false,
                  ""GroupTypes"": true,
                  ""Guid"": ""1b47cfb4-b9aa-476d-a9cd-71dfc40c9480"",
                  ""InputSignalGroup"": ""Activity"",
                  ""Labels"": """",
                  ""MarkerTypes"": [
                      ""MarkerType:activity-movement""
                  ],
                  ""OnlyShowAllowed"": false,
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowAsDuration"": false,
                  ""ShowLegends"": true,
                  ""ShowMinMaxValues"": false,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true,
                  ""SignalColor"": ""Gray""
              },
              ""type"": ""MarkersBarChart"",
              ""width"": 680
          },
          {
              ""height"": 56,
              ""properties"": {
                  ""AxisHigh"": 50.0,
                  ""AxisLow"": 0.0,
                  ""DrawBorder"": false,
                  ""GroupTypes"": true,
                  ""Guid"": ""d2163f89-9217-4d2d-b2aa-8d44cb084ae9"",
                  ""MarkerTypes"": [
                      ""MarkerGroup:apnea"",
                      ""MarkerGroup:hypopnea""
                  ],
                  ""OnlyShowAllowed"": false,
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowAsDuration"": false,
                  ""ShowLegends"": true,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true
              },
              ""type"": ""MarkersBarChart"",
              ""width"": 680
          },
          {
              ""height"": 11,
              ""properties"": {
                  ""AxisHigh"": 120.0,
                  ""AxisLow"": 0.0,
                  ""DrawBorder"": false,
                  ""GroupTypes"": true,
                  ""Guid"": ""1e9029fa-8507-4930-908d-d66a4a1c1927"",
                  ""MarkerTypes"": [
                      ""MarkerType:oxygensaturation-drop""
                  ],
                  ""OnlyShowAllowed"": false,
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowAsDuration"": false,
                  ""ShowLegends"": false,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true
              },
              ""type"": ""MarkersBarChart"",
              ""width"": 680
          },
          {
              ""height"": 47,
              ""properties"": {
                  ""AutoScale"": false,
                  ""AxisHigh"": 100.0,
                  ""AxisLow"": 70.0,
                  ""DrawBorder"": false,
                  ""DrawContentLabel"": true,
                  ""EnableLabels"": false,
                  ""Guid"": ""83ae5a7b-2fa8-4bc5-ac60-70eb4899e909"",
                  ""InputSignalGroup"": ""Saturation"",
                  ""Labels"": """",
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowMinMaxValues"": false,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true,
                  ""SignalColor"": ""Gray""
              },
              ""type"": ""SignalPlotChart"",
              ""width"": 680
          },
          {
              ""height"": 46,
              ""properties"": {
                  ""AutoScale"": false,
                  ""AxisHigh"": 120.0,
                  ""AxisLow"": 40.0,
                  ""DrawBorder"": false,
                  ""DrawContentLabel"": true,
                  ""EnableLabels"": false,
                  ""Guid"": ""b24fa61e-b486-4c38-b27e-ff101981eee5"",
                  ""InputSignalGroup"": ""Pulse"",
                  ""Labels"": """",
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowMinMaxValues"": false,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true,
                  ""SignalColor"": ""Gray""
              },
              ""type"": ""SignalPlotChart"",
              ""width"": 680
          },
          {
              ""height"": 15,
              ""properties"": {
                  ""AxisHigh"": 120.0,
                  ""AxisLow"": 0.0,
                  ""DrawBorder"": false,
                  ""GroupTypes"": false,
                  ""Guid"": ""cac63dbb-68fe-488d-a3d0-3222823596e3"",
                  ""MarkerTypes"": [
                      ""MarkerType:snore-train""
                  ],
                  ""OnlyShowAllowed"": false,
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowAsDuration"": false,
                  ""ShowLegends"": true,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true
              },
              ""type"": ""MarkersBarChart"",
              ""width"": 680
          },
          {
              ""height"": 48,
              ""properties"": {
                  ""AutoScale"": false,
                  ""AxisHigh"": 110.0,
                  ""AxisLow"": 40.0,
                  ""DrawBorder"": false,
                  ""DrawContentLabel"": true,
                  ""EnableLabels"": false,
                  ""Guid"": ""de7cd5e4-8fa2-4a1f-948b-028faf1c19f9"",
                  ""InputSignalGroup"": ""SnoringDB"",
                  ""Labels"": """",
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowMinMaxValues"": false,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true,
                  ""SignalColor"": ""Gray""
              },
              ""type"": ""SignalPlotChart"",
              ""width"": 680
          },
          {
              ""height"": 50,
              ""properties"": {
                  ""AutoScale"": false,
                  ""AxisHigh"": 360.0,
                  ""AxisLow"": 0.0,
                  ""DrawBorder"": false,
                  ""DrawContentLabel"": false,
                  ""EnableLabels"": false,
                  ""Guid"": ""dca324d8-e177-4f2d-af5d-9f63cd68ce1b"",
                  ""InputSignalGroup"": ""Phase"",
                  ""Labels"": """",
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowMinMaxValues"": false,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true,
                  ""SignalColor"": ""Gray""
              },
              ""type"": ""SignalPlotChart"",
              ""width"": 680
          },
          {
              ""height"": 15,
              ""properties"": {
                  ""AxisHigh"": 120.0,
                  ""AxisLow"": 0.0,
                  ""DrawBorder"": false,
                  ""GroupTypes"": false,
                  ""Guid"": ""cc9dbb29-1597-4668-8ca1-88bec8ab8738"",
                  ""MarkerTypes"": [
                      ""MarkerType:breath-limitation""
                  ],
                  ""OnlyShowAllowed"": false,
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowAsDuration"": false,
                  ""ShowLegends"": true,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true
              },
              ""type"": ""MarkersBarChart"",
              ""width"": 680
          },
          {
              ""height"": 43,
              ""properties"": {
                  ""AutoScale"": false,
                  ""AxisHigh"": 0.35,
                  ""AxisLow"": 0.05,
                  ""DrawBorder"": false,
                  ""DrawContentLabel"": false,
                  ""EnableLabels"": false,
                  ""Guid"": ""8231624c-75e2-4cca-8047-98ccbc13c720"",
                  ""InputSignalGroup"": ""Flattening"",
                  ""Labels"": """",
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowMinMaxValues"": false,
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": true,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true,
                  ""SignalColor"": ""Gray""
              },
              ""type"": ""SignalPlotChart"",
              ""width"": 680
          },
          {
              ""height"": 43,
              ""properties"": {
                  ""DrawBorder"": false,
                  ""Guid"": ""2577f1f1-e9fd-4adc-8e7c-a855f0d59bef"",
                  ""SelectedPeriod"": ""Analysis"",
                  ""ShowTimeGrid"": true,
                  ""ShowValueGrid"": true,
                  ""ShowXAxis"": false,
                  ""ShowYAxis"": true,
                  ""ShowYLabel"": true
              },
              ""type"": ""SleepStagesChart"",
              ""width"": 680
          }
      ]
  }";
            // The heading line makes the result help text rather than pure JSON. A caller that
            // wants to parse the sample must drop everything before the first line break.
            return "Example graph export json body:\n" + jsonEx;
        }

        /// <summary>
        /// Builds the arousal tool sample by serializing a real ArousalToolConfiguration. The
        /// property names and value formats in the output therefore match what Newtonsoft.Json
        /// writes for that class, and they update if the class changes.
        /// </summary>
        public static string CreateArousalToolString()
        {
            // All four Apply flags are set, because those properties are required when the JSON is
            // read back. The durations 5.0, 0.5 and 0.5 are each at least zero, so every condition
            // that Validate passes to Validation.CreateIf is true for this object.
            // SpontaneousArousal has no duration to set.
            var arousalToolConfiguration = new ArousalToolConfiguration
            {
                ApplyRespiratoryArousal = true,
                RespiratoryArousalDuration = 5.0,
                ApplyPLMArousal = true,
                PLMArousalDuration = 0.5,
                ApplyLMArousal = true,
                LMArousalDuration = 0.5,
                ApplySpontaneousArousal = true,
            };
            // Formatting.Indented puts one property on each line. With the default serializer
            // settings, all seven public properties are written, including the four booleans and
            // the three durations.
            return $"Json body:\n" + Newtonsoft.Json.JsonConvert.SerializeObject(arousalToolConfiguration, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns help text holding two sample device configuration XML documents, one for each
        /// pair of device models named in its headings, joined into one string.
        /// </summary>
        public static string CreateDeviceConfigExtraInfo()
        {
            // Only the first sample starts with an XML declaration, so only it is a complete
            // stand-alone file if cut out. Both samples share one layout: a Configuration block
            // holding recording settings, channel definitions, an oximeter entry and a nested
            // Recording block, followed by a Patient block. The second sample adds a battery type,
            // four Channel entries, thirteen EXGChannel entries typed EMG, EEG or EOG, and an
            // EtCO2 entry. Inline XML comments state the allowed values, for example 0 or 1 for
            // SnoreSound and times in compact ISO form. Verbatim literals keep the tabs and line
            // breaks as written.
            return $"T3 and T3S Xml contents: \n \r\n" + @"<?xml version=""1.0"" encoding=""utf-8""?>
<Dalbevik>
	<Configuration>
		<RecordingID>some_id</RecordingID>
		<SnoreSound>1</SnoreSound><!--0 – off, 1 - on-->
		<Pressure>2</Pressure><!--0 1 or 2  0 for no pressure, 1 for nasal pressure, 2 for mask pressure-->
		<Channel>
			<Number>1</Number><!--1 or 2-->
			<Label>EKG</Label>
			<Type>EKG</Type>
			<Unit>V</Unit>
		</Channel>
		<Oximeter>08:6B:D7:24:36:94</Oximeter><!--Oximeter Address or PIN Number-->
		<SignalStatus>0</SignalStatus>
	<Recording>
		<Duration>7</Duration>
		<DateTime>20350506T230000</DateTime><!--Time string is in compact ISO format YYYYMMDDTHHmmSS-->
		<Nights>1</Nights>
	</Recording>
	</Configuration>
	<Patient>
		<ID>123456789</ID>
		<Name>Name Here</Name>
		<DOB>19890216T162089</DOB><!--Time string is in compact ISO format YYYYMMDDTHHmmSS-->
		<Gender>M</Gender><!--M=Male, F=Female-->
		<Height unit=""cm"">170</Height> <!--Always centimeters-->
		<Weight unit=""kg"">100</Weight> <!--Always kg-->
		<SocialSecurityNumber></SocialSecurityNumber>
		<Address></Address>
		<City></City>
		<State></State>
		<PostalCode></PostalCode>
		<Phone></Phone>
		<Email></Email>
	</Patient>
</Dalbevik>  " + $"\n\n A1 and A1S Xml contents: " + @"
<Dalbevik>
	<Configuration>
		<RecordingID>asdf-1234</RecordingID>
		<SnoreSound>0</SnoreSound><!--0 – off, 1 - on-->
		<Pressure>2</Pressure><!--01 or 2-->
		<BatteryType>Lithium</BatteryType>
		<Channel>
			<Number>1</Number>
			<Label>EKG</Label>
			<Type>EKG</Type>
			<Unit>V</Unit>
		</Channel>
		<Channel>
			<Number>2</Number>
			<Label>EKG</Label>
			<Type>EKG</Type>
			<Unit>V</Unit>
		</Channel>
		<Channel>
			<Number>3</Number>
			<Label>EKG</Label>
			<Type>EKG</Type>
			<Unit>V</Unit>
		</Channel>
		<Channel>
			<Number>4</Number>
			<Label>EKG</Label>
			<Type>EKG</Type>
			<Unit>V</Unit>
		</Channel>
		<EXGChannel>
			<Number>1</Number>
			<Type>EMG.Submental</Type>
			<SubType>F</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>2</Number>
			<Type>EMG.Submental</Type>
			<SubType>2</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>3</Number>
			<Type>EMG.Submental</Type>
			<SubType>1</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>4</Number>
			<Type>EEG</Type>
			<SubType>M1</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>5</Number>
			<Type>EEG</Type>
			<SubType>M2</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>6</Number>
			<Type>EEG</Type>
			<SubType>O1</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>7</Number>
			<Type>EEG</Type>
			<SubType>O2</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>8</Number>
			<Type>EEG</Type>
			<SubType>C3</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>9</Number>
			<Type>EEG</Type>
			<SubType>C4</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>10</Number>
			<Type>EEG</Type>
			<SubType>F3</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>11</Number>
			<Type>EEG</Type>
			<SubType>F4</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>12</Number>
			<Type>EOG</Type>
			<SubType>E1</SubType>
		</EXGChannel>
		<EXGChannel>
			<Number>13</Number>
			<Type>EOG</Type>
			<SubType>E2</SubType>
		</EXGChannel>
		<Oximeter>00:00:00:00:00:00</Oximeter><!--Oximeter Address Number-->
		<EtCO2>506568</EtCO2><!--EtCO2 Serial Number-->
		<SignalStatus>0</SignalStatus>
		<Recording>
			<Duration>7</Duration>			
			<DateTime>29990506T230000</DateTime><!--Time string is in compact ISO format YYYYMMDDTHHmmSS-->
			<Nights>1</Nights>
		</Recording>
	</Configuration>	
	<Patient>
		<ID>123456789</ID>
		<Name>John Smith</Name>
		<DOB>19890216T162089</DOB><!--Time string is in compact ISO format YYYYMMDDTHHmmSS-->
		<Gender>M</Gender><!--M=Male, F=Female-->
		<Height unit=""cm"">170</Height> <!--Always centimeters-->
		<Weight unit=""kg"">100</Weight> <!--Always kg-->
		<SocialSecurityNumber></SocialSecurityNumber>
		<Address></Address>
		<City></City>
		<State></State>
		<PostalCode></PostalCode>
		<Phone></Phone>
		<Email></Email>
	</Patient>
</Dalbevik>  ";
        }
    }
}
