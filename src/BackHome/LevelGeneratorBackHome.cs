/*
 * Picks a random path of distinct tiles out of 44, and the path gets longer as the saved score
 * grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGeneratorBackHome {
	
	public int[] questMap = new int[44];
	public List<int> clickOrder = new List<int>();
	private List<int> p_clickOrderPool = new List<int>();
	private int p_minOriginClick = 4;
	private int p_maxOriginClick = 6;
	public int clicked;
	private int p_clickAllowed;
	
	public void Init() {
		for (int i = 0; i < questMap.Length; i++) {
			questMap[i] = 1;
			// Init fills the pool with 0-43 and must run once; a second call would add every index
			// again.
			p_clickOrderPool.Add(i);
		}
		clicked = 0;
		p_clickAllowed = 0;
	}

	public void StartGame(int score) {
		ScoreAndMinMax(score);
		GetClickAllowed();
		GetRandomMap();
	}
	
	private void GetClickAllowed() {
		p_clickAllowed = Random.Range(p_minOriginClick, p_maxOriginClick);
	}

	public void GetRandomMap() {
		
		for (int i = 0; i < questMap.Length; i++) {
			questMap[i] = 1;
		}
		
		clickOrder.Clear();
		
		GetClickAllowed();
		
		clicked = 0;
		// Removing each pick from the pool stops a tile from repeating; the loop after this puts
		// the picks back for the next level.
		for (int i = 0; i < p_clickAllowed; i++) {
			int rand = Random.Range(0, p_clickOrderPool.Count);
			
			clickOrder.Add(p_clickOrderPool[rand]);
			questMap[p_clickOrderPool[rand]] = 0;
			p_clickOrderPool.RemoveAt(rand);
		}
		
		for (int i = 0; i < p_clickAllowed; i++) {
			p_clickOrderPool.Add(clickOrder[i]);
		}
	}

	public void ScoreAndMinMax(int score) {
		
		// Random.Range with ints excludes the maximum, so the path has min or min+1 tiles. A score
		// of 250 gives 6 or 7, and scores of 2000 and up cap at 42 or 43.
		int setScore = score / 100;
		if (setScore > 20) {
			setScore = 20;
		}

		p_minOriginClick = 2 + (setScore * 2);
		p_maxOriginClick = 4 + (setScore * 2);
	}
}
