/// <summary>
/// Supported cubemap face sizes.
/// </summary>
public enum CubemapSize
{
	/// <summary>
	/// Each value equals the face edge in pixels, so casting to int gives the size directly.
	/// </summary>
	Size_2048x2048 = 2048,
	Size_1024x1024 = 1024,
	Size_512x512 = 512,
	Size_256x256 = 256,
	Size_64x64 = 64,
	Size_32x32 = 32
}
