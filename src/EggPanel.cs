/*
 * Shows a chest model and, one second after each opening, rolls a random prize: a model from
 * Prefabs/TuoLuos, a model from Prefabs/juese, or 100 gold. Prize and chest models are loaded from
 * Resources and shown through GoWrappers in the box and model graphs. Each wrapper is retargeted
 * on later shows rather than rebuilt. Which items have been won is kept in PlayerPrefs, which
 * limits later rolls to unwon items. istuoluo, set by a TuoLuos prize, lets OnUpdate rotate that
 * model's joint1.
 */
using FairyGUI;
using UnityEngine;

public class EggPanel : BasePanel
{
    
    private GGraph boxModel;//道具外0壳
    private GoWrapper boxwrapper;
    public GameObject _box;
    private GGraph rewardModel;//道具外0壳
    private GoWrapper rewardwrapper;
    public GameObject _reward;


    private GameObject joint1;
    private bool istuoluo = false;
    private float sizeScale;
    public EggPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }
    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_back").onClick.Add(() => {
            ToOtherPanel(UIPanelType.MainPanel, true, false);
        });
        boxModel = contentPane.GetChild("box").asGraph;
        rewardModel = contentPane.GetChild("model").asGraph;
    }
    protected override void OnShown()
    {
        // Clearing the old prize and istuoluo here means OnUpdate has nothing to rotate until the
        // new roll picks a TuoLuos prize.
        if (_reward) {
            GameObject.Destroy(_reward);
        }
        istuoluo = false;
        OnAddBox();
    }

    protected override void OnUpdate()
    {
        if (_reward && istuoluo)
        {
            // Adds 2 degrees about local Y on each call; joint1 was looked up in OnReward.
            joint1.transform.localEulerAngles += new Vector3(0, 2, 0);
        }

    }

    public void OnAddBox()
    {
        if (_box)
        {
            GameObject.Destroy(_box);
        }
        _box = GameObject.Instantiate(Resources.Load("Prefabs/baoxiang/baoxiang")) as GameObject;
        GameObject effect = GameObject.Instantiate(Resources.Load("Prefabs/baoxiang/dakai")) as GameObject;
        effect.transform.SetParent(_box.transform);
        effect.transform.localPosition = new Vector3(0, 0, 0);
        effect.SetActive(false);

        _box.transform.localPosition = new Vector3(0, 0, 500);
        _box.transform.localEulerAngles = new Vector3(-13.98f, -45.84f, 12.8f);
        _box.transform.localScale = new Vector3(1, 1, 1) * 1200;
        if (boxwrapper == null) {
            boxwrapper = new GoWrapper(_box);
        }
        else {
            boxwrapper.wrapTarget = _box;
        }
        // After one second the prize is rolled and the opening effect is shown, unless a reopened
        // panel has destroyed this chest and its effect.
        GTween.DelayedCall(1).OnComplete(() => {
            OnReward();
            if (effect)
                effect.SetActive(true);
        });


        boxModel.SetNativeObject(boxwrapper);


    }
    public void OnReward()
    {
        string res = null ;
        // Range with int bounds excludes the maximum, so rand is 1 to 100: 1 to 20 picks a TuoLuos
        // prize, 21 to 60 a juese prize, the rest gold. A band with nothing left to win also falls
        // to gold; for example rand 12 with getTuoluo() returning 0 fails both tests.
        int rand = UnityEngine.Random.Range(1, 101);
        contentPane.GetChild("n4").visible = false;
        if ( rand >= 1 && rand <= 20 && getTuoluo() > 0) {
            istuoluo = true;
            res = "Prefabs/TuoLuos/" + DataManager.cfg_JJCTuoLuoBase[getTuoluo()].PName;
            contentPane.GetChild("txt_title").text = "获取陀螺";
            // Storing 4 puts this index at or above the limit of 3 tested in getTuoluo, so it is
            // not offered again.
            PlayerPrefs.SetInt(DataEvents.Data_TuoLuo_ads_ID + getTuoluo() ,4);
            sizeScale= 1200;
        }
        else if (rand >= 21 && rand <= 60 && getShou() > 0) {
            contentPane.GetChild("txt_title").text = "获取斗兽魂";
            res = "Prefabs/juese/s" + getShou();
            // Storing 1 makes getShou skip this index later; juese prizes leave istuoluo false, so
            // their effect stays hidden and they are not rotated.
            PlayerPrefs.SetInt(DataEvents.Data_shouhun_id + getShou(), 1);
            sizeScale = 420;
        }
        else {
            contentPane.GetChild("n4").visible = true;
            contentPane.GetChild("txt_title").text = "获取 100 金币";
            MainPanel.Instace.OnChangeGold(100);
        }
        if (res != null)
        {
            if (_reward)
            {
                GameObject.Destroy(_reward);
            }
            //添加陀螺
            _reward = GameObject.Instantiate(Resources.Load(res)) as GameObject;
            GameObject effect = GameObject.Instantiate(Resources.Load("Effect/wofang_xuanzhuan")) as GameObject;
            effect.transform.SetParent(_reward.transform);
            effect.transform.localPosition = new Vector3(0, 0.078f, 0);
            effect.SetActive(istuoluo);


            _reward.transform.localPosition = new Vector3(0, 0, 500);
            _reward.transform.localEulerAngles = new Vector3(-30, 0, 0);
            _reward.transform.localScale = new Vector3(1, 1, 1) * sizeScale;
            if (rewardwrapper == null)
            {
                rewardwrapper = new GoWrapper(_reward);
            }
            else
            {
                rewardwrapper.wrapTarget = _reward;
            }
            if (istuoluo) {
                //取得陀螺需要使用的关节
                for (int i = 0; i < _reward.transform.childCount; i++)
                {
                    if (_reward.transform.GetChild(i).name == "joint1")
                    {
                        joint1 = _reward.transform.GetChild(i).gameObject;
                    }
                }
            }
           

            rewardModel.SetNativeObject(rewardwrapper);
        }
    }


    /// <summary>
    /// Returns the first index from 1 to 15 whose stored value is below 3, or 0 when all have
    /// reached 3; unset keys read as 0 and count as available.
    /// </summary>
    private int getTuoluo() {
        for (int i = 1; i < 16; i++)
        {
            if ( PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + i)<3) {
                return i;
            }
        }
        return 0;
    }
    private int getShou()
    {
        // Same scan over indices 1 to 6, where only a stored 0 means the item is still available.
        for (int i = 1; i < 7; i++)
        {
            if (PlayerPrefs.GetInt(DataEvents.Data_shouhun_id + i) == 0)
            {
                return i;
            }
        }
        return 0;
    }

    protected override void OnHide()
    {
        contentPane.GetChild("n4").visible = false;
    }

}
