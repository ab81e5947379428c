using UnityEngine;

public static class FDFile
{
	/// <summary>
	/// Always returns null whatever the file name.
	/// </summary>
	public static Texture2D LoadTextureFromFile(string _fname)
	{
		return null;
	}
}
