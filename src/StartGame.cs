/*
 * Loads configuration and saved defaults in Awake, then in Start spawns the GameManager prefab
 * from Resources unless a GameManager instance already exists.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{   
    void Awake()
    {
        DataManager.OnInitData();
    }
    // Use this for initialization
    void Start()
    {
        OnWaitGame();
    }
    //等待资源初始化
    void OnWaitGame()
    {
        if (GameManager.Instance == null)
        {
            
                Instantiate(Resources.Load<GameObject>("GameManager")); 
        }      
    }
}
