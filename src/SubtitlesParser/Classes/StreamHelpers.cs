using System.IO;

namespace SubtitlesParser.Classes
{
	/// <summary>
	/// Copies a readable stream into memory.
	/// </summary>
	static class StreamHelpers
	{
		/// <summary>
		/// Returns a copy of the provided stream. You must manual call the Dispose method of the orginal stream after the Copy.
		/// </summary>
		public static Stream CopyStream(Stream inputStream)
		{
			// Returns a copy of the provided stream.
			// The returned stream uses a MemoryStream as a backing store,
			//    and because the data is stored in a single byte[]
			//    this method is best for only "small" streams.
			var ms = new System.IO.MemoryStream();
			int read;
			// Reads in 1024-byte chunks until Read returns 0, which marks the end of the input.
			do {
				var buffer = new byte[1024];
				read = inputStream.Read(buffer,0,1024);
				ms.Write(buffer,0,read);
			} while (inputStream.CanRead && read > 0);

			ms.ToArray();

			return ms;
		}
	}
}
