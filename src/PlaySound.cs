/*
 * Plays all of the game's audio: background music chosen by act, one-shot and looping effects
 * chosen by enum, and footsteps chosen by the surface under a field. Every clip plays on a new
 * instance of soundPrefab at 30% of the prefab's volume. Non-interface sources also get a low-pass
 * filter whose cutoff is shared through a static value. Field-to-footstep lists are built once in
 * setupFieldSounds and read by playStep_.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlaySound : MonoBehaviour {
	/// <summary>
	/// Only the static playSound checks this flag; the background music checks Data.d's settings
	/// instead.
	/// </summary>
	public static bool enableSound = true;

	public AudioClip bridge_block;

	public AudioClip combine;
	public AudioClip devide;

	public AudioClip select_one;
	public AudioClip select_deselect;

	public AudioClip suck;
	public AudioClip spray;

	public AudioClip wall;

	public AudioClip start_fly;
	public AudioClip fly_loop;

	public AudioClip exit_enter;
	public AudioClip exit_leave;

	public AudioClip boat_block_col;
	public AudioClip boat_block_side;
	public AudioClip boat_block_colAndSide;

	public AudioClip boat_cross_1;
	public AudioClip boat_cross_2;

	public AudioClip remote_button_enter_1;
	public AudioClip remote_button_enter_2;
	public AudioClip remote_button_leave_1;
	public AudioClip remote_button_leave_2;
	public AudioClip remote_connect;
	public AudioClip remote_disconnect;

	public AudioClip ui_continue_hover;
	public AudioClip ui_menu_click;
	public AudioClip ui_menu_open;
	public AudioClip ui_menu_close;
	public AudioClip ui_menuOpener_hover;

	public List<AudioClip> allStepSounds = new List<AudioClip>();

	public AudioSource soundPrefab;
	public List<AudioClip> ui_menu_hover;
	public List<AudioClip> ui_continue_click;

	public List<AudioClip> stepClips_l;
	public List<AudioClip> stepClips_r;

	public List<GameObject> musicPrefabs;
	/// <summary>
	/// Built by setupFieldSounds; every field passed to playStep_ must be in it.
	/// </summary>
	private Dictionary<Field, List<AudioClip>> fieldSounds = new Dictionary<Field, List<AudioClip>> ();

	public void Start()
	{
		// lateStart runs here only when the scene has no Data object.
		if (FindObjectOfType<Data> () == null) {
			lateStart ();
		}
	}

	public void lateStart()
	{
		startBackground ();
		setupFieldSounds ();

	}
	public void startBackground()
	{
		// Music plays when no Data.d exists, or when sound is enabled and music is not disabled.
		// The act number minus one, clamped at 0, picks the entry in musicPrefabs.
		if (Data.d == null || (Data.d.enableSound && (!Data.d.disableMusic))) {
			int i = Data.getActNumber (Util.loadedLevelName ()) - 1;
			if (i < 0) {
				i = 0;
			}
			// currentPlayingIndex is static and the music sources persist across scenes, so music
			// only restarts when the act changes. When it does, the old BackgroundSound objects
			// are destroyed first. Then one persistent looping source is made for each AudioSource
			// in the chosen prefab.
			if (i != currentPlayingIndex) {
				foreach (BackgroundSound bg in FindObjectsOfType<BackgroundSound>()) {
					Destroy (bg.gameObject);
				}

				foreach (AudioSource s in musicPrefabs [i].GetComponentsInChildren<AudioSource> ()) {
					AudioSource newS = playDontDestroy (s.clip);
					newS.gameObject.AddComponent<BackgroundSound> ();
				}
				currentPlayingIndex = i;
			}
		}
	}
	public static int currentPlayingIndex = -1;
	/// <summary>
	/// Default footstep key per act, indexed by act number minus one; an act beyond the ninth entry
	/// is out of range.
	/// </summary>
	private static string[] defaultFootstepKey = {"wood", "metall", "metall", "metall", "metall", "metall", "metall", "metall", "metall"};

	public enum SoundName { bridge_block, combine, devide, select_one, select_deselect, suck, spray
		, wall, start_fly, fly_loop, exit_enter, exit_leave
		, boat_block_col, boat_block_side, boat_block_colAndSide 
		, boat_cross_1, boat_cross_2
		, remote_button_enter_1, remote_button_enter_2, remote_button_leave_1, remote_button_leave_2
		, remote_connect, remote_disconnect
		, ui_continue_hover, ui_continue_click, ui_menu_hover, ui_menu_click, ui_menu_open, ui_menu_close, ui_menuOpener_hover
	}


	public static void playSound(SoundName s)
	{
		if (!enableSound) {
			return;
		}
		FindObjectOfType<PlaySound> ().play (s);
	}




	/// <summary>
	/// Picks a footstep key for each field. Non-wall bridges, remote bridges, boats and torch
	/// triggers each have their own key. Any other field takes its key from the module name: each
	/// table entry found in the name overwrites the key, so when several match, the last one
	/// enumerated wins. Every step clip whose name contains the key is listed. Dictionary.Add
	/// throws if a field is registered twice.
	/// </summary>
	public void setupFieldSounds()
	{
		Dictionary<string, string> obKeyValue = new Dictionary<string, string> ();
		obKeyValue.Add ("Tree", "wood");
		obKeyValue.Add ("City", "metall");
		obKeyValue.Add ("Fibers", "wood");
		obKeyValue.Add ("Hands", "vulkan");
		obKeyValue.Add ("Mold-", "fluffy");
		obKeyValue.Add ("Shard", "wood");
		obKeyValue.Add ("Coral-", "wood");

		foreach (Field f in FindObjectsOfType<Field>()) {
			int i = Data.getActNumber (Util.loadedLevelName ()) - 1;
			if (i < 0) {
				i = 0;
			}
			string key = defaultFootstepKey [i];

			Crossable cross = f.GetComponentInParent<Crossable> ();
			TriggerInteractive triggerInt = f.GetComponent<TriggerInteractive> ();
			if (cross != null) {
				if (cross is Bridge && !((Bridge)cross).isWall) {
					key = "footsteps_bridge";
				} else if (cross is RemoteBridge) {
					key = "footsteps_remote";
				} else if (cross is Boat) {
					key = "footsteps_boat";
				}


			} else if (triggerInt != null && triggerInt.triggered != null && triggerInt.triggered is Torch) {
				key = "footsteps_boat";
			} else {
				string name = f.getModuleName ();
				foreach (string s in obKeyValue.Keys) {
					if (name.Contains(s)) {
						key = obKeyValue [s];
					}
				}
			}
			Debug.Log (f.name + "_" + f.getModuleName ());

			List<AudioClip> cList = new List<AudioClip> ();
			foreach (AudioClip a in allStepSounds) {
				
				if (a.name.Contains (key)) {
					cList.Add (a);
				}
			}
			fieldSounds.Add (f, cList);
		}


	}
	/// <summary>
	/// Maps the enum to its clip field. The two list-backed entries pick a random clip from their
	/// list, and only fly_loop plays looping.
	/// </summary>
	public void play(SoundName s)
	{
		AudioClip toPlay = null;
		bool loop = false;
		switch (s) {
		case SoundName.bridge_block:
			toPlay = bridge_block;
			break;
		case SoundName.combine:
			toPlay = combine;
			break;
		case SoundName.devide:
			toPlay = devide;
			break;
		case SoundName.select_one:
			toPlay = select_one;
			break;
		case SoundName.select_deselect:
			toPlay = select_deselect;
			break;
		case SoundName.suck:
			toPlay = suck;
			break;
		case SoundName.spray:
			toPlay = spray;
			break;
		case SoundName.wall:
			toPlay = wall;
			break;
		case SoundName.exit_enter:
			toPlay = exit_enter;
			break;
		case SoundName.exit_leave:
			toPlay = exit_leave;
			break;

		case SoundName.fly_loop:
			toPlay = fly_loop;
			loop = true;
			break;
		case SoundName.start_fly:
			toPlay = start_fly;
			break;
		case SoundName.boat_block_col:
			toPlay = boat_block_col;
			break;
		case SoundName.boat_block_side:
			toPlay = boat_block_side;
			break;
		case SoundName.boat_block_colAndSide:
			toPlay = boat_block_colAndSide;
			break;
		case SoundName.boat_cross_1:
			toPlay = boat_cross_1;
			break;
		case SoundName.boat_cross_2:
			toPlay = boat_cross_2;
			break;
		case SoundName.remote_button_enter_1:
			toPlay = remote_button_enter_1;
			break;
		case SoundName.remote_button_enter_2:
			toPlay = remote_button_enter_2;
			break;
		case SoundName.remote_button_leave_1:
			toPlay = remote_button_leave_1;
			break;
		case SoundName.remote_button_leave_2:
			toPlay = remote_button_leave_2;
			break;
		case SoundName.remote_connect:
			toPlay = remote_connect;
			break;
		case SoundName.remote_disconnect:
			toPlay = remote_disconnect;
			break;
		case SoundName.ui_continue_hover:
			toPlay = ui_continue_hover;
			break;
		case SoundName.ui_continue_click:
			toPlay = Util.selectRandom (ui_continue_click);
			break;
		case SoundName.ui_menu_hover:
			toPlay = Util.selectRandom (ui_menu_hover);
			break;
		case SoundName.ui_menu_click:
			toPlay = ui_menu_click;
			break;			
		case SoundName.ui_menu_open:
			toPlay = ui_menu_open;
			break;
		case SoundName.ui_menu_close:
			toPlay = ui_menu_close;
			break;
		case SoundName.ui_menuOpener_hover:
			toPlay = ui_menuOpener_hover;
			break;
		default:
			toPlay = null;
			break;


		}
		StartCoroutine (playAndDestroy (toPlay, loop));
	}


	public static void playStep(bool isLeft, Field f, bool isSelectionSound = false)
	{
		FindObjectOfType<PlaySound> ().playStep_ (isLeft, f, isSelectionSound);
	}
	public void playStep_(bool isLeft, Field f, bool isSelectionSound)
	{

		// A field missing from fieldSounds throws here. The list is narrowed to clips whose names
		// end with the foot suffix, or with "get up" for a selection sound. If nothing matches,
		// the whole list is used, and nothing plays when the list is empty.
		List<AudioClip> aList = fieldSounds [f];
		string cutPrefix = "_r";
		if (isLeft) {
			cutPrefix = "_l";
		}
		if (isSelectionSound) {
			cutPrefix = "get up";
		}
		List<AudioClip> new_l = new List<AudioClip>();
		foreach (AudioClip a in aList) {
			if (a.name.EndsWith (cutPrefix)) {
				new_l.Add (a);
			}
		}
		if (new_l.Count > 0) {
			aList = new_l;
		}

		if (aList.Count > 0) {
			AudioClip toPlay = Util.selectRandom (aList);
			StartCoroutine (playAndDestroy (toPlay, false));
		}
	}

	/// <summary>
	/// The clip name and length are read, so the clip must not be null. A non-looping source is
	/// destroyed 0.1 seconds after the clip's length. A looping source stays alive after the wait.
	/// </summary>
	public IEnumerator playAndDestroy(AudioClip clip, bool loop)
	{
		AudioSource source = Instantiate (soundPrefab);
		source.volume *= 0.3f;
		source.clip = clip;
		source.Play ();

		addEffects (source);
		source.loop = loop;
		yield return new WaitForSeconds (clip.length + 0.1f);
		if (!loop) {
			Destroy (source.gameObject);
		}
	}
	public AudioSource playDontDestroy(AudioClip clip)
	{
		AudioSource source = Instantiate (soundPrefab);
		source.volume *= 0.3f;
		source.clip = clip;
		source.Play ();
		DontDestroyOnLoad(source.gameObject);
		addEffects(source);

		return source;
	}
	/// <summary>
	/// Starts at float.MaxValue, so low-pass filters made before any setLowPass call keep the
	/// cutoff at its highest value.
	/// </summary>
	private static float cutOffFreq = float.MaxValue;
	/// <summary>
	/// Updates the stored cutoff and every existing filter; sources created later get the new value
	/// through addEffects.
	/// </summary>
	public static void setLowPass(float cutOff)
	{
		cutOffFreq = cutOff;
		foreach (AudioLowPassFilter b in FindObjectsOfType<AudioLowPassFilter> ()) {
			b.cutoffFrequency = cutOff;
		}
	}
	public void addEffects(AudioSource s)
	{
		// Clips whose names contain "Interface" or "Menue" get no filter, so a low-pass setting
		// does not touch them.
		if (s.clip.name.Contains ("Interface") || s.clip.name.Contains("Menue")) {
			return;
		}
		AudioLowPassFilter b = s.gameObject.AddComponent<AudioLowPassFilter> ();
		b.cutoffFrequency = cutOffFreq;
	}
}
