/*
 * Turns pointer input into note hits for a run. Each frame the mouse, or up to two touches, lights
 * a cursor object (bolinha) and sphere-casts from the camera into the chart. Taps hit or miss
 * notes, drags pull hold notes along, and the results reach GameProperts as score, combo, caught
 * count and life. Trigger contacts start the song and end the run at the WinPoint, and while
 * boxChit is enabled they hit active notes automatically.
 */
using UnityEngine;

public class InputGame : MonoBehaviour {

	public GameObject[] bolinha;
	public GameObject[] particulaAcerta;
	public GameObject[] particulaErra;
	public GameObject particulaCorrida;
	public Transform limbo;
	public Transform pivo;
	public BoxCollider2D boxChit;
	public AudioClip[] efects = new AudioClip[2];

	RaycastHit hit;
	AudioSource caixaSomEfectis;

	GameProperts gameProperts;

	// Use this for initialization
	void Start () {
		gameProperts = FindObjectOfType<GameProperts>();
		gameProperts.Combo = 1;
		caixaSomEfectis = GetComponent <AudioSource>();
		if(StaticValues.pranchaSelected != null)
		{
			GameObject pra = Instantiate(StaticValues.pranchaSelected);
			pra.transform.SetParent(pivo);
			pra.transform.localPosition = Vector3.zero;
			// Counts the chart's notes right after spawning, which gives the percentage its
			// denominator.
			FindObjectOfType<GameProperts>().GetPorcentEarly(pra);
		}
	}
	public void TocaEfeito()
	{
		caixaSomEfectis.clip = efects[1];
		caixaSomEfectis.Play ();
	}

