/*
 * Runs a six-second revive countdown. The button title shows the whole seconds left. Pressing the
 * button closes the panel and stops the countdown through isadsShow. If the time runs out first,
 * the game switches to GameOverPanel.
 */
using FairyGUI;
using UnityEngine;


public class GameFuHuoPanel : BasePanel
{
    private GButton btn_fuhuo;
    public float fuhuo_time;
    private bool isadsShow;
    public GameFuHuoPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
         {
         }
        protected override void OnInitPannel()
        {
            btn_fuhuo=contentPane.GetChild("btn_fuhuo").asButton;
            btn_fuhuo.onClick.Add(()=>{
                Debug.Log("复活了 ");
                ToCloseSelfUI();
                isadsShow=true;
               
            });
        }

    protected override void OnShown()
    {
        isadsShow=false;
        fuhuo_time=6;
    }


    protected override void OnUpdate()
    {
        if(!isadsShow){
            fuhuo_time-=Time.deltaTime;
            // The cast truncates, so 5.7 s shows "5s".
            btn_fuhuo.title=(int)fuhuo_time+"s";
            // Only fires once the time drops below zero.
            if(fuhuo_time<0)
                ToOtherPanel(UIPanelType.GameOverPanel,true,true);
        }
    }
}
