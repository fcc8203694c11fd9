/*
 * Deserializes JSON with Json.NET and returns failures as values in an Either instead of throwing.
 * The file variant reads the whole file and hands the text to the string variant.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using OneOf;


namespace Lorvitor.ComponentModel
{
    public static class ParsingUtilities
    {
        public static Either<Exception, T> TryReadAndParseJson<T>(string filePath)
        {
            try
            {
                using (var reader = new StreamReader(filePath))
                {
                    return TryParseJson<T>(reader.ReadToEnd());
                }
            }
            catch (Exception e)
            {
                // Catches file errors such as a missing path. Parse errors never get here, because
                // TryParseJson returns them.
                return e;
            }
        }

        public static Either<Exception, T> TryParseJson<T>(string jsonContent)
        {
            // Blank or whitespace-only text yields a JsonException and the deserializer is not
            // called.
            if (string.IsNullOrWhiteSpace(jsonContent))
            {
                return new JsonException("Invalid json body");
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(jsonContent);
            }
            catch (Exception e)
            {
                return e;
            }
        }
    }
}
