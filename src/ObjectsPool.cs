/*
 * Pre-creates inactive copies of each configured prefab and hands them out by tag, so callers
 * reuse objects instead of instantiating new ones. GetPoolObject returns the first inactive pooled
 * object with a matching tag, and grows the pool for six known tags when none is free; the caller
 * must activate it. DeactiveAllItem returns objects to the pool, and the two piece queries scan
 * active pooled objects for Piece components.
 */
using System.Collections.Generic;
using UnityEngine;

using System.Linq;


/// <summary>
/// One pool entry: the prefab and how many copies Awake creates.
/// </summary>
[System.Serializable]
public class ObjectPooleItem{

	public int amountToPoll;
	public GameObject objectToPool;

}

public class ObjectsPool : MonoBehaviour {

	public static ObjectsPool instance;


	public List<GameObject> pooledObjects;
	public List<ObjectPooleItem> itemsToPool;

	void Awake()
	{
			
			
		// The last ObjectsPool to wake becomes the shared instance.
		instance = this;
		
		

		foreach(ObjectPooleItem item in itemsToPool){
			for(int i = 0; i < item.amountToPoll; i++){
				GameObject obj = Instantiate(item.objectToPool, Vector3.zero, Quaternion.identity);
				obj.SetActive(false);
				pooledObjects.Add(obj);
			}
			
		}

		
	
	}

	public GameObject GetPoolObject(string tag){
		for(int i = 0; i<pooledObjects.Count; i++){
			// The returned object stays inactive, so a second call before the caller activates it
			// returns the same object.
			if(!pooledObjects[i].activeInHierarchy && pooledObjects[i].tag == tag){
				return pooledObjects[i];
			
			}
		}

		// Fallback growth maps each tag to a fixed itemsToPool index, from placeholder at 0 to
		// plus10 at 5, so the inspector list must keep that order. Unknown tags return null.
		if(tag == "placeholder"){
			GameObject obj = Instantiate(itemsToPool[0].objectToPool, Vector3.zero, Quaternion.identity);
			obj.SetActive(false);
			pooledObjects.Add(obj);
			return obj;

		}else if(tag == "piece"){
			GameObject obj = Instantiate(itemsToPool[1].objectToPool, Vector3.zero, Quaternion.identity);
			obj.SetActive(false);
			pooledObjects.Add(obj);
			return obj;


		}else if(tag == "explosion"){
			GameObject obj = Instantiate(itemsToPool[2].objectToPool, Vector3.zero, Quaternion.identity);
			obj.SetActive(false);
			pooledObjects.Add(obj);
			return obj;


		}else if(tag == "plus"){
			GameObject obj = Instantiate(itemsToPool[3].objectToPool, Vector3.zero, Quaternion.identity);
			obj.SetActive(false);
			pooledObjects.Add(obj);
			return obj;


		}else if(tag == "plus5"){
		
			GameObject obj = Instantiate(itemsToPool[4].objectToPool, Vector3.zero, Quaternion.identity);
			obj.SetActive(false);
			pooledObjects.Add(obj);
			return obj;


		}else if(tag == "plus10"){
				GameObject obj = Instantiate(itemsToPool[5].objectToPool, Vector3.zero, Quaternion.identity);
			obj.SetActive(false);
			pooledObjects.Add(obj);
			return obj;


		}
					
		return null;

	}

	public void DeactiveAllItem(string tag = ""){
		
		for(int i = 0; i<pooledObjects.Count; i++){
			// An empty tag, the default, deactivates every active pooled object.
			if(tag != string.Empty){
				if(pooledObjects[i].activeInHierarchy && pooledObjects[i].tag == tag){
					pooledObjects[i].SetActive(false);
				}
			}else{
				if(pooledObjects[i].activeInHierarchy){
					pooledObjects[i].SetActive(false);
				}
			}

		}

	}

    public List<Piece> Get_PiecesToPlace()
    {
        List<Piece> toReturn = new List<Piece>();

        for (int i = 0; i < pooledObjects.Count; i++)
        {

            // Collects active pieces whose placed flag is false; a reused piece starts unplaced
            // because Piece resets the flag on enable.
            if (pooledObjects[i].activeInHierarchy && pooledObjects[i].GetComponent<Piece>())
            {

                Piece sc = pooledObjects[i].GetComponent<Piece>();
                if(!sc.placed){
                    toReturn.Add(sc);
                }


            }
        }
        Debug.Log("TO RETURN = " + toReturn.Count);
        return toReturn;
    }

    public List<Piece> GetAllPieces()
    {
        List<Piece> toReturn = new List<Piece>();

        for (int i = 0; i < pooledObjects.Count; i++)
        {

            if (pooledObjects[i].activeInHierarchy && pooledObjects[i].GetComponent<Piece>())
            {

                Piece sc = pooledObjects[i].GetComponent<Piece>();
                
                    // Unlike Get_PiecesToPlace, this includes placed pieces.
                    toReturn.Add(sc);


            }
        }
        Debug.Log("TO RETURN = " + toReturn.Count);
        return toReturn;
    }
	
	
}
