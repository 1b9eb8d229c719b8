/*
 * Keeps one music player alive across scene loads and switches between a menu track and a game
 * track by changing volumes only. Awake gives each instance a random number and keeps it through
 * loads. Start destroys any instance whose number differs from the one found under the name
 * "MenuSong". The survivor adds two looping sources, both playing silently, so each switch only
 * changes volume.
 */
using UnityEngine;

public class MenuSongScript : MonoBehaviour {
	public AudioClip MenuSong;
	public AudioClip GameSong;
	public AudioClip GameSong2;
	public AudioSource MenuSongSoundSource;
	public AudioSource GameSongSoundSource;
	public AudioSource GameSong2SoundSource;

	public float ran;
	private int tt;

	void Awake () {
		ran = Random.Range (0, 100000);
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(MenuSongSoundSource);
	}

	// Use this for initialization
	void Start () {
		// When a new scene brings another copy, the copy whose number does not match the found
		// object removes itself before creating any sources.
		if(GameObject.Find("MenuSong").GetComponent<MenuSongScript>().ran != ran)
		{
			Destroy(this.gameObject);
			return;
		}
		MenuSongSoundSource = this.gameObject.AddComponent<AudioSource>();
		MenuSongSoundSource.clip = MenuSong;
		MenuSongSoundSource.volume = 0;
		MenuSongSoundSource.loop = true;
		MenuSongSoundSource.Play();
		MenuSongSoundSource.minDistance = 5;
		MenuSongSoundSource.dopplerLevel = 0;

		GameSong2SoundSource = this.gameObject.AddComponent<AudioSource>();
		GameSong2SoundSource.clip = GameSong2;
		GameSong2SoundSource.volume = 0;
		GameSong2SoundSource.loop = true;
		GameSong2SoundSource.Play();
		GameSong2SoundSource.minDistance = 5;
		GameSong2SoundSource.dopplerLevel = 0;

		SwitchToMenuMusic();
	}
	
	public void SwitchToMenuMusic()
	{
		// A MuteMusic value of 1 silences both tracks. Any other value, including a missing key
		// (read as 0), plays the chosen track at 0.3.
		if(PlayerPrefs.GetInt("MuteMusic") == 1)
		{
			MenuSongSoundSource.volume = 0;
			GameSong2SoundSource.volume = 0;
		}
		else
		{
			MenuSongSoundSource.volume = 0.3F;
			GameSong2SoundSource.volume = 0.0F;

		}
	}
	public void SwitchToGameMusic()
	{
		if(PlayerPrefs.GetInt("MuteMusic") == 1)
		{
			MenuSongSoundSource.volume = 0;
			GameSong2SoundSource.volume = 0;
		}
		else
		{
			MenuSongSoundSource.volume = 0;
			GameSong2SoundSource.volume = 0.3F;
		}
	}
}
