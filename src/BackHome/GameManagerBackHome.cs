/*
 * Runs the round loop of a memory game: a bee is shown flying over a random sequence of tiles,
 * then the player must tap those tiles in reverse order to lead it back. Start links the
 * interaction, menu and level generator, then StartGame builds a level sized by the saved score
 * and chains ReadyTime, ShowAnim and player input. SetMove judges each tap, and SaveScore updates
 * and persists the score and today's play. ChangeScore counts the change down before starting the
 * next round. The _Player and _Ads objects are optional; without them nothing is saved and no ads
 * are counted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManagerBackHome : MonoBehaviour {

	private GameObject p_player;
	private GameObject p_ads;
	public WorldInteractionsBackHome interaction;
	public MenuBackHome menu;
	public GameObject bee;
	public GameObject startPos;
	public GameObject endPos;
	public GameObject timeCountDown;
	public LevelGeneratorBackHome levelGenerator = new LevelGeneratorBackHome();
	/// <summary>
	/// Tile positions, indexed by the number in each tile's name; these are the same 0-43 indices
	/// used in clickOrder.
	/// </summary>
	public GameObject[] mapPosition = new GameObject[44];

	// Use this for initialization
	void Start () {

		p_player = GameObject.Find("_Player");
		p_ads = GameObject.Find("_Ads");

		interaction.Init(this.gameObject);

		levelGenerator.Init();

		menu.Init(this.gameObject);

		StartGame();
	}
	
	public void SetMove(int pos) {
		
		// An empty clickOrder means the round is over, so later taps are ignored.
		if (levelGenerator.clickOrder.Count > 0) {
			bee.transform.position = mapPosition[pos].transform.position;

			// The expected tile is always the last one in clickOrder, so taps must retrace the
			// path backwards. For clickOrder 12, 3, 40 the player taps 40, then 3, then 12.
			if (pos == levelGenerator.clickOrder[levelGenerator.clickOrder.Count - 1]) {
				
				levelGenerator.clickOrder.RemoveAt(levelGenerator.clickOrder.Count - 1);

				if (levelGenerator.clickOrder.Count == 0) {
					menu.winLose.text = "YOU WIN";
					
					SaveScore(10);
					StartCoroutine (MoveToHome());
				}
			}
			else {
				// A wrong tap stops input at once, so only one loss is scored.
				interaction.allowedToClick = false;
				menu.winLose.text = "YOU LOSE";
				
				SaveScore(-5);
				StartCoroutine (Die());
			}
		}
	}

	IEnumerator MoveToHome() {
		
		yield return new WaitForSeconds (0.5f);
		bee.transform.position = startPos.transform.position;

		if (p_ads != null) {
			p_ads.GetComponent<AdsScript>().AddCount();
		}
	}

	IEnumerator Die() {
		
		yield return new WaitForSeconds (0.1f);
		bee.transform.GetChild(0).GetComponent<Bee>().Die();

		if (p_ads != null) {
			p_ads.GetComponent<AdsScript>().AddCount();
		}
	}

	/// <summary>
	/// Adds the change to backHomeScore without letting it go below 0 (3 - 5 becomes 0). It then
	/// writes the score to the save object and file, records today as played, and starts the
	/// on-screen count.
	/// </summary>
	private void SaveScore(int score) {
		if (p_player != null) {
			p_player.GetComponent<Player>().backHomeScore += score;
			if (p_player.GetComponent<Player>().backHomeScore < 0) {
				p_player.GetComponent<Player>().backHomeScore = 0;
			}
			p_player.GetComponent<Player>().sal.playerBackHomeScore = p_player.GetComponent<Player>().backHomeScore;
			p_player.GetComponent<Player>().sal.SaveDataToFile();
		}
		else {
		}

		SaveDateHistory();

		StartCoroutine(ChangeScore(score));
	}
	
	private void SaveDateHistory() {
		if (p_player != null) {
			// todayDatePos is today's calendar cell, copied to Player by CalendarManager, so the
			// play shows up as a smiley in that cell.
			p_player.GetComponent<Player>().playedDay[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Day;
			p_player.GetComponent<Player>().playedMonth[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Month;
			p_player.GetComponent<Player>().playedYear[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Year;
			p_player.GetComponent<Player>().played[p_player.GetComponent<Player>().todayDatePos] = true;
			p_player.GetComponent<Player>().sald.day[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Day;
			p_player.GetComponent<Player>().sald.month[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Month;
			p_player.GetComponent<Player>().sald.year[p_player.GetComponent<Player>().todayDatePos] = System.DateTime.Now.Year;
			p_player.GetComponent<Player>().sald.played[p_player.GetComponent<Player>().todayDatePos] = true;
			p_player.GetComponent<Player>().sald.SaveDataToFile();
		}
		else {
		}
	}

	/// <summary>
	/// Counts the shown change one step toward zero every 0.2 s (10 steps, about 2 s, for a win),
	/// then waits 1 s more. It then resets the menu and calls StartGame, so every win or loss flows
	/// into the next round from here.
	/// </summary>
	IEnumerator ChangeScore(int amount) {
		
		menu.addScore.gameObject.SetActive(true);
		menu.addScore.text = amount.ToString();
		menu.winLose.gameObject.SetActive(true);

		while (amount != 0) {
			if (amount > 0) {
				amount--;
			}
			else if (amount < 0) {
				amount++;
			}

			menu.addScore.text = amount.ToString();
			if (amount == 0) {
				menu.addScore.text = "";
				menu.addScore.gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.2f);
		}

		yield return new WaitForSeconds(1);
		
		if (p_player != null) {
			menu.scoreText.text = p_player.GetComponent<Player>().mushroomPickingScore.ToString();
		}
		
		menu.winLose.gameObject.SetActive(false);

		menu.StartGame();

		StartGame();

		StopCoroutine("ChangeScore");
	}

	public void StartGame() {
		
		bee.SetActive(true);
		bee.transform.GetChild(0).GetComponent<Bee>().Alive();
		bee.transform.position = startPos.transform.position;

		if (p_player != null) {
			menu.scoreText.text = p_player.GetComponent<Player>().backHomeScore.ToString();
			// The score sets how many tiles the path has; see
			// LevelGeneratorBackHome.ScoreAndMinMax.
			levelGenerator.StartGame(p_player.GetComponent<Player>().backHomeScore);
		}
		else {
			levelGenerator.StartGame(0);
		}

		StartCoroutine(ReadyTime());
	}

	/// <summary>
	/// Blocks input and pausing, then steps through countdown children named 5 down to 0, one per
	/// second, so timeCountDown needs a child for each of those names.
	/// </summary>
	IEnumerator ReadyTime() {
		
		interaction.allowedToClick = false;
		menu.pauseButton.interactable = false;
		
		timeCountDown.SetActive(true);
		int count = 5;
		while (count > 0) {
			
			timeCountDown.transform.Find(count.ToString()).gameObject.SetActive(false);
			
			count--;
			timeCountDown.transform.Find(count.ToString()).gameObject.SetActive(true);
			
			yield return new WaitForSeconds(1f);
		}

		timeCountDown.transform.Find(count.ToString()).gameObject.SetActive(false);
		timeCountDown.SetActive(false);

		StartCoroutine(ShowAnim());
		
		StopCoroutine(ReadyTime());
	}

	IEnumerator ShowAnim() {

		// Replays the path the player must later retrace, half a second per tile, then parks the
		// bee at endPos before enabling input.
		for (int i = 0; i < levelGenerator.clickOrder.Count; i++) {
			bee.transform.position = mapPosition[levelGenerator.clickOrder[i]].transform.position;
			yield return new WaitForSeconds (0.5f);
		}
		bee.transform.position = endPos.transform.position;
		yield return new WaitForSeconds (1f);
		
		menu.pauseButton.interactable = true;
		interaction.allowedToClick = true;

		StopCoroutine(ShowAnim());
	}
	
	// Update is called once per frame
	void Update () {
	}
}
