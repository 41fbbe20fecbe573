/*
 * Holds the six game scores and stores them as JSON in data.dat under the application's persistent
 * data path. Saving overwrites the whole file. Loading falls back to all zeros and writes a fresh
 * file when the file is missing or its JSON cannot be parsed.
 */
using System.IO;
using UnityEngine;
using System;

public class SaveAndLoad
{
	public int playerMemoryMatrixScore;
	public int playerShadowMatchScore;
	public int playerSnowFlakeScore;
	public int playerMushroomPickingScore;
    public int playerMemoryMatchScore;
    public int playerBackHomeScore;

	public void Init ()
	{

	}

	public void SaveDataToFile ()
	{
		SaveData data = new SaveData ();
		data.memoryMatrixScore = playerMemoryMatrixScore;
		data.shadowMatchScore = playerShadowMatchScore;
		data.snowFlakeScore = playerSnowFlakeScore;
		data.mushroomPickingScore = playerMushroomPickingScore;
        data.memoryMatchScore = playerMemoryMatchScore;
        data.backHomeScore = playerBackHomeScore;

		File.WriteAllText (Application.persistentDataPath + "/data.dat", JsonUtility.ToJson (data));
	}

	public void LoadDataFromFile ()
	{
		SaveData data = null;
		if (File.Exists (Application.persistentDataPath + "/data.dat")) {
			try {
				// Only ArgumentException, which JsonUtility raises for malformed JSON, is caught;
				// file read errors still propagate.
				data = JsonUtility.FromJson<SaveData> (File.ReadAllText (Application.persistentDataPath + "/data.dat"));
			} catch (ArgumentException) {
				data = null;
			}
		}

		if (data != null) {
			playerMemoryMatrixScore = data.memoryMatrixScore;
			playerShadowMatchScore = data.shadowMatchScore;
			playerSnowFlakeScore = data.snowFlakeScore;
			playerMushroomPickingScore = data.mushroomPickingScore;
			playerMemoryMatchScore = data.memoryMatchScore;
            playerBackHomeScore = data.backHomeScore;
        } else {
			playerMemoryMatrixScore = 0;
			playerShadowMatchScore = 0;
			playerSnowFlakeScore = 0;
			playerMushroomPickingScore = 0;
			playerMemoryMatchScore = 0;
            playerBackHomeScore = 0;
            SaveDataToFile ();
		}
	}
}

/// <summary>
/// JsonUtility writes these public fields under their own names, so a renamed field reads as 0 from
/// older files.
/// </summary>
[System.Serializable]
public class SaveData
{
	public int memoryMatrixScore;
	public int shadowMatchScore;
	public int snowFlakeScore;
	public int mushroomPickingScore;
    public int memoryMatchScore;
    public int backHomeScore;
}
