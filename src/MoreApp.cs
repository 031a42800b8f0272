/*
 * Shows a scrolling "More Apps" list of five rows, each a thumbnail beside a button that opens a
 * store page, and loads the Startup scene when Escape is held. OnGUI redraws everything on every
 * GUI event: a full-screen background, a title in the top 40 pixels, then a scroll view holding
 * the rows. Rows are 100 pixels tall and placed at 102-pixel steps, which leaves a 2-pixel gap
 * between them.
 */
using UnityEngine;

[System.Serializable]
public class MoreApp : MonoBehaviour {
	
	public Texture2D saibabaIMG;
	public Texture2D ShreenathjiIMG;
	public Texture2D SwamiNarayanIMG;
	public Texture2D TirupatiBalajiIMG;
	public Texture2D ValentineIMG;
	/// <summary>
	/// Keeps the scroll offset between OnGUI calls, since BeginScrollView returns the updated value
	/// each time.
	/// </summary>
	public Vector2 scrollPosition = Vector2.zero;
	public GUISkin skin;
	public Texture2D background;
	public Texture2D listBackground;
	
	public void Update(){
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("Startup");
		}
	}

	public void OnGUI () {
		
		GUI.skin = skin;
		//Background Image
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
	
		GUI.Label(new Rect(0,0,Screen.width,40),"More Apps");
		
		// The view area starts below the 40-pixel title. Content is 550 pixels tall: the last row
		// ends at 408 + 100 = 508. It is 20 pixels narrower than the screen, to leave room for a
		// scrollbar. Neither scrollbar is forced on.
		scrollPosition = GUI.BeginScrollView(new Rect(0,40,Screen.width,Screen.height),scrollPosition,new Rect(0,0,Screen.width-20,550),false,false);

			//--------------------
			GUI.BeginGroup(new Rect(0,0,Screen.width,100));
		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, 100), listBackground);
			
			// The 100x100 thumbnail and the button starting at x = 100 with width Screen.width -
			// 100 together span the full row.
			GUI.DrawTexture(new Rect(0, 0, 100, 100), saibabaIMG);
			
			// GUI.Button returns true only in the event that completes a click, so the page opens
			// once per click.
			if(GUI.Button(new Rect(100,0,Screen.width - 100,100),"SaiBaba Live WallPaper"))
			{
				Application.OpenURL("https://market.android.com/details?id=com.drabevik.saibaba");
			}
			
			GUI.EndGroup();
			//--------------------
			//--------------------
			GUI.BeginGroup(new Rect(0,102,Screen.width,100));
		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, 100), listBackground);
			
			GUI.DrawTexture(new Rect(0, 0, 100, 100), ShreenathjiIMG);
			
			if(GUI.Button(new Rect(100,0,Screen.width - 100,100),"Shreenathji Live WallPaper"))
			{
				Application.OpenURL("https://market.android.com/details?id=com.drabevik.shreenathji");
			}
			
			GUI.EndGroup();
			//--------------------
			//--------------------
			GUI.BeginGroup(new Rect(0,204,Screen.width,100));
		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, 100), listBackground);
			
			GUI.DrawTexture(new Rect(0, 0, 100, 100), SwamiNarayanIMG);
			
			if(GUI.Button(new Rect(100,0,Screen.width - 100,100),"Swaminarayn Live WallPaper"))
			{
				Application.OpenURL("https://market.android.com/details?id=com.drabevik.swaminarayan");
			}
			
			GUI.EndGroup();
			//--------------------
			//--------------------
			GUI.BeginGroup(new Rect(0,306,Screen.width,100));
		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, 100), listBackground);
			
			GUI.DrawTexture(new Rect(0, 0, 100, 100), TirupatiBalajiIMG);
			
			if(GUI.Button(new Rect(100,0,Screen.width - 100,100),"TirupatiBalaji Live WallPaper"))
			{
				Application.OpenURL("https://market.android.com/details?id=com.drabevik.tirupatibalaji");
			}
			
			GUI.EndGroup();
			//--------------------
			//--------------------
			GUI.BeginGroup(new Rect(0,408,Screen.width,100));
		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, 100), listBackground);
			
			GUI.DrawTexture(new Rect(0, 0, 100, 100), ValentineIMG);
			
			if(GUI.Button(new Rect(100,0,Screen.width - 100,100),"Valentine Live WallPaper"))
			{
				Application.OpenURL("https://market.android.com/details?id=com.drabevik.valentine");
			}
			
			GUI.EndGroup();
			//--------------------
		GUI.EndScrollView();
	}
	public void Main () {}
}
