/*
 * Exports parameters either as text blocks on the console or as indented JSON written to a file or
 * the console. Write rejects a null sequence and picks the path by format. Both paths emit the
 * same four fields per parameter (export id, label, description and unit) and turn null text into
 * empty strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using log4net;
using Newtonsoft.Json;

namespace Lorvitor.ComponentModel
{
    public static class ParameterInfoWriter
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ParameterInfoWriter));

        public static void Write(IEnumerable<IParameter> parameters, OutputFormat format, string outputPath = null)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // Only StdOut and Json are handled. Any other value, including an integer cast to
            // OutputFormat, throws ArgumentOutOfRangeException.
            switch (format)
            {
                case OutputFormat.StdOut:
                    WriteToStdOut(parameters);
                    break;
                case OutputFormat.Json:
                    WriteToJson(parameters, outputPath);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(format), format, "Unknown output format");
            }
        }

        /// <summary>
        /// Each parameter prints four lines and then a separator of 40 dashes.
        /// </summary>
        private static void WriteToStdOut(IEnumerable<IParameter> parameters)
        {
            foreach (var param in parameters)
            {
                Console.WriteLine($"Id: {param.GetExportId()}");
                Console.WriteLine($"Label: {param.Label ?? string.Empty}");
                Console.WriteLine($"Description: {param.Description ?? string.Empty}");
                Console.WriteLine($"Unit: {param.Unit ?? string.Empty}");
                Console.WriteLine(new string('-', 40));
            }
        }

        private static void WriteToJson(IEnumerable<IParameter> parameters, string outputPath)
        {
            // The anonymous objects fix the JSON property names as Id, Label, Description and
            // Unit. An empty input serializes to an empty array.
            var content = JsonConvert.SerializeObject(parameters.Select(p => new
            {
                Id = p.GetExportId(),
                Label = p.Label ?? string.Empty,
                Description = p.Description ?? string.Empty,
                Unit = p.Unit ?? string.Empty
            }), Formatting.Indented);

            // A null or empty path sends the JSON to the console instead of a file.
            if(string.IsNullOrEmpty(outputPath))
            {
                Console.WriteLine(content);
                return;
            }

            // Replaces any existing file at the path. IO errors are not caught and reach the
            // caller.
            File.WriteAllText(outputPath, content);
        }
    }
}
