/*
 * Persistent handler for the Escape or Android back key. It quits only on a second press within
 * about half a second of the first; otherwise the recorded press is cleared.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour
{
    private bool fading;
    private float startFadingTimep;
    private float time_f;
    private void Start()
    {       
        time_f = 0;
        DontDestroyOnLoad(this);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) //如果手机系统里点击到了返回键or是windows里的esc键
        {
            //为防止玩家的误触，手机上需要两次点击返回键才能退出
            if (this.startFadingTimep == 0)
            {//将当前的时间记录下来
                this.startFadingTimep = Time.time;
                fading = true;
            }
            else//如果startFadingTimeP不等于0，说明之前记录了上次点击返回键的时间
            {
                Debug.Log("退出游戏");
                Application.Quit();
            }
        }
        // Counts time since the first press; past 0.5 s everything resets, so the next press
        // counts as a first press again.
        if (fading)
        {
            time_f += Time.deltaTime;
            if (time_f > 0.5f)
            {
                startFadingTimep = 0;
                time_f = 0;
                fading = false;
            }
        }
    }
}
