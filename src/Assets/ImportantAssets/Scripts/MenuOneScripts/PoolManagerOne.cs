/*
 * Creates and hands out copies of one square prefab under a container child of this object. Init
 * builds the 49 squares GameManagerOne uses, named "0" to "48" so a clicked object's name is its
 * list index. The squares start inactive until SetActiveInActive shows them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManagerOne : MonoBehaviour 
{

    [Header("Square Box")]
    public GameObject square;
    public List<GameObject> squareList;

	// Use this for initialization
	void Awake () 
    {
	}

    public void Init()
    {
        squareList = new List<GameObject>();
        PoolObjectInit(squareList, square, 49);
    }

    void PoolObjectInit(List<GameObject> pooledObjects, GameObject pooledObject, int amount)
    {
        // The container's name is built from the prefab object's string form.
        GameObject pool = new GameObject("_" + pooledObject + "pool");
        pool.transform.parent = this.transform;
        for (int i = 0; i < amount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            // The name doubles as the square's board index, which WorldInteractionsOne parses
            // back.
            obj.name = i.ToString();
            obj.SetActive(false);
            pooledObjects.Add(obj);
            obj.transform.parent = pool.transform;
        }
    }

    public void SetActiveInActive(bool isActive)
    {
        for (int i = 0; i < squareList.Count; i++)
        {
            squareList[i].SetActive(isActive);
        }
    }
	
	/// <summary>
	/// Returns the first inactive object in the list, or creates and appends a new copy when every
	/// object is active. It then parents the result under the container that holds the list's first
	/// item.
	/// </summary>
	public GameObject GetPooledObject(List<GameObject> pooledObjects, GameObject pooledObject)

    {
        GameObject obj = null;
        GameObject pool = null;
        if (pooledObjects.Count > 0)
        {
            pool = pooledObjects[0].transform.parent.gameObject;
        }
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                obj = pooledObjects[i];
                break;
            }
        }
        if (obj == null)
        {
            obj = Instantiate(pooledObject);
            pooledObjects.Add(obj);
        }
        obj.transform.parent = pool.transform;

        return obj;
	}
}
