// Part of the TX Text Control stand-in (which can't be had here): plain RTF reading and writing for
// ServerTextControl: paragraphs, tabs, line breaks, special characters and \field groups; all
// formatting is dropped on reading and none is written.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace TXTextControl
{
    internal static class Rtf
    {
        public static string Write(List<List<object>> paragraphs)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Arial;}}");
            foreach (var items in paragraphs)
            {
                foreach (var item in items)
                    if (item is ApplicationField f)
                        sb.Append(@"{\field{\*\fldinst ").Append(Escape(ServerTextControl.Instruction(f))).Append(@"}{\fldrslt ").Append(Escape(f.Text)).Append("}}");
                    else sb.Append(Escape((string)item));
                sb.Append(@"\par").Append("\r\n");
            }
            return sb.Append('}').ToString();
        }

        private static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (char c in text ?? "")
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c == '\t') sb.Append(@"\tab ");
                else if (c == '\n') sb.Append(@"\line ");
                else if (c > 127) sb.Append(@"\u").Append((short)c).Append('?');
                else sb.Append(c);
            return sb.ToString();
        }

        private class Group { public bool Skip; public StringBuilder Target; public bool Field; public StringBuilder Instruction, Result; }

        public static List<List<object>> Read(string rtf)
        {
            var paragraphs = new List<List<object>>();
            var items = new List<object>();
            var text = new StringBuilder();
            var stack = new Stack<Group>();
            var g = new Group { Target = text };
            int skipChars = 0;
            void Flush() { if (text.Length > 0) { items.Add(text.ToString()); text.Clear(); } }
            void Put(string s) { if (g.Skip) return; if (skipChars > 0) { skipChars--; return; } g.Target.Append(s); }

            for (int i = 0; i < rtf.Length; i++)
            {
                char c = rtf[i];
                if (c == '{') { stack.Push(g); g = new Group { Skip = g.Skip, Target = g.Target }; }
                else if (c == '}')
                {
                    var closed = g;
                    g = stack.Count > 0 ? stack.Pop() : g;
                    if (closed.Field && !g.Skip)
                    {
                        Flush();
                        items.Add(ServerTextControl.ParseField(closed.Instruction.ToString(), closed.Result.ToString()));
                    }
                }
                else if (c == '\\' && i + 1 < rtf.Length)
                {
                    char n = rtf[i + 1];
                    if (!char.IsLetter(n))
                    {
                        i++;
                        if (n == '\'' && i + 2 < rtf.Length) { Put(Encoding.GetEncoding(1252).GetString(new[] { byte.Parse(rtf.Substring(i + 1, 2), NumberStyles.HexNumber) })); i += 2; }
                        else if (n == '*') g.Skip = true;
                        else if (n == '\\' || n == '{' || n == '}') Put(n.ToString());
                        continue;
                    }
                    int start = ++i;
                    while (i < rtf.Length && char.IsLetter(rtf[i])) i++;
                    string word = rtf.Substring(start, i - start);
                    int numStart = i;
                    if (i < rtf.Length && (rtf[i] == '-' || char.IsDigit(rtf[i]))) { i++; while (i < rtf.Length && char.IsDigit(rtf[i])) i++; }
                    string number = rtf.Substring(numStart, i - numStart);
                    if (i >= rtf.Length || rtf[i] != ' ') i--;
                    switch (word)
                    {
                        case "par": if (!g.Skip && g.Target == text) { Flush(); paragraphs.Add(items); items = new List<object>(); } break;
                        case "line": Put("\n"); break;
                        case "tab": Put("\t"); break;
                        case "u": Put(((char)short.Parse(number)).ToString()); skipChars = 1; break;
                        case "field": g.Field = !g.Skip; g.Instruction = new StringBuilder(); g.Result = new StringBuilder(); break;
                        case "fldinst": { var f = FieldOf(stack); if (f != null) { g.Skip = false; g.Target = f.Instruction; } break; }
                        case "fldrslt": { var f = FieldOf(stack); if (f != null) { g.Skip = false; g.Target = f.Result; } break; }
                        // Picture, header and footer groups are skipped along with the font,
                        // colour and style tables, so their content is lost on loading. TX Text
                        // Control loads the images, headers and footers of an RTF document.
                        case "fonttbl": case "colortbl": case "stylesheet": case "info": case "pict": case "header": case "footer": g.Skip = true; break;
                    }
                }
                else if (c != '\r' && c != '\n') Put(c.ToString());
            }
            Flush();
            if (items.Count > 0) paragraphs.Add(items);
            return paragraphs;
        }

        /// <summary>The \field group that a \fldinst or \fldrslt group sits in.</summary>
        private static Group FieldOf(Stack<Group> stack) => stack.FirstOrDefault(s => s.Field);
    }
}
