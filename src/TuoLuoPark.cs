/*
 * Holds the park-mode flag that other classes read. Entering hides the enemy and exiting shows it.
 * From 3 s after Start, every 2 s it turns the player toward the first active ball in
 * BallManager's list, or toward the origin if none is active.
 */
using UnityEngine;
public class TuoLuoPark : MonoBehaviour
{
public static TuoLuoPark instance;
public bool isPack;
public GameObject player;
public GameObject enemy;


    void Awake(){
        instance=this;
    }

    void Start()
    {
        isPack=false;
        InvokeRepeating("setRotaet",3f,2f);
    }

    private void setRotaet(){
        // Stays at the origin when no ball is active.
        Vector3 vector3=Vector3.zero;
        for (int i = 0; i < BallManager.instance.list.Count; i++)
        {
            if(BallManager.instance.list[i].activeSelf){
                vector3=BallManager.instance.list[i].transform.position;
                break;
            }
        }
        player.transform.LookAt(vector3);
    }


    public void OnEnterPark(){
        enemy.SetActive(false);
        isPack=true;
    }

    public void OnExitPark(){
        enemy.SetActive(true);
        isPack=false;
    }
}
