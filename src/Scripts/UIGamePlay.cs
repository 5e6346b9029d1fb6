/*
 * Shows one gameplay panel from abas by name and hides the rest, stops or restarts game time and
 * the music together, and on Lose pauses and shows abas[1].
 */
using UnityEngine;

public class UIGamePlay : MonoBehaviour {

	public GameObject[] abas;
	public AudioSource CaixaDeMusica;

	public void ChamaAba(GameObject aba)
	{
		for(int i = 0; i < abas.Length; i++)
		{
			if(abas[i].name == aba.name)
			{
				abas[i].SetActive(true);
			}
			else
			{
				abas[i].SetActive(false);
			}
		}
	}

	public void Pause(bool pausa)
	{
		if(pausa)
		{
			Time.timeScale = 0;
			CaixaDeMusica.Pause();
		}
		else
		{
			Time.timeScale = 1;
			CaixaDeMusica.UnPause();
		}
	}

	public void Lose()
	{
		Pause(true);
		ChamaAba(abas[1]);
	}

	public void AddReward()
	{
		StaticValues.Chances += 1;
		Data.Save();
	}
}
