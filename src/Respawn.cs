/*
 * Spawns copies of Item at this position after random delays drawn from minRange to maxRange,
 * narrowing the range over time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Respawn : MonoBehaviour
{
    private float time;
    public float timeRespawn;
    public GameObject Item;
    public float maxRange;
    public float minRange;
    private float timetorespawn;
    

    void Start()
    {
        timetorespawn = Random.Range(minRange, maxRange);
        StartCoroutine(Spawn());
    }

    
    void Update()
    {
        time += Time.deltaTime;
       

        if(time >= timeRespawn)
        {
           // Every timeRespawn seconds the upper bound drops by 2; once it reaches minRange it
           // jumps by 10, e.g. min 1, max 5 gives 3, 1, then 11.
           maxRange -= 2f;

           if(maxRange <= minRange)
           {
               maxRange += 10;
           }
            
           time = 0;
        }

        Debug.Log(time);
    }

    IEnumerator Spawn()
    {
        
        yield return new WaitForSeconds(timetorespawn);
        Instantiate(Item, transform.position, Item.transform.rotation);
        timetorespawn = Random.Range(minRange, maxRange);
        StartCoroutine(Spawn());
        
    }

}
