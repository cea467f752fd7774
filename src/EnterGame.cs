/*
 * Loads the scene at build index 1 half a second after this object wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterGame : MonoBehaviour
{
    void Awake()
    {
        Invoke("OnEnter", 0.5f);
    }
    void OnEnter()
    {
        SceneManager.LoadScene(1);
    }
}
