/*
 * Treats the children of its transform as a pool of physics balls, records each one's starting
 * local position and hides them all in Start. OnBattleNumber reads the ball count for a battle
 * from the JJCBattleBase config and resets the pool: the first Number children are shown, every
 * ball returns to its start pose with zero velocity, and only the shown ones are left unfrozen.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallManager : MonoBehaviour
{
    public static BallManager instance;
    public List<GameObject> list = new List<GameObject>();
    public List<Vector3> list_Start = new List<Vector3>();
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i).gameObject);
            list_Start.Add(transform.GetChild(i).localPosition);
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.S))
        {
            OnBattleNumber(3);
        }
    }

    public void OnBattleNumber(int _number)
    {
        // _number arrives as a config ID that must exist and is replaced by that row's ball count.
        // For example, Number 5 activates children 0 to 4.
        _number = DataManager.cfg_JJCBattleBase[_number].Number;
        for (int i = 0; i < list.Count; i++)
        {
            list[i].gameObject.SetActive(_number > i);
            list[i].transform.localPosition = list_Start[i];
            list[i].transform.localEulerAngles = new Vector3(0, 180, 0);
            list[i].gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            list[i].gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].gameObject.activeSelf)
            {
                list[i].gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            }
        }
    }
        

}
