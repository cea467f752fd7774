/*
 * Offers a rewarded ad that grants 100 gold. The ad button requests Ads_gold. OnFinishAds,
 * registered with Messenger only while the panel is shown, adds the gold through MainPanel.Instace
 * and returns to the main panel.
 */
using FairyGUI;
using UnityEngine;

public class GoldPanel : BasePanel
{
    private GButton btn_ads;

    public GoldPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }
    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_back").onClick.Add(()=>{
            ToOtherPanel(UIPanelType.MainPanel, true, false);
        });
        btn_ads = contentPane.GetChild("btn_ads").asButton;
        btn_ads.onClick.Add(() => {
            AdsManager.Instance.GameShowReward(AdsEvents.Ads_gold);
        });
    }

    private void OnFinishAds() {
        MainPanel.Instace.OnChangeGold(100);
        ToOtherPanel(UIPanelType.MainPanel, true, false);
    }
    protected override void OnShown()
    {
        // Added on every show, as OnHide removes it on every hide.
        Messenger.AddListener(AdsEvents.Ads_gold, OnFinishAds);
        OnScaleShow();
    }
    protected override void OnHide()
    {
        // Removal is skipped when Messenger holds no entry for Ads_gold.
        if (Messenger.eventTable.ContainsKey(AdsEvents.Ads_gold))
        {
            Messenger.RemoveListener(AdsEvents.Ads_gold, OnFinishAds);
        }
    }
}
