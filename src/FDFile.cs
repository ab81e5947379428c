using UnityEngine;

public static class FDFile
{
	/// <summary>
	/// Returns null when there is no such file; a PNG or JPG comes back at its own size.
	/// </summary>
	public static Texture2D LoadTextureFromFile(string _fname)
	{
		if (!System.IO.File.Exists(_fname))
			return null;
		var texture = new Texture2D(2, 2);
		texture.LoadImage(System.IO.File.ReadAllBytes(_fname));
		return texture;
	}
}
