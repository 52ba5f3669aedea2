/*
 * Holds the music on/off setting, saves it in PlayerPrefs, and starts or stops playback when it
 * changes.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {
	private static MusicController s_Instance;
	
	private bool m_MusicOn;
	
	public static bool MusicOn{
		get{
			return s_Instance.m_MusicOn;
		}
		
		set{
			if(s_Instance.m_MusicOn != value){
				s_Instance.m_MusicOn = value;
				s_Instance.StoreData();
				if(s_Instance.m_MusicOn){
					AudioController.PlayMusicPlaylist();
				}else{
					AudioController.StopMusic();
				}
			}
		}
	}
	
	void Awake(){
		s_Instance = this;
	}
	
	void Start(){
		RestoreData();
	}
	
	void RestoreData(){
		// Goes through the setter. m_MusicOn starts false, so a stored or default 1 saves and
		// starts the playlist, while a stored 0 changes nothing and plays nothing.
		MusicOn = PlayerPrefs.GetInt("MusicOn", 1) == 1;
	}
	
	void StoreData(){
		PlayerPrefs.SetInt("MusicOn", MusicOn ? 1 : 0);
	}
}
