/*
 * Checks SubParser.ParseStream on UTF-8 streams built the way SubtitleController hands them over.
 * Each test covers a rule of one format (SubRip, WebVTT, SubStation Alpha) or the error thrown for
 * unknown text. Times are compared in milliseconds and text as the cue's Lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SubtitlesParser.Classes;
using SubtitlesParser.Classes.Parsers;
using Xunit;

namespace VRPlayer.Tests
{
    /// <summary>
    /// The rules of SubParser and its formats, called as SubtitleController calls them.
    /// </summary>
    public class SubtitleParserTests
    {
        // The stream is left at its end, as SubtitleController.LoadNetSubtitleImpl passes it.
        private static List<SubtitleItem> Parse(string text)
        {
            var stream = new MemoryStream();
            var bytes = Encoding.UTF8.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
            // The stream position is left at its end, not reset to 0, so ParseStream must rewind
            // the stream itself to find any cue.
            return new SubParser().ParseStream(stream, Encoding.UTF8, null);
        }

        [Fact]
        public void SubRipCueKeepsAllItsLines()
        {
            // With CRLF line ends, both text lines stay separate entries of the single cue.
            var items = Parse("1\r\n00:00:01,000 --> 00:00:02,000\r\nFirst line\r\nSecond line\r\n");
            Assert.Equal(new[] { "First line", "Second line" }, items.Single().Lines);
        }

        [Fact]
        public void SubRipTimesWithHoursAreReadAfterAByteOrderMark()
        {
            var items = Parse("\uFEFF01:02:03,500 --> 01:02:04,250\nText\n");
            // 01:02:03,500 is 3600000 + 120000 + 3000 + 500 = 3723500 ms. The text starts with a
            // byte order mark and has no cue number.
            Assert.Equal(3723500, items[0].StartTime);
            Assert.Equal(3724250, items[0].EndTime);
        }

        [Fact]
        public void SubRipSkipsABrokenCue()
        {
            var items = Parse("1\n00:00:01,000 --> 00:00:02,000\nOne\n\n" +
                              "2\n00:00:0x,000 --> 00:00:04,000\nBroken\n\n" +
                              "3\n00:00:05,000 --> 00:00:06,000\nThree\n");
            // The cue with "0x" in its time is dropped while the cues before and after it remain.
            Assert.Equal(new[] { "One", "Three" }, items.Select(item => item.Lines[0]));
        }

        [Fact]
        public void TextInNoKnownFormatThrows()
        {
            Assert.Throws<FormatException>(() => Parse("Just some words.\nNo times here.\n"));
        }

        [Fact]
        public void WebVttCueLosesItsTagsAndNotes()
        {
            // The NOTE block, the cue id "intro" and the "align:start" setting carry no text.
            // 01:02.500 has no hours field and equals 62500 ms.
            var items = Parse("WEBVTT\n\nNOTE a comment\n\nintro\n01:02.500 --> 01:04.000 align:start\n" +
                              "<v Ann>Hello</v> &amp; <i>bye</i>\n");
            Assert.Equal(62500, items.Single().StartTime);
            // Voice and italic tags are removed and "&amp;" becomes "&".
            Assert.Equal(new[] { "Hello & bye" }, items[0].Lines);
        }

        [Fact]
        public void SubStationAlphaDialoguesComeInTimeOrder()
        {
            var items = Parse("[Script Info]\nScriptType: v4.00+\n\n[Events]\n" +
                              "Format: Layer, Start, End, Style, Name, MarginL, MarginR, MarginV, Effect, Text\n" +
                              "Dialogue: 0,0:00:05.00,0:00:06.00,Default,,0,0,0,,Later\n" +
                              "Dialogue: 0,0:00:01.50,0:00:02.00,Default,,0,0,0,,{\\i1}Yes, first{\\i0}\\Nsecond line\n");
            // The dialogue at 0:00:01.50 (1500 ms) comes first although it is written second.
            Assert.Equal(1500, items[0].StartTime);
            // The {\i1} and {\i0} override blocks are removed, and \N splits the text into two
            // lines.
            Assert.Equal(new[] { "Yes, first", "second line" }, items[0].Lines);
            Assert.Equal("Later", items[1].Lines[0]);
        }
    }
}
