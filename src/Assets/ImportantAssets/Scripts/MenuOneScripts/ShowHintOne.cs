/*
 * Plays the two board animations of the sequence-memory game and sets finishCocoutine when each is
 * done; GameManagerOne.ChangeScore and MenuOne.WaitForButton poll that flag. ShowHintMap flips
 * each sequence square in order, one per second, then turns them all back and unlocks input.
 * ShowAllMap runs after a wrong click: it turns a wrongly picked sequence square back, then flips
 * the unclicked rest of the sequence in order. Both animations time their steps with a shared
 * countdown reduced by frame time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowHintOne : MonoBehaviour 
{
    /// <summary>
    /// Seconds between animation steps.
    /// </summary>
    float p_originalTime = 1;
    float p_countDown;

    /// <summary>
    /// Index into clickOrder of the next square the hint will flip.
    /// </summary>
    int p_clickedTime;

    GameManagerOne p_gameManager;

    public bool finishCocoutine;
	// Use this for initialization
	void Start () 
    {
		
	}

    public void Init(GameObject gameManager)
    {
        p_gameManager = gameManager.GetComponent<GameManagerOne>();
    }
	
	// Update is called once per frame
	void Update ()

    {
		
	}

    public void ShowHintMap()
    {
        p_gameManager.interaction.allowedToClick = false;
        p_countDown = p_originalTime;
        p_clickedTime = 0;
        StartCoroutine(ShowAllCorrectBoxHint());
    }

    /// <summary>
    /// With five sequence squares, flips happen at about 1, 2, 3, 4 and 5 seconds and all five snap
    /// back at 6 seconds, after which clicking is allowed.
    /// </summary>
    IEnumerator ShowAllCorrectBoxHint()
    {
        finishCocoutine = false;
        p_gameManager.menuOne.WaitForButton();
        while (p_clickedTime < p_gameManager.levelGenerator.clickOrder.Count)
        {
            p_countDown -= Time.deltaTime;
            if (p_countDown <= 0)
            {
                p_gameManager.poolManager.squareList[p_gameManager.levelGenerator.clickOrder[p_clickedTime]].GetComponent<InteractableOne>().FlipObject();
                p_countDown = p_originalTime;
                p_clickedTime++;
            }
            yield return null;
        }
        // The countdown was reset after the last flip, so this waits one more second with every
        // square turned over.
        while (p_countDown > 0)
        {
            p_countDown -= Time.deltaTime;
            if (p_countDown <= 0)
            {
                for (int i = 0; i < p_gameManager.levelGenerator.clickOrder.Count; i++)
                {
                    p_gameManager.poolManager.squareList[p_gameManager.levelGenerator.clickOrder[i]].GetComponent<InteractableOne>().ResetRotation();
                }
                
            }
            yield return null;
        }
        p_gameManager.interaction.allowedToClick = true;
        finishCocoutine = true;
        StopCoroutine(ShowAllCorrectBoxHint());
    }

    public void ShowAllMap(int position)
    {
        p_gameManager.interaction.allowedToClick = false;
        p_countDown = p_originalTime;
        StartCoroutine(ShowAllCorrectBox(position));
    }

    /// <summary>
    /// Leaves input locked throughout; the next InitNewMap unlocks it through ShowHintMap.
    /// </summary>
    IEnumerator ShowAllCorrectBox(int pos)
    {
        finishCocoutine = false;
        p_gameManager.menuOne.WaitForButton();
        while (p_countDown > 0)
        {
            p_countDown -= Time.deltaTime;
            if (p_countDown <= 0)
            {
                // Only a square in the sequence is turned back; a wrong square outside it stays
                // turned over until the next map.
                if (p_gameManager.levelGenerator.questionMap[pos] == 0)
                {
                    p_gameManager.poolManager.squareList[pos].GetComponent<InteractableOne>().ReFlipObject();
                }
            }
            yield return null;
        }
        p_countDown = p_originalTime;
        while (p_countDown > 0)
        {
            p_countDown -= Time.deltaTime;
            if (p_countDown <= 0)
            {
                if (p_gameManager.levelGenerator.questionMap[pos] == 0)
                {
                    p_gameManager.poolManager.squareList[pos].GetComponent<InteractableOne>().ResetRotation();
                }
            }
            yield return null;
        }
        p_countDown = p_originalTime;
        // Shows the answer by flipping the remaining sequence squares from the current clicked
        // position, one per second. It also advances clicked to the end, so GameManagerOne.Clicked
        // ignores further input this round.
        while (p_gameManager.levelGenerator.clicked < p_gameManager.levelGenerator.clickOrder.Count)
        {
            p_countDown -= Time.deltaTime;
            if (p_countDown <= 0)
            {
                p_countDown = p_originalTime;
                p_gameManager.poolManager.squareList[p_gameManager.levelGenerator.clickOrder[p_gameManager.levelGenerator.clicked]].GetComponent<InteractableOne>().FlipObject();
                p_gameManager.levelGenerator.clicked++;
            }
            yield return null;
        }
        finishCocoutine = true;
        StopCoroutine(ShowAllCorrectBox(pos));
    }
}
