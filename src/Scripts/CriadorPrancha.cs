/*
 * Records a note chart from the keyboard while the song plays, and only in creation mode. Six
 * lanes map to keys Q, W, E, R/I, T/O and Y/P. Pressing a key spawns a note under pranch at that
 * lane's posSet point, holding it past a short delay grows a hold note, and releasing it clears
 * that lane's hold state. Once the music stops after playing, a WinPoint marks the chart's end,
 * and Space loads the Game scene.
 */
using UnityEngine;

public class CriadorPrancha : MonoBehaviour {

	public GameObject marcador;
	public GameObject coracao;
	public GameObject caveira;
	public GameObject pecaCorrida;
	public GameObject pranch;
	public GameObject WinPoint;
	private UIGamePlay uiGame;
	private bool startedSong;
	public Transform[] posSet;
	/// <summary>
	/// Per-lane state, indexed 0 to 5 like posSet: the hold note being stretched, its held time,
	/// whether holding is armed, and the last tapped note it trails from.
	/// </summary>
	private GameObject[] peca = new GameObject[6];
	private float[] tBtns = new float[6];
	private bool[] ativado = new bool[6];
	private Transform[] posLastPeca = new Transform[6];

	void Start () {
		uiGame = FindObjectOfType<UIGamePlay>();
		if(!StaticValues.modoCriacao)
		{
			// Unity defers Destroy to the end of the frame, so the rename below still runs.
			Destroy(this.gameObject);
		}
		if(StaticValues.musicSelect != null)
		{
			pranch.name = StaticValues.musicSelect.name;
		}

	}

	void Update () {
		// startedSong makes the end marker spawn once, on the first frame the music is found
		// stopped after playing; it goes at the parent of the first lane point.
		if(!uiGame.CaixaDeMusica.isPlaying && startedSong == true)
		{
			GameObject tem = Instantiate(WinPoint);
			tem.transform.position = posSet[0].parent.transform.position;
			tem.transform.SetParent(pranch.transform);
			startedSong = false;
		}
		if(uiGame.CaixaDeMusica.isPlaying && startedSong == false)
		{
			startedSong = true;
		}
		if(Input.GetKeyDown(KeyCode.Q))
		{
			AddMarcador(0, posSet[0].position);
		}
		if(Input.GetKeyDown(KeyCode.W))
		{
			AddMarcador(1, posSet[1].position);
		}
		if(Input.GetKeyDown(KeyCode.E))
		{
			AddMarcador(2, posSet[2].position);
		}
		if(Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.I))
		{
			AddMarcador(3, posSet[3].position);
		}
		if(Input.GetKeyDown(KeyCode.T) || Input.GetKeyDown(KeyCode.O))
		{
			AddMarcador(4, posSet[4].position);
		}
		if(Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(KeyCode.P))
		{
			AddMarcador(5, posSet[5].position);
		}
		if(Input.GetKeyDown(KeyCode.Space))
		{
			StaticValues.LoadingGame("Game");
		}

		if(Input.GetKey(KeyCode.Q))
		{
			if(ativado[0])
			{
				AddMarcadorCorrido(posSet[0].position, 0);
			}
		}
		if(Input.GetKey(KeyCode.W))
		{
			if(ativado[1])
			{
				AddMarcadorCorrido(posSet[1].position, 1);
			}
		}
		if(Input.GetKey(KeyCode.E))
		{
			if(ativado[2])
			{
				AddMarcadorCorrido(posSet[2].position, 2);
			}
		}
		if(Input.GetKey(KeyCode.R) || Input.GetKey(KeyCode.I))
		{
			if(ativado[3])
			{
				AddMarcadorCorrido(posSet[3].position, 3);
			}
		}
		if(Input.GetKey(KeyCode.T) || Input.GetKey(KeyCode.O))
		{
			if(ativado[4])
			{
				AddMarcadorCorrido(posSet[4].position, 4);
			}
		}
		if(Input.GetKey(KeyCode.Y) || Input.GetKey(KeyCode.P))
		{
			if(ativado[5])
			{
				AddMarcadorCorrido(posSet[5].position, 5);
			}
		}

