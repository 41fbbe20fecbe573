using UnityEngine;

//----------------------------------------
// The player: scores and days played, loaded from the save files.
//
public class Player : MonoBehaviour
{
	public int memoryMatrixScore;
	public int shadowMatchScore;
	public int snowFlakeScore;
	public int mushroomPickingScore;
	public int memoryMatchScore;
	public int backHomeScore;

	public SaveAndLoad sal = new SaveAndLoad();
	public SaveAndLoadDate sald = new SaveAndLoadDate();

	public int[] playedDay;
	public int[] playedMonth;
	public int[] playedYear;
	public bool[] played;
	public int todayDatePos;

	//----------------------------------------
	// Awake.
	// Load both files and take the scores and the days played from them.
	void Awake ()
	{
		sal.LoadDataFromFile();
		memoryMatrixScore = sal.playerMemoryMatrixScore;
		shadowMatchScore = sal.playerShadowMatchScore;
		snowFlakeScore = sal.playerSnowFlakeScore;
		mushroomPickingScore = sal.playerMushroomPickingScore;
		memoryMatchScore = sal.playerMemoryMatchScore;
		backHomeScore = sal.playerBackHomeScore;

		sald.LoadDataFromFile();
		playedDay = (int[])sald.day.Clone();
		playedMonth = (int[])sald.month.Clone();
		playedYear = (int[])sald.year.Clone();
		played = (bool[])sald.played.Clone();
	}
}
