using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace SubtitlesParser.Classes.Parsers
{
    /// <summary>
    /// WebVTT (.vtt): a "WEBVTT" header, then cues as in SubRip with "." before the milliseconds
    /// and the hours optional. NOTE, STYLE and REGION blocks are skipped; tags such as
    /// &lt;i&gt; or &lt;v Name&gt; are removed from the text.
    /// </summary>
    public class WebVttParser : ISubtitlesParser
    {
        private static readonly Regex Tag = new Regex("<[^>]*>");

        public List<SubtitleItem> ParseStream(Stream stream, Encoding encoding)
        {
            var blocks = TextHelpers.SplitBlocks(TextHelpers.ReadLines(stream, encoding));
            if (blocks.Count == 0 || !blocks[0][0].StartsWith("WEBVTT", StringComparison.Ordinal))
                throw new FormatException("No WEBVTT header");
            var items = new List<SubtitleItem>();
            foreach (var block in blocks.Skip(1))
            {
                var item = TextHelpers.ParseCue(block);
                if (item == null)
                    continue;
                item.Lines = item.Lines.Select(line => WebUtility.HtmlDecode(Tag.Replace(line, ""))).ToList();
                items.Add(item);
            }
            if (items.Count == 0)
                throw new FormatException("No WebVTT cue found");
            return items;
        }
    }
}
