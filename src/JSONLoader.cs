using UnityEngine;

public class JSONLoader {
	/// <summary>
	/// The text of the Resources text asset at that path.
	/// </summary>
	public static string LoadResourceTextfile (string path) {
		return Resources.Load<TextAsset> (path).text;
	}
}
