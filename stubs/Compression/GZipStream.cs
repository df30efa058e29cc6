// Stand-in for Unity.IO.Compression (the GZip port shipped with Unity plug-ins): hands on to System.IO.Compression.
using System.IO;

namespace Unity.IO.Compression
{
	public enum CompressionMode
	{
		Decompress,
		Compress
	}

	public class GZipStream : System.IO.Compression.GZipStream
	{
		public GZipStream(Stream stream, CompressionMode mode)
			: base(stream, ToSystem(mode))
		{
		}

		public GZipStream(Stream stream, CompressionMode mode, bool leaveOpen)
			: base(stream, ToSystem(mode), leaveOpen)
		{
		}

		static System.IO.Compression.CompressionMode ToSystem(CompressionMode mode)
		{
			return mode == CompressionMode.Compress ? System.IO.Compression.CompressionMode.Compress : System.IO.Compression.CompressionMode.Decompress;
		}
	}
}
