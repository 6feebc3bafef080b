/*
 * Fills a level piece when it is enabled and chains on the next piece, using delayed Invoke calls.
 * At 0.1s it turns on one random geometry from geoOne (or from geoCheckPoint when spawnCheckP is
 * set) and one from geoTwo. At 0.2s it places a pooled floor from floori at spawnHere and gathers
 * the coin and block spawn points that are active. At 0.5s it moves pooled coins and blocks onto
 * those points. A piece with beGoal set spawns no follow-up floor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random=UnityEngine.Random;

public class LevelGenerator : MonoBehaviour
{
    public Transform spawnHere;
    public FloorManager floori;

    public bool beGoal;

    public bool lastPiece;

    public bool spawnCheckP;

    public GameObject[] geoOne;
    public GameObject[] geoTwo;

    public GameObject[] geoCheckPoint;

    public Transform[] coinSpawns;
    public Transform[] blockSpawns;
    public List<Transform> possibleSpanws;

    public int cSpawnNr;

    public List<Transform> possibleBSpawns;

    public int bSpawnNr;



	// Use this for initialization
	void OnEnable ()
	{
        //if we bigger than 300 in x, we should be the last piece
        if (this.transform.position.x >= 300 && beGoal == false)
        {
            // Once this is set, SpawnNext places floori.goalBlock instead of another floor.
            lastPiece = true;
        }
        Invoke ("PopulateGeoOne", 0.1f);
        Invoke ("PopulateGeoTwo", 0.1f);

        // The lists and their counters are rebuilt on each enable because pooled pieces come back
        // with different geometry.
        possibleSpanws = new List<Transform> ();
        possibleBSpawns = new List<Transform> ();
        cSpawnNr = 0;
        bSpawnNr = 0;


        // These run after the 0.1s geometry calls, so CollectSpawns sees which spawn points the
        // chosen geometry left active.
        Invoke ("SpawnNext", 0.2f);
        Invoke ("CollectSpawns", 0.2f);
        // PopCoins and PopBlocks run after CollectSpawns at 0.2s because they read the lists it
        // fills.
        Invoke ("PopCoins", 0.5f);
        Invoke ("PopBlocks", 0.5f);
	}

    //spawns the next compound of this level
    void SpawnNext ()
    {
        if (beGoal == false)
        {
    	    // The integer Random.Range excludes its maximum, so four floors give an index from 0
    	    // to 3.
    	    int wichPiece = Random.Range (0, floori.nextFloor.Length);

    	    // An active floor is still in use, so another random pick is made until an inactive
    	    // pooled floor turns up.
    	    if (floori.nextFloor[wichPiece].activeInHierarchy == false)
    	    {
                //check if this is the last piece
    		    if (lastPiece == false)
    		    {
    			    floori.nextFloor[wichPiece].transform.position = spawnHere.position;
    			    floori.nextFloor[wichPiece].SetActive (true);
    		    }
    		    else
    		    {
    			    floori.goalBlock.transform.position = spawnHere.position;
    			    floori.goalBlock.SetActive (true);
    		    }
    	    }
    	    else
    	    {
                //we begin again, if the floor was already destroyed (we used pooling)
    		    SpawnNext ();
    	    }
        }
    }

    void PopulateGeoOne ()
    {
        // Checkpoint pieces take their first geometry from geoCheckPoint instead of geoOne, and an
        // empty array leaves that slot empty.
        if (spawnCheckP == false)
        {
            if (geoOne.Length > 0)
            {
                int wichGeo = Random.Range(0, geoOne.Length);
                geoOne[wichGeo].SetActive(true);
            }
        }
        else
        {
            if (geoCheckPoint.Length > 0)
            {
                int wichGeo = Random.Range(0, geoCheckPoint.Length);
                geoCheckPoint[wichGeo].SetActive(true);
            }            
        }
    }

    void PopulateGeoTwo ()
    {
    	if (geoTwo.Length > 0)
    	{
    		int wichGeo = Random.Range (0, geoTwo.Length);
    		geoTwo[wichGeo].SetActive (true);
    	}
    }

    void CollectSpawns ()
    {
    	foreach (Transform spa in coinSpawns)
    	{
    		if (spa.gameObject.activeInHierarchy == true)
    		{
    			possibleSpanws.Add (spa);
    		}
    	}

        foreach (Transform sBl in blockSpawns)
        {
            if (sBl.gameObject.activeInHierarchy == true)
            {
                possibleBSpawns.Add (sBl);
            }
        }
    }

    void PopCoins ()
    {
    	// Each call picks a random pooled coin. An inactive coin goes onto the next collected
    	// point and the call repeats, while an active coin just leads to a new pick. With three
    	// points, three coins are placed, and the chain ends at the first inactive pick after
    	// cSpawnNr reaches 3.
    	int wichCoin = Random.Range (0, floori.conCoins.Length);

    	if (floori.conCoins[wichCoin].activeInHierarchy == false)
    	{
    		if (cSpawnNr < possibleSpanws.Count)
    		{
	    		floori.conCoins[wichCoin].transform.position = possibleSpanws[cSpawnNr].position;
	    		floori.conCoins[wichCoin].SetActive (true);

	    		cSpawnNr += 1;
	    		PopCoins ();
    		}
    	}
    	else
    	{
    		PopCoins ();
    	}
    }

    void PopBlocks ()
    {
        // Uses the same scheme as PopCoins, with conBlocks, possibleBSpawns and bSpawnNr.
        int wichBlock = Random.Range (0, floori.conBlocks.Length);

        if (floori.conBlocks[wichBlock].activeInHierarchy == false)
        {
            if (bSpawnNr < possibleBSpawns.Count)
            {
                floori.conBlocks[wichBlock].transform.position = possibleBSpawns[bSpawnNr].position;
                floori.conBlocks[wichBlock].SetActive (true);

                bSpawnNr += 1;
                PopBlocks ();
            }
        }
        else
        {
            PopBlocks ();
        }
    }


}
