/*
 * Stores the settings and per-difficulty progress held in StaticValues in playerOff.cotb in the
 * app's persistent data folder, as a DataContractSerializer list of GameData snapshots. Save
 * copies the values into a new snapshot, appends it to the static saveGame list and writes the
 * whole list to the file. Load reads the list back and restores StaticValues from its last entry.
 * Delete removes the file but leaves the in-memory list unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;

public class Data : MonoBehaviour {

	/// <summary>
	/// Because SaveGame appends instead of replacing, starting from an empty list three saves write
	/// a file that holds three snapshots.
	/// </summary>
	public static void Save()
	{
	    GameData.Corrent = new GameData ();
		GameData.Corrent.volMusic = StaticValues.volMusic;
		GameData.Corrent.volGame = StaticValues.volGame;
		GameData.Corrent.contrast = StaticValues.contrast;
		GameData.Corrent.chances = StaticValues.Chances;
		GameData.Corrent.passVip = StaticValues.PassVip;
		GameData.Corrent.fps = StaticValues.fps;
		GameData.Corrent.porcEasy = StaticValues.PorcEasy;
		GameData.Corrent.porcNormal = StaticValues.PorcNormal;
		GameData.Corrent.porcHard = StaticValues.PorcHard;
		GameData.Corrent.scoreEasy = StaticValues.ScoreEasy;
		GameData.Corrent.scoreNormal = StaticValues.ScoreNormal;
		GameData.Corrent.scoreHard = StaticValues.ScoreHard;

		SaveLoad.SaveGame ();
		Debug.Log ("Save Completo");
	}

	public static void Load()
	{
		if(File.Exists(Application.persistentDataPath + "/playerOff.cotb"))
		{
			SaveLoad.LoadGame ();
			// An empty list leaves every StaticValues field at its current value.
			if(SaveLoad.saveGame.Count == 0)
			{
				return;
			}
			// Only the newest snapshot is restored, and older entries are ignored.
			GameData config = SaveLoad.saveGame [SaveLoad.saveGame.Count -1];
			StaticValues.volMusic = config.volMusic;
			StaticValues.volGame = config.volGame;
			StaticValues.contrast = config.contrast;
			StaticValues.Chances = config.chances;
			StaticValues.PassVip = config.passVip;
			StaticValues.fps = config.fps;
			StaticValues.PorcEasy = config.porcEasy;
			StaticValues.PorcNormal = config.porcNormal;
			StaticValues.PorcHard = config.porcHard;
			StaticValues.ScoreEasy = config.scoreEasy;
			StaticValues.ScoreNormal = config.scoreNormal;
			StaticValues.ScoreHard = config.scoreHard;
		Debug.Log ("Load Completo");
		}
	}
	public static void Delete()
	{
		if(File.Exists(Application.persistentDataPath + "/playerOff.cotb"))
		{
			Debug.Log ("Deletou : " + Application.persistentDataPath + "/playerOff.cotb");
			File.Delete (Application.persistentDataPath + "/playerOff.cotb");
		}
	}
}

[System.Serializable]
public class GameData{
	
	public float volMusic, volGame, contrast;
	public int fps;
	public double chances;
	public bool passVip;

	public Dictionary<string, float> porcEasy;
	public Dictionary<string, float> porcNormal;
	public Dictionary<string, float> porcHard;
	public Dictionary<string, double> scoreEasy;
	public Dictionary<string, double> scoreNormal;
	public Dictionary<string, double> scoreHard;

	/// <summary>
	/// Because this field is static, it is not written as part of any snapshot. It only hands the
	/// snapshot being saved to SaveGame.
	/// </summary>
	public static GameData Corrent;
}

public class SaveLoad : MonoBehaviour
{

	public static List<GameData> saveGame = new List<GameData>(); //Armazena os dados de cada save.
	public static void SaveGame()
	{

		//Create file and save
		DataContractSerializer serializer = new DataContractSerializer(typeof(List<GameData>));
		// File.Create truncates an existing file, so the full list replaces the old contents on
		// each save.
		FileStream file = File.Create(Application.persistentDataPath + "/playerOff.cotb");
		saveGame.Add (GameData.Corrent); //Adiciona a nova informação dentro de lista.
		serializer.WriteObject(file, saveGame); //Coloca as informação dentro do arquivo.
		file.Close();
	}
	public static void LoadGame()
	{
		if(File.Exists(Application.persistentDataPath + "/playerOff.cotb"))
		{
		//Open file and load info.
		DataContractSerializer serializer = new DataContractSerializer(typeof(List<GameData>));
		FileStream file = File.Open(Application.persistentDataPath + "/playerOff.cotb", FileMode.Open);
			try
			{
				// If the file cannot be deserialized, the exception is swallowed, saveGame keeps
				// its previous contents and the stream is still closed afterward.
				saveGame = (List<GameData>)serializer.ReadObject(file); //Tras os dados do arquivo.
			}
			catch(SerializationException)
			{
				//Arquivo em formato antigo ou corrompido.
			}
		file.Close();
		}
	}
}
