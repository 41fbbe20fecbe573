/*
 * Keeps the play history for each of the 42 calendar cells (a date and a played flag) and stores
 * it as JSON in playedData.dat under persistentDataPath.
 */
using UnityEngine;
using System.IO;

public class SaveAndLoadDate {

	public int[] day = new int[42];
	public int[] month = new int[42];
	public int[] year = new int[42];
	public bool[] played = new bool[42];

	public void Init() {
		for (int i = 0; i < day.Length; i++) {
			day[i] = 0;
			month[i] = 0;
			year[i] = 0;
			played[i] = false;
		}
	}

	public void SaveDataToFile() {
		SaveDate data = new SaveDate();
		for (int i = 0; i < day.Length; i++) {
			data.day[i] = day[i];
			data.month[i] = month[i];
			data.year[i] = year[i];
			data.played[i] = played[i];
		}
		
		File.WriteAllText(Application.persistentDataPath + "/playedData.dat", JsonUtility.ToJson(data));
	}

	public void LoadDataFromFile() {
		if (File.Exists(Application.persistentDataPath + "/playedData.dat")) {
			SaveDate data = null;
			try {
				// Invalid JSON makes JsonUtility throw ArgumentException; it is caught so the
				// reset below runs.
				data = JsonUtility.FromJson<SaveDate>(File.ReadAllText(Application.persistentDataPath + "/playedData.dat"));
			}
			catch (System.ArgumentException) {
			}

			// A missing file, unreadable data or any null array resets every entry to zero and
			// false and rewrites the file.
			if (data == null || data.day == null || data.month == null || data.year == null || data.played == null) {
				Init();
				SaveDataToFile();
				return;
			}
			
			for (int i = 0; i < day.Length; i++) {
				day[i] = data.day[i];
				month[i] = data.month[i];
				year[i] = data.year[i];
				played[i] = data.played[i];
			}
		}
		else {
			Debug.Log("HERE");
			Init();
			SaveDataToFile();
		}
	}
}

/// <summary>
/// Serializable copy of the four arrays for JsonUtility, which writes public fields.
/// </summary>
[System.Serializable]
public class SaveDate {

	public int[] day = new int[42];
	public int[] month = new int[42];
	public int[] year = new int[42];
	public bool[] played = new bool[42];
}
