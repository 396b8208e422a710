/*
 * Holds one subtitle cue: start and end in milliseconds plus its text lines, and prints them as a
 * TimeSpan range followed by the lines joined with the platform newline.
 */
using System;
using System.Collections.Generic;


namespace SubtitlesParser.Classes
{    
    public class SubtitleItem
    {
        // timespans are milliseconds
        public int StartTime { get; set; }
        public int EndTime { get; set; }

        public List<string> Lines { get; set; }

        public SubtitleItem()
        {
            Lines = new List<string>( );
        }

        public override string ToString()
        {
            // A StartTime of 61500 ms prints as 00:01:01.5000000.
            TimeSpan start = new System.TimeSpan(0 , 0, 0, 0, StartTime);
            TimeSpan end = new System.TimeSpan(0, 0, 0, 0, EndTime);
            return string.Format("{0} --> {1}: {2}", start.ToString(), end.ToString(), string.Join(System.Environment.NewLine, Lines.ToArray()));
        }
    }

}
