using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SubtitlesParser.Classes.Parsers
{
    /// <summary>
    /// Parses a subtitle stream in any of the formats below. They match the extensions that
    /// PluginUtils.SubtitleUtil searches for (.srt, .vtt, .ass, .ssa): keep the two lists in step.
    /// </summary>
    public class SubParser
    {
        // The formats with a header are tried before SubRip, which has none.
        private static readonly ISubtitlesParser[] Parsers =
        {
            new WebVttParser(),
            new SubStationAlphaParser(),
            new SubRipParser()
        };

        /// <summary>
        /// Reads the whole stream from its start (a stream just written is rewound) with the parser
        /// given, or with each parser in turn when it is null, and returns the items in time order.
        /// Throws a FormatException when no format fits.
        /// </summary>
        public List<SubtitleItem> ParseStream(Stream stream, Encoding encoding, ISubtitlesParser format)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            var copy = StreamHelpers.CopyStream(stream);
            foreach (var parser in format != null ? new[] { format } : Parsers)
            {
                copy.Position = 0;
                try
                {
                    return parser.ParseStream(copy, encoding).OrderBy(item => item.StartTime).ToList();
                }
                catch (FormatException)
                {
                }
            }
            throw new FormatException("No subtitle format fits the stream");
        }
    }
}
