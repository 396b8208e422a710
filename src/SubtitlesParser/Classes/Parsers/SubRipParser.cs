using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SubtitlesParser.Classes.Parsers
{
    /// <summary>
    /// SubRip (.srt): blocks of a number, "00:01:02,500 --> 00:01:04,000" and the text lines.
    /// A broken block is skipped.
    /// </summary>
    public class SubRipParser : ISubtitlesParser
    {
        public List<SubtitleItem> ParseStream(Stream stream, Encoding encoding)
        {
            var items = new List<SubtitleItem>();
            foreach (var block in TextHelpers.SplitBlocks(TextHelpers.ReadLines(stream, encoding)))
            {
                var item = TextHelpers.ParseCue(block);
                if (item != null)
                    items.Add(item);
            }
            if (items.Count == 0)
                throw new FormatException("No SubRip cue found");
            return items;
        }
    }
}
