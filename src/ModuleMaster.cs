/*
 * Gives each ModulePlaceholder in the scene a random sprite from a Resources folder. Start passes
 * the folder name "City" to lateStart, which fills moduleDic through createDic and then looks up
 * each placeholder's key, changing the sprite only where that key has a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ModuleMaster : MonoBehaviour {

	public Texture2D txt;
	
	static string module_keyWord = "City";
	
	public Dictionary<string, List<Sprite>> moduleDic = new Dictionary<string, List<Sprite>>();

	void Start() {
		lateStart (module_keyWord);
	}
	
	public void lateStart(string keyWord) {
		createDic (keyWord);
		
		foreach(ModulePlaceholder mp in FindObjectsOfType<ModulePlaceholder>()){
			
			string spriteKey_new = mp.getSpriteKey_new();
			
			if(moduleDic.ContainsKey(spriteKey_new)){
				int rndCountModules = moduleDic[spriteKey_new].Count;
				Sprite newSprite = moduleDic[spriteKey_new][Util.getRandom(0, rndCountModules)];
				print (rndCountModules);
				mp.visual.sprite = newSprite;
			}
		}
	}
	
	/// <summary>
	/// Keys each sprite as ModulePlaceholder.getSpriteKey_new keys a sprite name.
	/// </summary>
	public void createDic(string keyword){
		foreach (Sprite s in Resources.LoadAll<Sprite>(keyword)) {
			// The key is the third '-'-separated part of the name, so "a-b-door-c" gives "door",
			// and a name with fewer than two dashes throws; a name containing "xs" anywhere gets
			// "xs" appended, giving "doorxs".
			string key = s.name.Split ('-') [2];
			if (s.name.Contains ("xs")) {
				key += "xs";
			}
			// moduleDic is never cleared, so a second createDic call on the same folder adds every
			// sprite to its list a second time.
			if (!moduleDic.ContainsKey (key)) {
				moduleDic.Add (key, new List<Sprite> ());
			}
			moduleDic [key].Add (s);
		}
	}
}
