/*
 * Keeps one list and one holder object per shape kind, six in all, in the fixed order diamond,
 * eclipse, flower, heart, star, teardrop, which LevelGeneratorTwo relies on. Init creates one
 * inactive instance of each kind. GetPooledObject reuses the first inactive instance in a list, or
 * instantiates a new one when none is free.
 */
using System.Collections.Generic;

using UnityEngine;

//----------------------------------------
// Object pool manager for shadow match.
//
public class PoolManagerTwo : MonoBehaviour
{
	[Header("Shape")]
	public GameObject diamon;
	public GameObject eclipse;
	public GameObject flower;
	public GameObject heart;
	public GameObject star;
	public GameObject teardrop;

	/// <summary>
	/// Filled by Init; index i of shape, spriteList and holderList refers to the same kind.
	/// </summary>
	public GameObject[] shape;
	public List<GameObject>[] spriteList;

	public GameObject[] holderList;

	//----------------------------------------
	// Awake.
	void Awake ()
	{
	}

	//----------------------------------------
	// Initialisation.
	// Add them into the object pool.
	public void Init ()
	{
		spriteList = new List<GameObject>[6];
		holderList = new GameObject[6];

		for ( int i = 0; i < 6; i++ )
		{
			spriteList[i] = new List<GameObject>();
		}

		shape = new GameObject[6];
		shape[0] = diamon;
		shape[1] = eclipse;
		shape[2] = flower;
		shape[3] = heart;
		shape[4] = star;
		shape[5] = teardrop;

		for ( int i = 0; i < shape.Length; i++ )
		{
			// Only one instance per kind is made up front; more are created on demand.
			PoolObjectInit( spriteList[i], shape[i], i , 1);
		}
	}


	//----------------------------------------
	// Implement pooling.
	void PoolObjectInit ( List<GameObject> pooledObjects, GameObject pooledObject, int holderPos, int amount )
	{
		// Init pool holder.
		holderList[holderPos] = new GameObject("_" + pooledObject + "pool");
		holderList[holderPos].transform.parent = transform;

		// Init amount specified.
		for ( int i = 0; i < amount; i++ )
		{
			// Init pooled objects.
			GameObject obj = Instantiate( pooledObject );
			obj.SetActive( false );
			pooledObjects.Add( obj );
			obj.transform.parent = holderList[holderPos].transform;
		}
	}

	//----------------------------------------
	// Getting an object from the pool.
	public GameObject GetPooledObject ( List<GameObject> pooledObjects, GameObject pooledObject )
	{
		GameObject addObject = null;
		GameObject parentObject = null;

		if ( pooledObjects.Count > 0 )
		{
			// The holder is read from the first pooled item, so the list must not be empty; Init
			// puts one item in every list.
			parentObject = pooledObjects[0].transform.parent.gameObject;
		}

		for ( int i = 0; i < pooledObjects.Count; i++ )
		{
			// activeInHierarchy is also false for an object under an inactive parent, so such an
			// object counts as free.
			if ( !pooledObjects[i].activeInHierarchy )
			{
				addObject = pooledObjects[i]; // Found inactive.
				break;
			}
		}

		// All pooled gameObjects are active.
		if ( addObject == null )
		{
			// Still add some.
			addObject = Instantiate( pooledObject );
			// New instances join the list so that later calls can reuse them.
			pooledObjects.Add( addObject );
		}

		addObject.transform.parent = parentObject.transform;

		return addObject;
	}
}
