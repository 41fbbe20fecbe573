/*
 * Fills a fixed set of holders with pooled snowflake shapes and, on each following round, either
 * leaves them unchanged or alters exactly one holder so the player can judge whether the display
 * changed. Init must run first, because every other method reads the game manager's holder array
 * and its pool manager. The pool manager's shape and spriteList arrays are indexed in parallel, so
 * one random index picks both the prefab and its pool. Displaced objects go back to their pool by
 * name matching, and sameAnswer records which case the round produced.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGeneratorSnowflake
{
    #region Private Variables
    private GameManagerSnowflake p_gameManager;
    /// <summary>
    /// Number of holders GenerateNewMap fills, so the game manager's holder array needs at least
    /// this many entries.
    /// </summary>
    private int p_numberofSnowflake = 5;
    #endregion

    #region Public Variables
    public List<GameObject> differentFromPrevious = new List<GameObject>();
    public List<GameObject> currentDisplay = new List<GameObject>();
    /// <summary>
    /// Set by GetNextMap: true when the round repeats the previous display, false when one holder
    /// was changed.
    /// </summary>
    public bool sameAnswer;
    public int numberofWinStraightRequired;
    public int numberofWinStraight;
    #endregion

    public void Init(GameObject gameManager)
    {
        p_gameManager = gameManager.GetComponent<GameManagerSnowflake>();
    }

    public void SetNumberofWinStraight(int score)
    {
        numberofWinStraight = 0;
        // Integer division makes the requirement rise in steps: a score of 0 to 99 gives 10, and
        // 250 gives 2*10+10 = 30.
        numberofWinStraightRequired = (score / 100) * 10 + 10;
    }

    public void GenerateNewMap()
    {
        for (int i = 0; i < p_numberofSnowflake; i++)
            AddSnowToHolder(i);
    }

    public void GetNextMap()
    {
        // Integer Random.Range excludes its upper bound, so this yields 0 or 1 and both answers
        // are equally likely.
        if (Random.Range(0, 2) == 0)
        {//Same Answer
            sameAnswer = true;
        }
        else
        {//Different Answer
            sameAnswer = false;

            var randomNumber = Random.Range(0, 2);
            if (randomNumber == 0)
            {//Change to different shape
                var randomHolderNumber = Random.Range(0, p_gameManager.holder.Length);
                var oldObject = p_gameManager.holder[randomHolderNumber].transform.GetChild(0).gameObject;
                //Get random shape number
                int randomShapeNumber;
                // The loop ends only once a shape whose clone name differs from the current child
                // is drawn, so it relies on shape holding at least two differently named prefabs.
                do
                {
                    randomShapeNumber = Random.Range(0, p_gameManager.poolManager.shape.Length);
                }
                while (oldObject.name.Equals(p_gameManager.poolManager.shape[randomShapeNumber].name + "(Clone)"));
                //Create New Object, assign it to correct holder
                var newObject = p_gameManager.poolManager.GetPooledObject(
                    p_gameManager.poolManager.spriteList[randomShapeNumber],
                    p_gameManager.poolManager.shape[randomShapeNumber]);
                // The new object is attached before the old one leaves, then copies the old one's
                // pose; once the old object moves to its pool, the new one becomes child 0 for the
                // next round.
                newObject.transform.parent = p_gameManager.holder[randomHolderNumber].transform;
                newObject.transform.rotation = oldObject.transform.rotation;
                newObject.transform.position = oldObject.transform.position;
                newObject.transform.localScale = oldObject.transform.localScale;
                newObject.SetActive(true);
                //Put Holder's children back to pool
                PutObjectBackToPool(oldObject);
                ResetObjectPRS(oldObject);
                oldObject.SetActive(false);
            }
            else
            {//Change size
                var randomHolderNumber = Random.Range(0, p_gameManager.holder.Length);
                // The child toggles between 1 and a size picked by the holder's own scale: a
                // holder at 0.25 grows a unit child to 1.5, while a holder at 0.4 shrinks it to
                // 0.5, and either non-unit size goes back to 1.
                if (p_gameManager.holder[randomHolderNumber].transform.localScale.x < 0.3)
                {
                    if (p_gameManager.holder[randomHolderNumber].transform.GetChild(0).localScale.x == 1)
                        p_gameManager.holder[randomHolderNumber].transform.GetChild(0).localScale = new Vector3(1.5f, 1.5f, 1.5f);
                    else
                        p_gameManager.holder[randomHolderNumber].transform.GetChild(0).localScale = Vector3.one;
                }
                else
                {
                    if (p_gameManager.holder[randomHolderNumber].transform.GetChild(0).localScale.x == 1)
                        p_gameManager.holder[randomHolderNumber].transform.GetChild(0).localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    else
                        p_gameManager.holder[randomHolderNumber].transform.GetChild(0).localScale = Vector3.one;
                }
            }
        }
    }

    #region Helper

    private void AddSnowToHolder(int holderIndex)
    {
        var randomNumber = Random.Range(0, p_gameManager.poolManager.shape.Length);
        var snowShape = p_gameManager.poolManager.GetPooledObject(p_gameManager.poolManager.spriteList[randomNumber], p_gameManager.poolManager.shape[randomNumber]);
        // The transform is set locally after reparenting, so the shape sits at the holder's origin
        // with no rotation and unit scale.
        snowShape.transform.parent = p_gameManager.holder[holderIndex].transform;

        var pos = Vector3.zero;
        var quat = Quaternion.identity;
        var scale = 1.0f;

        snowShape.transform.localPosition = pos;
        snowShape.transform.localRotation = quat;
        snowShape.transform.localScale = new Vector3(scale, scale, scale);
        snowShape.SetActive(true);

        currentDisplay.Add(snowShape);
    }

    private void ChangeObjectPRS(GameObject obj)
    {
        var pos = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        var quat = Quaternion.AngleAxis(Random.Range(0f, 360f), Vector3.forward);
        float scale = Random.Range(0.25f, 0.5f);

        obj.transform.position = pos;
        obj.transform.rotation = quat;
        obj.transform.localScale = new Vector3(scale, scale, scale);
    }

    public void PutObjectBackToPool(GameObject obj)
    {
        for (int i = 0; i < p_gameManager.poolManager.shape.Length; i++)
        {
            var shape = p_gameManager.poolManager.shape[i];
            // Instantiated objects carry their prefab's name plus "(Clone)", which is how the
            // object's pool index is found; an object matching no prefab stays where it is.
            if (obj.name.Equals(shape.name + "(Clone)"))
            {
                obj.transform.parent = p_gameManager.poolManager.holderList[i].transform;
                obj.SetActive(false);
                break;
            }
        }
    }

    private void ResetObjectPRS(GameObject obj)
    {
        var pos = Vector3.zero;
        var quat = Quaternion.identity;
        var scale = 1.0f;

        obj.transform.position = pos;
        obj.transform.rotation = quat;
        obj.transform.localScale = new Vector3(scale, scale, scale);
    }
    #endregion
}
