/*
 * Scans the trimmed lines and tracks whether they are inside the [Events] section. It takes the
 * column order from that section's Format line and turns each later Dialogue line into a
 * SubtitleItem, finding Start and End by column name. Dialogue lines outside [Events] or before a
 * Format line are ignored. Throws FormatException when no dialogue is read, which lets SubParser
 * try its next parser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SubtitlesParser.Classes.Parsers
{
    /// <summary>
    /// SubStation Alpha (.ssa) and Advanced SubStation Alpha (.ass): the "Dialogue:" lines of the
    /// [Events] section, read by its "Format:" line. Override codes such as {\i1} are removed,
    /// "\N" breaks a line and "\h" is a space.
    /// </summary>
    public class SubStationAlphaParser : ISubtitlesParser
    {
        private static readonly Regex Override = new Regex(@"\{[^}]*\}");

        public List<SubtitleItem> ParseStream(Stream stream, Encoding encoding)
        {
            var items = new List<SubtitleItem>();
            bool inEvents = false;
            string[] format = null;
            foreach (var line in TextHelpers.ReadLines(stream, encoding).Select(line => line.Trim()))
            {
                if (line.StartsWith("[", StringComparison.Ordinal))
                {
                    // Any other section header ends the events section, so Dialogue lines under it
                    // are ignored.
                    inEvents = line.Equals("[Events]", StringComparison.OrdinalIgnoreCase);
                }
                else if (inEvents && line.StartsWith("Format:", StringComparison.Ordinal))
                {
                    format = line.Substring("Format:".Length).Split(',').Select(field => field.Trim()).ToArray();
                    // Text must be the last column because the Dialogue split is capped at the
                    // column count. A bad Format line aborts the whole parse instead of being
                    // skipped.
                    if (!format.Contains("Start") || !format.Contains("End") || format[format.Length - 1] != "Text")
                        throw new FormatException("No Start, End and Text in the Format line");
                }
                else if (inEvents && format != null && line.StartsWith("Dialogue:", StringComparison.Ordinal))
                {
                    // The text is the last field, so it keeps its commas.
                    var fields = line.Substring("Dialogue:".Length).Split(new[] { ',' }, format.Length);
                    int start, end;
                    // Example: with columns "Layer, Start, End, Style, Text", the line
                    // "0,0:00:01.50,0:00:03.00,Default,Hi, there" gives five fields with the text
                    // "Hi, there". Its start is 1500 ms, since "50" is padded to "500".
                    if (fields.Length != format.Length ||
                        !TextHelpers.TryParseTime(fields[Array.IndexOf(format, "Start")], out start) ||
                        !TextHelpers.TryParseTime(fields[Array.IndexOf(format, "End")], out end))
                        continue;
                    var text = Override.Replace(fields[fields.Length - 1], "").Replace(@"\h", " ");
                    var item = new SubtitleItem { StartTime = start, EndTime = end };
                    // Both "\N" and "\n" break the text, and each part is trimmed.
                    item.Lines.AddRange(text.Split(new[] { @"\N", @"\n" }, StringSplitOptions.None).Select(part => part.Trim()));
                    items.Add(item);
                }
            }
            if (items.Count == 0)
                throw new FormatException("No SubStation Alpha dialogue found");
            return items;
        }
    }
}
