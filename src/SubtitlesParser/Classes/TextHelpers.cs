using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SubtitlesParser.Classes
{
	/// <summary>
	/// Reads a subtitle stream as lines, blocks, times and cues; shared by the parsers.
	/// </summary>
	static class TextHelpers
	{
		// "01:02:03,500", "01:02.500" (WebVTT, no hours) or "0:01:02.50" (SubStation Alpha, centiseconds).
		private static readonly Regex Time = new Regex(@"^(?:(\d+):)?(\d{1,2}):(\d{1,2})[,.](\d{1,3})$");

		/// <summary>
		/// Reads the stream to its end as lines; a byte order mark wins over the encoding given.
		/// </summary>
		public static string[] ReadLines(Stream stream, Encoding encoding)
		{
			using (var reader = new StreamReader(stream, encoding, true, 1024, true))
			{
				return reader.ReadToEnd().TrimStart('\uFEFF').Replace("\r\n", "\n").Split('\n', '\r');
			}
		}

		/// <summary>
		/// Groups the lines into blocks separated by blank lines.
		/// </summary>
		public static List<List<string>> SplitBlocks(string[] lines)
		{
			var blocks = new List<List<string>>();
			var block = new List<string>();
			foreach (var line in lines)
			{
				if (line.Trim().Length > 0)
				{
					block.Add(line.TrimEnd());
				}
				else if (block.Count > 0)
				{
					blocks.Add(block);
					block = new List<string>();
				}
			}
			if (block.Count > 0)
				blocks.Add(block);
			return blocks;
		}

		/// <summary>
		/// Reads a time into milliseconds; the fraction is of a second, so ",5" and ".50" are 500.
		/// </summary>
		public static bool TryParseTime(string text, out int milliseconds)
		{
			milliseconds = 0;
			var match = Time.Match(text.Trim());
			if (!match.Success)
				return false;
			int hours = match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : 0;
			int minutes = int.Parse(match.Groups[2].Value);
			int seconds = int.Parse(match.Groups[3].Value);
			int fraction = int.Parse(match.Groups[4].Value.PadRight(3, '0'));
			milliseconds = ((hours * 60 + minutes) * 60 + seconds) * 1000 + fraction;
			return true;
		}

		/// <summary>
		/// Reads a cue block of SubRip or WebVTT: an optional number or name, a time line
		/// "start --> end" (anything after the end time is ignored), then one or more lines of text.
		/// Returns null for any other block.
		/// </summary>
		public static SubtitleItem ParseCue(List<string> block)
		{
			int timeLine = block[0].Contains("-->") ? 0 : 1;
			if (block.Count <= timeLine + 1)
				return null;
			var times = block[timeLine].Split(new[] { "-->" }, StringSplitOptions.None);
			int start, end;
			if (times.Length != 2 || !TryParseTime(times[0], out start) ||
			    !TryParseTime(times[1].Trim().Split(' ', '\t')[0], out end) || end < start)
				return null;
			var item = new SubtitleItem { StartTime = start, EndTime = end };
			item.Lines.AddRange(block.GetRange(timeLine + 1, block.Count - timeLine - 1));
			return item;
		}
	}
}
