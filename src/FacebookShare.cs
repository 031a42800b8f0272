using UnityEngine;

/// <summary>
/// Shares the game through Facebook's web share page: no SDK and no login.
/// </summary>
[System.Serializable]
public class FacebookShare : MonoBehaviour {

	const string storePage = "https://play.google.com/store/apps/details?id=com.zenvetro.bottlebash&hl=en";
	const string sharePage = "https://www.facebook.com/sharer/sharer.php?u=";

	public bool one;

	public void shareApp () {
		Application.OpenURL (sharePage + System.Uri.EscapeDataString (storePage));
	}

	public void shareScore () {
		string text = "My score: " + PlayerPrefs.GetInt ("Score", 0);
		Application.OpenURL (sharePage + System.Uri.EscapeDataString (storePage) + "&quote=" + System.Uri.EscapeDataString (text));
	}
}