		if(Input.GetKeyUp(KeyCode.Q))
		{
			// Releasing any lane key disarms holding on every lane, not only this one.
			CancelaTudo();
			peca[0] = null;
			posLastPeca[0] = null;
			tBtns[0] = 0;
		}
		if(Input.GetKeyUp(KeyCode.W))
		{
			CancelaTudo();
			peca[1] = null;
			posLastPeca[1] = null;
			tBtns[1] = 0;
		}
		if(Input.GetKeyUp(KeyCode.E))
		{
			CancelaTudo();
			peca[2] = null;
			posLastPeca[2] = null;
			tBtns[2] = 0;
		}
		if(Input.GetKeyUp(KeyCode.R) || Input.GetKeyUp(KeyCode.I))
		{
			CancelaTudo();
			peca[3] = null;
			posLastPeca[3] = null;
			tBtns[3] = 0;
		}
		if(Input.GetKeyUp(KeyCode.T) || Input.GetKeyUp(KeyCode.O))
		{
			CancelaTudo();
			peca[4] = null;
			posLastPeca[4] = null;
			tBtns[4] = 0;
		}
		if(Input.GetKeyUp(KeyCode.Y) || Input.GetKeyUp(KeyCode.P))
		{
			CancelaTudo();
			peca[5] = null;
			posLastPeca[5] = null;
			tBtns[5] = 0;
		}
	}
	void CancelaTudo()
	{
		for(int i = 0; i < peca.Length; i++)
		{
			ativado[i] = false;
		}
	}
	void AddCaveira(int indc)
	{
		// On Hard only, a draw of 0 to 10 (11 in 100) adds a skull on another lane; the loop
		// redraws until the lane differs from indc, so posSet needs at least two points.
		if(StaticValues.dificulte == "Hard")
		{
			int sorteio = Random.Range(0,100);
			if(sorteio <= 10)
			{
				int indcCaveira;
				do
				{
					indcCaveira = Random.Range(0,posSet.Length);
				}
				while(indcCaveira == indc);
				GameObject tem = Instantiate(caveira);
				tem.transform.SetParent(pranch.transform);
				tem.transform.position = posSet[indcCaveira].position;
				tem.transform.SetParent(pranch.transform);
			}
		}
	}
	void AddMarcador(int indc, Vector3 pos)
	{
		int sorteio = Random.Range(0,100);
		GameObject tem;
		// Integer Random.Range excludes its top, so a draw of 0 or 1 out of 0 to 99 gives a heart
		// 2% of the time.
		if(sorteio <= 1)
		{
			tem = Instantiate(coracao);
		}
		else
		{
			tem = Instantiate(marcador);
		}

		tem.transform.position = pos;
		tem.transform.SetParent(pranch.transform);
		posLastPeca[indc] = tem.transform;
		ativado[indc] = true;
		AddCaveira(indc);
	}
	void AddMarcadorCorrido(Vector3 pos, int indc)
	{
		// Held time grows by 16 per second and the hold note starts at 5, about 0.31 s after
		// pressing; at 60 fps that is roughly 19 frames.
		tBtns[indc] += Time.deltaTime * 16;
		if(tBtns[indc] >= 5 )
		{
			if(peca[indc] == null)
			{
				peca[indc] = Instantiate(pecaCorrida);
				peca[indc].transform.position = pos;
				peca[indc].transform.SetParent(pranch.transform);
			}
			else
			{ 
				// Later frames move the Final child to the lane point, copy its local position
				// into the line's end point, and keep the note at the last tap's x and y, with z
				// fixed at 11.
				peca[indc].transform.Find("Final").position = pos;
				peca[indc].transform.Find("Linha").GetComponent<LineRenderer>().SetPosition(1, peca[indc].transform.Find("Final").localPosition);
				peca[indc].transform.position = new Vector3(posLastPeca[indc].position.x, posLastPeca[indc].position.y, 11);
			}
		}
	}
}
