/*
 * Drives the home screen: it routes buttons to the other panels, shows gold, stars and rank, and
 * shows the selected TuoLuos model inside the battle button. The constructor stores the instance
 * in the static Instace field, which other panels use to change gold and refresh its title. The
 * egg and park buttons are gated by the star thresholds in rows 2 and 3 of cfg_JJCPlayerBase.
 * OnChangeModel keeps one wrapper and swaps the model inside it, and OnUpdate spins that model's
 * joint1.
 */
using FairyGUI;
using UnityEngine;

public class MainPanel : BasePanel
{
    public static MainPanel Instace;

    private GButton btn_battle;
    private GoWrapper wrapper;
    private GameObject joint1;
    private GGraph showModel;
    public GameObject TuoLuo;
    private GButton btn_egg;
    private GButton btn_park;
    public MainPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
        Instace = this;
    }
    protected override void OnInitPannel()
    {
        btn_battle = contentPane.GetChild("btn_battle").asButton;
        showModel = btn_battle.GetChild("model").asGraph;

        contentPane.GetChild("btn_set").onClick.Add(() => {
            ToOtherPanel(UIPanelType.SetPanel, false, true);
            
        });
        contentPane.GetChild("btn_shop").onClick.Add(() =>
        {
            ToOtherPanel(UIPanelType.ShopPanel, false, true);
        });
        btn_battle.onClick.Add(() => {
            ToOtherPanel(UIPanelType.BattlePanel, false, true);
        });
        contentPane.GetChild("btn_jinbi").onClick.Add(() => {
            ToOtherPanel(UIPanelType.GoldPanel, false, true);

        });

        btn_egg = contentPane.GetChild("btn_egg").asButton;
        btn_egg.onClick.Add(()=> {
            // OnChangeStar(0) serves as the current star count here and below; the same comparison
            // drives the lock icon set in OnShown.
            if (DataManager.OnChangeStar(0) >= DataManager.cfg_JJCPlayerBase[2].Number)
            {
                AdsManager.Instance.GameShowReward(AdsEvents.Ads_egg);
            }
            else
            {
                OnSendTipBoxUI("达到白银等级解锁");
            }
        });
        btn_park = contentPane.GetChild("btn_park").asButton;
        btn_park.onClick.Add(() => {
            if (DataManager.OnChangeStar(0) >= DataManager.cfg_JJCPlayerBase[3].Number)
            {
                // Once three park ads have been counted, the park is entered directly with ball
                // number 4, the same steps ParkPanel takes after its third ad; otherwise ParkPanel
                // opens to collect the ads.
                if (PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_Park_adsNumber) >= 3) {
                    //到达可以进入乐园的条件
                    Debug.Log("进入乐园");
                    TuoLuoPark.instance.OnEnterPark();
                    GameManager.Instance.select_ballNumber = 4;
                    BallManager.instance.OnBattleNumber(GameManager.Instance.select_ballNumber);
                    GameManager.Instance.currentUiManager.GameUIManager();
                }
                else {
                    ToOtherPanel(UIPanelType.ParkPanel, false, true);
                }
            }
            else
            {
                OnSendTipBoxUI("达到黄金等级解锁");
            }
        });

    }

    private void OnFinishAds() {
        ToOtherPanel(UIPanelType.EggPanel, false, true);
    }

    protected override void OnShown()
    {
        // The ad-completion callback leads to the chest screen; it is added on every show and
        // removed in OnHide like the other ad listeners.
        Messenger.AddListener(AdsEvents.Ads_egg, OnFinishAds);
        contentPane.GetChild("btn_xing").asButton.GetChild("n3").visible = false;
        contentPane.GetChild("btn_jinbi").asButton.title = DataManager.OnChangeGold(0).ToString();
        contentPane.GetChild("btn_xing").asButton.title = DataManager.OnChangeStar(0).ToString();
        OnChangeModel(PlayerPrefs.GetInt(DataEvents.Data_Select_id));
        // A lock shows while stars are below the threshold its button checks on click, so the
        // icons and the click checks agree.
        btn_egg.GetChild("lock").visible = DataManager.OnChangeStar(0) < DataManager.cfg_JJCPlayerBase[2].Number;
        btn_park.GetChild("lock").visible = DataManager.OnChangeStar(0) < DataManager.cfg_JJCPlayerBase[3].Number;
        OnPlayerPaiWei();
    }
    private void OnPlayerPaiWei() {
        // nextlevel ends as the last row whose Number is at most the star count, or 1 when none
        // is. For example, with thresholds 0, 10 and 30 and 15 stars, rows 1 and 2 match and row
        // 2's Level is shown.
        int _star = DataManager.OnChangeStar(0);
        int nextlevel = 1;
        for (int i = 1; i <= DataManager.cfg_JJCPlayerBase.Count; i++)
        {
            if (DataManager.cfg_JJCPlayerBase[i].Number <= _star)
            {
                nextlevel = i;
            }
        }
        contentPane.GetChild("txt_Level").text = DataManager.cfg_JJCPlayerBase[nextlevel].Level;
    }

    public void OnChangeGold(int _gold) {
        // _gold is passed to DataManager.OnChangeGold as a change, and the value it returns is
        // what the title shows.
        contentPane.GetChild("btn_jinbi").asButton.title = DataManager.OnChangeGold(_gold).ToString();
    }
    public void OnChangeModel(int _tuoluoId)
    {
        // The first call builds the wrapper and attaches it to showModel. Later calls destroy the
        // old model and retarget the same wrapper, so the else branch relies on an earlier call
        // having created it.
        if (TuoLuo == null)
        {
            //添加陀螺
            TuoLuo = GameObject.Instantiate(Resources.Load("Prefabs/TuoLuos/" + DataManager.cfg_JJCTuoLuoBase[_tuoluoId].PName)) as GameObject;
            GameObject effect = GameObject.Instantiate(Resources.Load("Effect/wofang_xuanzhuan")) as GameObject;
            effect.transform.SetParent(TuoLuo.transform);
            effect.transform.localPosition = new Vector3(0, 0.08f, 0);

            TuoLuo.transform.localPosition = new Vector3(0, 0, 500);
            TuoLuo.transform.localEulerAngles = new Vector3(-30, 0, 0);
            TuoLuo.transform.localScale = new Vector3(1, 1, 1) * 1200;

            wrapper = new GoWrapper(TuoLuo);
            showModel.SetNativeObject(wrapper);

        }
        else {
            //销毁当前
            if (TuoLuo)
            {
                GameObject.Destroy(TuoLuo);
            }

            //添加陀螺
            TuoLuo = GameObject.Instantiate(Resources.Load("Prefabs/TuoLuos/" + DataManager.cfg_JJCTuoLuoBase[_tuoluoId].PName)) as GameObject;
            GameObject effect = GameObject.Instantiate(Resources.Load("Effect/wofang_xuanzhuan")) as GameObject;
            effect.transform.SetParent(TuoLuo.transform);
            effect.transform.localPosition = new Vector3(0, 0.08f, 0);

            TuoLuo.transform.localPosition = new Vector3(0, 0, 500);
            TuoLuo.transform.localEulerAngles = new Vector3(-30, 0, 0);
            TuoLuo.transform.localScale = new Vector3(1, 1, 1) * 1200;
            wrapper.wrapTarget = TuoLuo;
        }

        if (TuoLuo) {
            // Animator.Update(60) advances the animator by 60 seconds in one step. joint1 is then
            // looked up among direct children only, and the last child with that name is kept.
            TuoLuo.GetComponent<Animator>().Update(60);
            //取得陀螺需要使用的关节
            for (int i = 0; i < TuoLuo.transform.childCount; i++)
            {
                if (TuoLuo.transform.GetChild(i).name == "joint1")
                {
                    joint1 = TuoLuo.transform.GetChild(i).gameObject;
                }
            }
        }

    }

    protected override void OnUpdate()
    {
        if (joint1)
        {
            // Spins the found joint 3 degrees about local Y on each call.
            joint1.transform.localEulerAngles += new Vector3(0, 3, 0);
        }
    }


    protected override void OnHide()
    {
        if (Messenger.eventTable.ContainsKey(AdsEvents.Ads_egg))
        {
            Messenger.RemoveListener(AdsEvents.Ads_egg, OnFinishAds);
        }
    }
}
