/*
 * Implementations read a stream in the given encoding and return a list of subtitle items.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SubtitlesParser.Classes.Parsers
{
    public interface ISubtitlesParser
    {
        List<SubtitleItem> ParseStream(Stream stream, Encoding encoding);
    }
}
