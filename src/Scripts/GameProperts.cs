/*
 * Holds score, combo and life for a run and shows them on the UI each frame, ending the run when
 * life reaches zero outside creation mode. The chart's note count is taken once, when the chart is
 * spawned, and turns caught notes into a percentage. At the end of the run that percentage and the
 * score are saved as per-song, per-difficulty bests.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameProperts : MonoBehaviour {

	public GameObject prancha;
	public UIGamePlay uIGame;
	public Sprite heartOn, heartOff;
	public GameObject caixaDeVidas;

	public Text
	scoretxt,
	comboTxt,
	porcentDinamicoTxt,
	procentSongTxT;
	private float porcentEarly;
	private int pecasNaPrancha;

	public int pecaspegas;

	private int lifePoints = 100;
	public Slider LifeSlider;

	private int combo, score;

	public int Combo{
		get{ return combo;}
		set{ combo = value;}
	}
	public int Score{
		get{ return score;}
		set{ score = value;}
	}
	public int LifePoints{
		get{ return lifePoints;}
		set{ lifePoints = value;}
	}

	void Start () {
		
	}
	
	void Update () {
		// Percent of notes caught: with 40 notes and 30 caught, 100/40 = 2.5, and 2.5 times 30
		// gives 75%.
		float porcento = (100/porcentEarly)*pecaspegas;
		porcentDinamicoTxt.text = ((int)porcento).ToString ()+"%";
		scoretxt.text = Score.ToString ();
		comboTxt.text = Combo.ToString ()+"x";

		LifeBarApp ();
	}
	public void LifeBarApp(){

			if (LifePoints > 100)
			{
				LifePoints = 100;
			}
			if (LifePoints < 0)
			{
				LifePoints = 0;
			}
			LifeSlider.value= LifePoints;
			// Lose is called again on every frame while life stays at 0.
			if (LifePoints == 0 && StaticValues.modoCriacao == false)
			{
				uIGame.Lose();
			}
	}

	public void GetPorcentEarly(GameObject prancha)
	{
		// Counts only children that carry a Peca component.
		pecasNaPrancha = prancha.GetComponentsInChildren<Peca>().Length;
		porcentEarly = pecasNaPrancha;
		pecasNaPrancha = 0;
	}
	public void GetPorcentLate()
	{
		float porcento = (100/porcentEarly)*pecaspegas;
		procentSongTxT.text = ((int)porcento).ToString ()+"%";
		// Best percent and best score are kept per difficulty and keyed by the song clip's name,
		// which must already be a key in these dictionaries.
		if(StaticValues.dificulte == "Easy")
		{
			if(porcento > StaticValues.PorcEasy[StaticValues.musicSelect.name])
			{StaticValues.PorcEasy[StaticValues.musicSelect.name] = porcento;}
			if(score > StaticValues.ScoreEasy[StaticValues.musicSelect.name])
			{StaticValues.ScoreEasy[StaticValues.musicSelect.name] = score;}

		}
		else if(StaticValues.dificulte == "Normal")
		{
			if(porcento > StaticValues.PorcNormal[StaticValues.musicSelect.name])
			{StaticValues.PorcNormal[StaticValues.musicSelect.name] = porcento;}
			if(score > StaticValues.ScoreNormal[StaticValues.musicSelect.name])
			{StaticValues.ScoreNormal[StaticValues.musicSelect.name] = score;}

		}
		else if(StaticValues.dificulte == "Hard")
		{
			if(porcento > StaticValues.PorcHard[StaticValues.musicSelect.name])
			{StaticValues.PorcHard[StaticValues.musicSelect.name] = porcento;}
			if(score > StaticValues.ScoreHard[StaticValues.musicSelect.name])
			{StaticValues.ScoreHard[StaticValues.musicSelect.name] = score;}
		}
		Data.Save ();
	}

}
