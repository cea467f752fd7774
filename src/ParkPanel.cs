/*
 * Collects the three rewarded ads needed to open the park. Each completed Ads_park ad, heard only
 * while the panel is shown, adds one to a PlayerPrefs counter and updates the (count/3) label. The
 * third ad enters the park with ball number 4 and switches to the game UI, the same steps
 * MainPanel takes once the counter is already at 3.
 */
using FairyGUI;
using UnityEngine;

public class ParkPanel : BasePanel
{
    private GButton btn_ads;
    public ParkPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }
    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_back").onClick.Add(()=>{
            ToOtherPanel(UIPanelType.MainPanel, true, false);
        });
        btn_ads = contentPane.GetChild("btn_ads").asButton;
        btn_ads.onClick.Add(() => {
            AdsManager.Instance.GameShowReward(AdsEvents.Ads_park);
        });
    }

    private void OnFinishAds() {
        int _add = PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_Park_adsNumber)+1;
        PlayerPrefs.SetInt(DataEvents.Data_TuoLuo_Park_adsNumber,_add);
        btn_ads.title = "(" + _add + "/" + 3 + ")";
        if (_add >= 3) {
            //到达可以进入乐园的条件
            TuoLuoPark.instance.OnEnterPark();
            GameManager.Instance.select_ballNumber = 4;
            BallManager.instance.OnBattleNumber(GameManager.Instance.select_ballNumber);
            GameManager.Instance.currentUiManager.GameUIManager();
        }
    }
    protected override void OnShown()
    {
        Messenger.AddListener(AdsEvents.Ads_park, OnFinishAds);
        OnScaleShow();
        btn_ads.title = "(" + PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_Park_adsNumber) + "/" +3 + ")";
    }

    protected override void OnHide()
    {
        // Removal is skipped when Messenger holds no entry for Ads_park.
        if (Messenger.eventTable.ContainsKey(AdsEvents.Ads_park))
        {
            Messenger.RemoveListener(AdsEvents.Ads_park, OnFinishAds);
        }
    }

}
