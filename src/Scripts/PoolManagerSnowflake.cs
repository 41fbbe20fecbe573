/*
 * Keeps one pool per shape prefab, each a list of instances parented under its own holder object
 * created beneath this component. Init must run before GetPooledObject: it rebuilds spriteList and
 * holderList to match shape's length, replacing any holders set in the inspector, and seeds each
 * pool with one inactive instance. GetPooledObject reuses the first inactive instance and creates
 * a new one when all are in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManagerSnowflake : MonoBehaviour
{
    #region Public Variables
    [Header("Shape")]
    public GameObject[] shape = new GameObject[3];
    public List<GameObject>[] spriteList;
    public GameObject[] holderList = new GameObject[3];
    #endregion

    // Use this for initialization
    void Awake()
    {

    }

    public void Init()
    {
        spriteList = new List<GameObject>[shape.Length];
        holderList = new GameObject[shape.Length];
        for (int i = 0; i < shape.Length; i++)
        {
            spriteList[i] = new List<GameObject>();
        }

        for (int i = 0; i < shape.Length; i++)
        {
            PoolObjectInit(spriteList[i], shape[i], i, 1);
        }
    }

    private void PoolObjectInit(List<GameObject> pooledObjects, GameObject pooledObject, int holderPos, int amount)
    {
        // The holder name is built from the prefab's string form.
        holderList[holderPos] = new GameObject("_" + pooledObject + "pool");
        holderList[holderPos].transform.parent = transform;

        for (int i = 0; i < amount; i++)
        {
            GameObject obj = Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
            obj.transform.parent = holderList[holderPos].transform;
        }
    }

    public GameObject GetPooledObject(List<GameObject> pooledObjects, GameObject pooledObject)
    {
        GameObject targetObject = null;
        GameObject parentObj = null;

        // The pool's holder is read from its first element, so every object returned, new or
        // reused, ends up under that same holder.
        if(pooledObjects.Count > 0)
            parentObj = pooledObjects[0].transform.parent.gameObject;

        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                targetObject = pooledObjects[i];
                break;
            }
        }

        if (targetObject == null)
        {
            targetObject = Instantiate(pooledObject);
            pooledObjects.Add(targetObject);
        }

        targetObject.transform.parent = parentObj.transform;
        // The object is returned still inactive; callers activate it after placing it.
        return targetObject;
    }
}