	// Update is called once per frame
	void Update () {
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
			if(Input.touchCount >= 1)
			{
				BolinhaManager(0 , true);
			}
			if(Input.touchCount >= 2)
			{
				BolinhaManager(1, true);
			}
			// With no touches both cursors switch off; touch indices follow the touch count, so
			// the second cursor needs two fingers.
			if(Input.touchCount == 0)
			{
				BolinhaManager(0, false);
				BolinhaManager(1, false);
			}
			break;
		default:
			if(Input.GetMouseButton(0))
			{
				BolinhaManager(0, true);

			}
			else
			{
				BolinhaManager(0, false);
			}

			break;
		}
	}

	void BolinhaManager(int indc, bool ativa)
	{
		if(ativa)
		{
			// Children without a ParticleSystem are shown or hidden, and those with one are played
			// or stopped.
			for(int i =0; i < bolinha[indc].transform.childCount; i++)
			{
				if(bolinha[indc].transform.GetChild(i).GetComponent<ParticleSystem>() == null)
				{
					bolinha[indc].transform.GetChild(i).gameObject.SetActive(true);
				}
				else
	
				{
					bolinha[indc].transform.GetChild(i).GetComponent<ParticleSystem>().Play();
				}
			}
			switch(Application.platform)
			{
			case RuntimePlatform.Android:
				InputTipe(Input.GetTouch(indc).position, indc);
				break;
			default:
				InputTipe(Input.mousePosition, indc);
				break;
			}
		}
		else
		{
			for(int i =0; i < bolinha[indc].transform.childCount; i++)
			{
				if(bolinha[indc].transform.GetChild(i).GetComponent<ParticleSystem>() == null)
				{
					bolinha[indc].transform.GetChild(i).gameObject.SetActive(false);
				}
				else

				{
					bolinha[indc].transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
				}
			}
		}
	}
	void InputTipe(Vector3 posicaoTela, int bola)
	{

		Ray ray = Camera.main.ScreenPointToRay(posicaoTela);
		RaycastHit hit;
		// World point one unit in front of the camera under the pointer; the cursor moves there
		// and hold handles are dragged to its y.
		Vector3 posicaoMundo = Camera.main.ScreenToWorldPoint(new Vector3 (posicaoTela.x, posicaoTela.y, 1));
		if (Physics.SphereCast(ray, 0.4f, out hit))
		{
			// A hit counts only when the collider's parent is tagged peca; an inactive tap note
			// struck this way counts as a miss.
			if(hit.collider.transform.parent.CompareTag("peca"))
			{
				if (hit.collider.gameObject.transform.parent.gameObject.GetComponent<Peca>() != null)
				{
					if (hit.collider.gameObject.transform.parent.gameObject.GetComponent<Peca>().Ativa == true)
					{
						Acerta(hit.collider.gameObject.transform.parent.gameObject);
					}
					else if(hit.collider.gameObject.transform.parent.gameObject.GetComponent<Peca>().Ativa == false)
					{
						Erra(hit.collider.gameObject.transform.parent.gameObject);
					}
				}
				if (hit.collider.gameObject.transform.parent.gameObject.GetComponent<PecaCorrida>() != null)
				{
					if (hit.collider.gameObject.transform.parent.gameObject.GetComponent<PecaCorrida>().Ativa == true)
					{
						Transform corrida = hit.collider.gameObject.transform;
						// The hold handle only moves upward with the pointer. Each frame it moves
						// adds 1 to the score, and once the line's start reaches its end the hold
						// note is removed.
						if (corrida.position.y <= posicaoMundo.y)
						{
							corrida.position = new Vector3 (corrida.position.x, posicaoMundo.y, 1);
							corrida.parent. Find("Linha").GetComponent<LineRenderer>().SetPosition(0, corrida.localPosition);
							corrida.parent.GetComponent<CircleCollider2D>().offset = new Vector2 (0, corrida.localPosition.y);

							// Only one trail particle is attached to each handle.
							if(corrida.Find("p1(Clone)") == null)
							{
								GameObject part = Instantiate(particulaCorrida);
								part.transform.SetParent(corrida);
								part.transform.localPosition = Vector3.zero;
							}
							gameProperts.Score ++;
							if(corrida.parent.Find("Linha").GetComponent<LineRenderer>().GetPosition(0).y >= corrida.parent.Find("Linha").GetComponent<LineRenderer>().GetPosition(1).y)
							{
								Destroy(hit.collider.gameObject.transform.parent.gameObject.GetComponent<PecaCorrida>().gameObject);
							}
						}
					}
					else
					{
						// Touching an inactive hold note removes it with no penalty.
						Destroy(hit.collider.gameObject.transform.parent.gameObject.GetComponent<PecaCorrida>().gameObject);
					}
				
				}
			}
		}
		bolinha[bola].transform.position = posicaoMundo;

	}

	public void Acerta(GameObject peca)
	{
		// Uses the first hit particle system not already playing; setting i to Length ends the
		// loop.
		for(int i = 0; i < particulaAcerta.Length; i++)
		{
			if(particulaAcerta[i].GetComponent<ParticleSystem>().isPlaying == false)
			{
				particulaAcerta[i].transform.position = peca.transform.position;
				particulaAcerta[i].GetComponent<ParticleSystem>().Play();
				i = particulaAcerta.Length;
			}
		}

		if(peca.GetComponentInParent< Peca>() != null)
		{
			if (peca.GetComponentInParent< Peca>().dobrado)
			{
				// Five points per combo step, doubled for dobrado notes: at combo 4 a hit gives
				// 20, or 40 when doubled.
				gameProperts.Score += (2*(gameProperts.Combo * 5));
				gameProperts.pecaspegas += 1;
			}
			else
			{
				gameProperts.Score += (gameProperts.Combo * 5);
				gameProperts.pecaspegas += 1;
			}
		}

		// Destroy is deferred to the end of the frame, so ConditionItem can still read the note's
		// components.
		Destroy(peca);
		// Combo rises by one per hit up to 12, and Erra resets it to 1.
		if (gameProperts.Combo < 12)
		{gameProperts.Combo ++;
		}
		ConditionItem(peca, true);
	}
	public void Erra(GameObject peca)
	{
		for(int i = 0; i < particulaErra.Length; i++)
		{
			if(particulaErra[i].GetComponent<ParticleSystem>().isPlaying == false)
			{
				particulaErra[i].transform.position = peca.transform.position;
				particulaErra[i].GetComponent<ParticleSystem>().Play();
				i = particulaErra.Length;
			}
		}

		Destroy(peca);
		caixaSomEfectis.clip = efects[0];
		caixaSomEfectis.Play ();
		gameProperts.Combo = 1;
		ConditionItem(peca, false);
	}
	void ConditionItem(GameObject peca, bool ativa)
	{
		// Life changes by kind, checked in order: normal, vida, cavera. Normal notes give +2 (+4
		// doubled) on a hit and vida notes +5 (+10 doubled). Either kind loses 20 on a miss, and a
		// cavera costs 50 even when hit.
		if(peca.GetComponent<Peca>() != null)
		{
			if(peca.GetComponent<Peca>().normal == true)
			{
				if(ativa == false)
				{
					VidaMananger("-", 20);
				}
				else
				{
					if(peca.GetComponent<Peca>().dobrado)
					{
						VidaMananger("+", 4);
					}
					else if(peca.GetComponent<Peca>().dobrado == false)
					{
						VidaMananger("+", 2);
					}
				}
			}
			else if(peca.GetComponent<Peca>().vida == true)
			{
				if(ativa == false)
				{
					VidaMananger("-", 20);
				}
				else
				{
					if(peca.GetComponent<Peca>().dobrado)
					{
						VidaMananger("+", 10);
					}
					else if(peca.GetComponent<Peca>().dobrado == false)
					{
						VidaMananger("+", 5);
					}
				}
			}
			else if(peca.GetComponent<Peca>().cavera == true)
			{
				VidaMananger("-", 50);
			}

		}
	}
	void VidaMananger(string tipo, int tantoVida)
	{
		// Only "+" and "-" change life; LifeBarApp clamps it to 0 to 100 later.
		switch(tipo)
		{
		case "+":
			gameProperts.LifePoints += tantoVida;
			break;
		case "-":
			gameProperts.LifePoints -= tantoVida;
			break;
		}

	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.CompareTag("WinPoint"))
		{
			// Reaching the end marker records the final percentage and passes abas[2] to ChamaAba.
			FindObjectOfType<GameProperts>().GetPorcentLate();
			gameProperts.uIGame.ChamaAba(gameProperts.uIGame.abas[2]);

		}

		// Outside creation mode the StartPoint starts the song if it is not already playing.
		if(StaticValues.modoCriacao== false && other.CompareTag("StartPoint") && FindObjectOfType<Prancha>().caixaDeSomGame.isPlaying== false)
		{
			FindObjectOfType<Prancha>().caixaDeSomGame.Play();
		}

		// While boxChit is enabled, any active note entering the trigger is hit automatically.
		if(boxChit.enabled)
		{
			if(other.CompareTag("peca"))
			{
				if(other.GetComponent<Peca>() != null)
				{
					if(other.GetComponent<Peca>().Ativa == true)
					{
						Acerta(other.gameObject);
					}
				}
				else if(other.GetComponent<PecaCorrida>() != null)
				{
					if(other.GetComponent<PecaCorrida>().Ativa == true)
					{
						Acerta(other.gameObject);
					}
				}
			}

		}
	}

}
