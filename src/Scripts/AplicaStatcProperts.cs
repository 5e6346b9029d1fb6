/*
 * Applies shared settings at scene start: a grey camera background from the contrast value, the
 * chosen music clip, and the music and effect volumes.
 */
using UnityEngine;

public class AplicaStatcProperts : MonoBehaviour {


	public AudioSource CaixaDeSom;
	public AudioSource CaixaDeSomEfect;

	// Use this for initialization
	void Start () {

		Camera.main.backgroundColor = new Color(StaticValues.contrast, StaticValues.contrast, StaticValues.contrast);
		CaixaDeSom.clip = StaticValues.musicSelect;
		CaixaDeSom.volume = StaticValues.volMusic;
		CaixaDeSomEfect.volume = StaticValues.volGame;
	}
}
