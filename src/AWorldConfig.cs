/*
 * Editor-created asset describing one world and its clown images. LoadWorld must run before
 * ClownSprites is read, because the list stays null until then and is rebuilt from ClownsImages on
 * every call.
 */
using System.Collections.Generic;

using UnityEngine;

[CreateAssetMenu(fileName = "One World Config New", menuName = "Obremex/One World Config", order = 1)]
public class AWorldConfig : ScriptableObject
{
	public int AppearanceOrder;
	public string ID;
	public Texture2D imageWorldBackground;
	public string WorldName;
	public bool UseDoor;
	public Texture2D ImageWorldDoor;

	public List<Texture2D> ClownsImages;

	private List<Sprite> clownSprites;
	public List<Sprite> ClownSprites => clownSprites;

	public void LoadWorld()
	{
		clownSprites = new List<Sprite>();
		foreach(Texture2D t in ClownsImages)
		{
			// Each sprite covers the whole texture, and the pivot (0.5, 0) anchors it at bottom
			// centre.
			Sprite s = Sprite.Create(t, new Rect(0.0f, 0.0f, t.width, t.height), new Vector2(0.5f, 0));
			clownSprites.Add(s);
		}
	}
}
