/*
 * Collects the 42 cell anchors and builds the Calendar. It shares the Calendar's todayDatePos with
 * Player so that recorded plays land on today's cell. It also toggles between the calendar view
 * and the game button.
 */
using UnityEngine;

public class CalendarManager : MonoBehaviour {

	public GameObject gameButton;
	public GameObject holder;
	public GameObject[] numberHolder;
	private bool p_hideShow;
	public Player p_player;
	private Calendar p_calendar = new Calendar();
	
	// Use this for initialization
	void Start () {
		Init(GameObject.Find("_Player"));
	}
	
	public void Init(GameObject player) {
		p_player = player.GetComponent<Player>();
		p_hideShow = true;
		numberHolder = new GameObject[42];
		for (int i = 0; i < numberHolder.Length; i++) {
			// The children of holder must be named 0 to 41.
			numberHolder[i] = holder.transform.Find(i.ToString()).gameObject;
		}
		// p_player and numberHolder must be set before this call, since Calendar reads both.
		p_calendar.Init(this.gameObject);

		p_player.todayDatePos = p_calendar.todayDatePos;

		ShowClearDate();
		// p_hideShow starts true, so this first toggle hides the calendar and shows the game
		// button.
		HideShowCalendar();
	}

	public void ShowClearDate() {

		int startingPos = 0;
		
		// Saved entries at 0 and at Length-7 (35 for 42 cells) are compared with the grid's first
		// cell. The first match picks where smiley checks begin; with no match they begin at 0.
		if (p_player.playedDay[0] == p_calendar.dayDisplay[0] && p_player.playedMonth[0] == p_calendar.monthDisplay[0] && p_player.playedYear[0] == p_calendar.yearDisplay[0]) {
			startingPos = 0;
		}
		else if (p_player.playedDay[p_player.playedDay.Length - 7] == p_calendar.dayDisplay[0] && p_player.playedMonth[p_player.playedDay.Length - 7] == p_calendar.monthDisplay[0] && p_player.playedYear[p_player.playedDay.Length - 7] == p_calendar.yearDisplay[0]) {
			startingPos = p_player.playedDay.Length - 7;
		}

		for (int i = startingPos; i < p_player.playedDay.Length; i++) {
			if (p_player.played[i]) {
				p_calendar.numberSquare[i].GetComponent<Square>().smileyFace.SetActive(true);
			}
		}
	}
	
	public void HideShowCalendar() {
		p_hideShow = !p_hideShow;
		p_calendar.calendarHolder.SetActive(p_hideShow);
		holder.transform.parent.parent.gameObject.SetActive(p_hideShow);

		if (p_hideShow) {
			ShowClearDate();
		}

		gameButton.SetActive(p_hideShow == false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
