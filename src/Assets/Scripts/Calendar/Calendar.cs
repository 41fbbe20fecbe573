/*
 * Builds a 42-cell, six-week month grid of 3D squares and fills each square with digit models for
 * its date, starting from a Sunday. CalendarManager.Init must fill numberHolder and set p_player
 * first, because Init places each square at numberHolder[i] and GetWholeMonthDate reads
 * p_player.played. The three display arrays record the date shown in each cell, and todayDatePos
 * records which cell is today. Play history and smiley faces are indexed by cell through these
 * values.
 */
using UnityEngine;
using System;

public class Calendar {
	
	private CalendarManager p_calendarManager;
	public GameObject calendarHolder;
	/// <summary>
	/// Index k holds the model for digit k, loaded from Prefabs/0 to Prefabs/9.
	/// </summary>
	public GameObject[] numberPrefabs = new GameObject[10];
	private string p_numberPrefabsString = "Prefabs/";
	public GameObject[] numberSquare = new GameObject[42];
	public int[] dayDisplay = new int[42];
	public int[] monthDisplay = new int[42];
	public int[] yearDisplay = new int[42];
	public int todayDatePos;
	private string p_squarePrefabString = "Prefabs/Square";

	public void Init(GameObject calendarManager) {
		
		p_calendarManager = calendarManager.GetComponent<CalendarManager>();

		calendarHolder = new GameObject("CalendarHolder");
		calendarHolder.transform.position = Vector3.zero;
		calendarHolder.transform.rotation = Quaternion.identity;

		// Every cell clones this same square prefab; only its position and parent differ.
		GameObject square = (GameObject) Resources.Load(p_squarePrefabString);

		for (int i = 0; i < numberSquare.Length; i++) {
			numberSquare[i] = GameObject.Instantiate(square, Vector3.zero, Quaternion.identity);
			numberSquare[i].transform.position = p_calendarManager.numberHolder[i].transform.position;
			numberSquare[i].transform.parent = calendarHolder.transform;
		}
		
		for (int i = 0; i < numberPrefabs.Length; i++) {
			numberPrefabs[i] = (GameObject)Resources.Load(p_numberPrefabsString + i.ToString());
		}

		GetWholeMonthDate();
	}

	public void GetWholeMonthDate() {
		
		string day = System.DateTime.Now.DayOfWeek.ToString();

		// Sunday maps to 0 and Saturday to 6, so column 0 of the grid is Sunday.
		int currentDay = 0;
		if (day.Equals("Sunday")) {
			currentDay = 0;
		} else if (day.Equals("Monday")) {
			currentDay = 1;
		} else if (day.Equals("Tuesday")) {
			currentDay = 2;
		} else if (day.Equals("Wednesday")) {
			currentDay = 3;
		} else if (day.Equals("Thursday")) {
			currentDay = 4;
		} else if (day.Equals("Friday")) {
			currentDay = 5;
		} else if (day.Equals("Saturday")) {
			currentDay = 6;
		}
		
		// Day % 7 minus the weekday gives a day number that falls on a Sunday, possibly at or
		// below zero. Example: Wednesday the 15th gives 1 - 3 = -2. With a 30-day previous month,
		// the step below turns this into the 28th of that month, the Sunday before Wednesday the
		// 1st.
		int wholeDayOfFirstRow = System.DateTime.Now.Day % 7;
		int currentDayofMonth = wholeDayOfFirstRow - currentDay;
		int currentMonth = System.DateTime.Now.Month;
		int currentYear = System.DateTime.Now.Year;

		// A value above 1 would start the grid after the 1st, so it is pulled back one week; for
		// Monday the 6th, 5 becomes -2.
		if (currentDayofMonth > 1) {
			currentDayofMonth -= 7;
		}

		// Zero or below means the starting Sunday lies in the previous month; January wraps back
		// to December of the previous year.
		if (currentDayofMonth <= 0) {
			currentMonth--;
			if (currentMonth <= 0) {
				currentYear--;
				currentMonth += 12;
			}
			currentDayofMonth += DateTime.DaysInMonth(currentYear, currentMonth);
		}

		for (int i = 0; i < dayDisplay.Length; i++) {
			
			dayDisplay[i] = currentDayofMonth;
			monthDisplay[i] = currentMonth;
			yearDisplay[i] = currentYear;

			// Days 1-9 use only the units slot. Larger days split into units (day % 10) and tens
			// (day / 10), so the 23rd shows 2 and 3.
			if (currentDayofMonth < 10) {
				GameObject digit = GameObject.Instantiate(numberPrefabs[currentDayofMonth], numberSquare[i].GetComponent<Square>().digit.transform.position, Quaternion.identity);
				digit.transform.parent = numberSquare[i].GetComponent<Square>().digit.transform;
			}
			else {
				GameObject digit = GameObject.Instantiate(numberPrefabs[currentDayofMonth % 10], numberSquare[i].GetComponent<Square>().digit.transform.position, Quaternion.identity);
				GameObject tenthDigit = GameObject.Instantiate(numberPrefabs[currentDayofMonth / 10], numberSquare[i].GetComponent<Square>().tenthDigit.transform.position, Quaternion.identity);
				digit.transform.parent = numberSquare[i].GetComponent<Square>().digit.transform;
				tenthDigit.transform.parent = numberSquare[i].GetComponent<Square>().tenthDigit.transform;
			}
			
			// Only the cell whose day, month and year all match today gets the border and becomes
			// todayDatePos.
			if (currentDayofMonth == System.DateTime.Now.Day) {
				if (currentMonth == System.DateTime.Now.Month) {
					if (currentYear == System.DateTime.Now.Year) {
						numberSquare[i].GetComponent<Square>().Bordered();
						todayDatePos = i;
					}
				}
			}

			// played is read by cell index i, the same index GameManagerBackHome writes at
			// todayDatePos when a round ends.
			if (p_calendarManager.p_player.played[i]) {
				numberSquare[i].GetComponent<Square>().smileyFace.SetActive(true);
			}

			currentDayofMonth++;
			// Rolls over to the 1st of the next month, and from December to January of the next
			// year, so the 42 cells can span three months.
			if (currentDayofMonth > DateTime.DaysInMonth(currentYear, currentMonth)) {
				currentDayofMonth = 1;
				currentMonth++;
				if (currentMonth > 12) {
					currentMonth = 1;
					currentYear++;
				}
			}
		}
	}
}
