/*
 * Makes the 30 cards of the memory match board in Init, as copies of the card prefab parked
 * inactive under one pool object. Each is named by its index, the number the click handler parses.
 * The cards are placed on a grid of 5 columns and 6 rows, 1.5 apart and centred on the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManagerMemoryMatch : MonoBehaviour 
{

    [Header("Card")]
    public GameObject square;
    public List<GameObject> squareList;

    int p_column = 5;
    float p_space = 1.5f;

    public void Init()
    {
        squareList = new List<GameObject>();
        PoolObjectInit(squareList, square, 30);
    }

    // One card for each place of the board, named by its index, laid out on a grid.
    void PoolObjectInit(List<GameObject> pooledObjects, GameObject pooledObject, int amount)
    {
        GameObject pool = new GameObject("_" + pooledObject + "pool");
        pool.transform.parent = this.transform;
        int row = amount / p_column;
        for (int i = 0; i < amount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.name = i.ToString();
            obj.SetActive(false);
            pooledObjects.Add(obj);
            obj.transform.parent = pool.transform;
            // Centring puts card 0 at (-3, 3.75) and card 29 at (3, -3.75).
            obj.transform.localPosition = new Vector3((i % p_column - (p_column - 1) / 2f) * p_space, ((row - 1) / 2f - i / p_column) * p_space, 0);
        }
    }
}
