using System.Collections.Generic;
using UnityEngine;

public class LevelGeneratorMemoryMatch
{
    // 0 for a place left empty, the same number 1..15 for the two cards of a pair.
    public int[] questMap = new int[30];
    public int numberofSquare;
    GameManagerMemoryMatch p_gameManager;

    public void Init(GameObject gameManager)
    {
        p_gameManager = gameManager.GetComponent<GameManagerMemoryMatch>();
    }

    public void StartGame(int score)
    {
        ScoreAndNumberofSquare(score);
        GetRandomMap();

        for (int i = 0; i < questMap.Length; i++)
        {
            GameObject square = p_gameManager.poolManager.squareList[i];
            square.GetComponent<InteractableMemoryMatch>().ResetRotation();
            square.SetActive(questMap[i] != 0);
            if (questMap[i] != 0)
            {
                square.GetComponent<SpriteRenderer>().sprite = p_gameManager.matchingSprite[questMap[i] - 1];
            }
        }
    }

    // Four cards, two more for every 100 points, all of them at the most.
    public void ScoreAndNumberofSquare(int score)
    {
        numberofSquare = 4 + score / 100 * 2;
        if (numberofSquare > questMap.Length)
        {
            numberofSquare = questMap.Length;
        }
    }

    // Deal the pairs onto random places.
    public void GetRandomMap()
    {
        List<int> squarePool = new List<int>();
        for (int i = 0; i < questMap.Length; i++)
        {
            questMap[i] = 0;
            squarePool.Add(i);
        }

        for (int i = 0; i < numberofSquare; i++)
        {
            int rand = Random.Range(0, squarePool.Count);
            questMap[squarePool[rand]] = i / 2 + 1;
            squarePool.RemoveAt(rand);
        }
    }
}
