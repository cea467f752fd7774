/*
 * Runs the shop screen, whose virtual FairyGUI list shows one row per entry in
 * DataManager.cfg_JJCTuoLuoBase. Each row unlocks after its configured number of rewarded ads and
 * can then be equipped. Ad counts and the equipped id are kept in PlayerPrefs. The selected item's
 * prefab is instantiated from Resources and shown in a GGraph through a GoWrapper, and OnUpdate
 * spins its joint1 child. selectId carries the row from an ad click to OnFinishAds, which OnShown
 * registers and OnHide removes.
 */
using UnityEngine;
using MoreMountains.NiceVibrations;
using FairyGUI;

public class ShopPanel : BasePanel
{
    GList shop_list;
    GGraph showModel;
    public GameObject TuoLuo;
    /// <summary>
    /// A 1-based config id, so list index 0 maps to id 1. Any row click sets it, and OnFinishAds
    /// reads it to credit the right row.
    /// </summary>
    public int selectId;
    /// <summary>
    /// Created on the first preview; later previews retarget it rather than build a new one.
    /// </summary>
    GoWrapper wrapper;
    /// <summary>
    /// The current preview's child named joint1, rotated every OnUpdate.
    /// </summary>
    GameObject joint1;
    public ShopPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }

    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_back").onClick.Add(() => {
            ToOtherPanel(UIPanelType.MainPanel, true, false);
        });
        showModel = contentPane.GetChild("n5").asGraph;
        shop_list = contentPane.GetChild("shop_list").asList;

        // Virtual mode reuses row objects. TuoLuoListItem therefore sets every visibility flag and
        // rebinds every click handler on each render.
        shop_list.SetVirtual();
        shop_list.itemRenderer = TuoLuoListItem;
        // Rows read entries at index + 1, so this expects ids 1 to Count.
        shop_list.numItems = DataManager.cfg_JJCTuoLuoBase.Count;
    }

    void OnFinishAds()
    {
        // An absent key reads as 0, so the first finished ad stores 1.
        int adsNumber = PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + selectId);
        adsNumber += 1;
        PlayerPrefs.SetInt(DataEvents.Data_TuoLuo_ads_ID + selectId, adsNumber);
        // Redraws the rows so the new count, such as (2/3), or the unlocked state appears.
        shop_list.RefreshVirtualList();
    }

    // 列表循环适配器
    void TuoLuoListItem(int index, GObject obj)
    {
        GButton item = (GButton)obj;
        JJCTuoLuoBase tuoluo = DataManager.cfg_JJCTuoLuoBase[index + 1];
        item.GetChild("select").visible = (selectId == index + 1);
        item.icon = ResPath.Res_Common + tuoluo.TName;

        int haveNum = PlayerPrefs.GetInt(DataEvents.Data_TuoLuo_ads_ID + (index + 1));
        GButton ads_button_down = item.GetChild("btn_ads").asButton;
        // With AdsNumber 3, the button reads (0/3) to (2/3) and is hidden once the count reaches
        // 3.
        if (haveNum >= tuoluo.AdsNumber)
        {
            ads_button_down.title = "";
            item.GetChild("btn_ads").visible = false;
            // Among unlocked rows, only the saved equipped id shows using; the rest offer btn_use.
            if (PlayerPrefs.GetInt(DataEvents.Data_Select_id) == index + 1)
            {
                item.GetChild("using").visible = true;
                item.GetChild("btn_use").visible = false;
            }
            else
            {
                item.GetChild("using").visible = false;
                item.GetChild("btn_use").visible = true;
            }

        }
        else
        {
            ads_button_down.title = "(" + haveNum + "/" + tuoluo.AdsNumber + ")";

            item.GetChild("btn_ads").visible = true;
            item.GetChild("using").visible = false;
            item.GetChild("btn_use").visible = false;
        }
        // Mutes this button's own click sound.
        ads_button_down.soundVolumeScale = 0;

        // Set replaces any handler from the row's last render, so a reused row acts for its
        // current index only.
        ads_button_down.onClick.Set(() => {
            selectId = index + 1;
            // OnShown has registered OnFinishAds under the same name, and OnFinishAds uses the
            // selectId set just above.
            AdsManager.Instance.GameShowReward(AdsEvents.Ads_Shop_TuoLuo);
            Debug.Log("广告 id===" + selectId);
        });

        // Takes this row's id first, as btn_ads does, so Use equips its own row's top.
        item.GetChild("btn_use").onClick.Set(() => {
            selectId = index + 1;
            // Saves the equip first, then updates the main panel model and the player, then
            // redraws so using moves to this row.
            PlayerPrefs.SetInt(DataEvents.Data_Select_id, selectId);
            MainPanel.Instace.OnChangeModel(selectId);
            PlayerController.instance.OnChangeTuoLuo(selectId);
            shop_list.RefreshVirtualList();
        });
        // A click on the row body only previews and highlights; it saves nothing.
        item.onClick.Set(() => {
            selectId = index + 1;
            OnChangeModel(selectId);
            shop_list.RefreshVirtualList();
        });
    }

    protected override void OnShown()
    {
        // Starts from the saved equipped id, which reads as 0 if never saved.
        selectId = PlayerPrefs.GetInt(DataEvents.Data_Select_id);
        // Registered on every show, as OnHide removes it on every hide.
        Messenger.AddListener(AdsEvents.Ads_Shop_TuoLuo, OnFinishAds);
        Debug.Log("<color=red>selectId==</color>" + selectId);
        OnScaleShow();
        OnChangeModel(selectId);
        shop_list.RefreshVirtualList();
    }

    void OnChangeModel(int _tuoluoId)
    {
        // The first call builds the wrapper and hands it to the graph. Later calls destroy the old
        // model and point the same wrapper at the new one.
        if (TuoLuo == null)
        {
            TuoLuo = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/TuoLuos/" + DataManager.cfg_JJCTuoLuoBase[_tuoluoId].PName));
            GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>("Effect/wofang_xuanzhuan"));
            effect.transform.SetParent(TuoLuo.transform);
            effect.transform.localPosition = new Vector3(0, 0.08f, 0);
            // The extra model named by Shou is attached only when the flag saved for this id is 1.
            if (PlayerPrefs.GetInt(DataEvents.Data_shouhun_id + _tuoluoId) == 1)
            {
                string shou = DataManager.cfg_JJCTuoLuoBase[_tuoluoId].Shou;
                GameObject shouGO = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/juese/" + shou));
                shouGO.transform.SetParent(TuoLuo.transform);
                shouGO.transform.localPosition = Vector3.zero;
            }

            TuoLuo.transform.localPosition = Vector3.zero;
            TuoLuo.transform.localEulerAngles = new Vector3(-30, 0, 0);
            TuoLuo.transform.localScale = Vector3.one * 2500;

            wrapper = new GoWrapper(TuoLuo);
            showModel.SetNativeObject(wrapper);
        }
        else
        {
            // Unity's bool test on an object is also false once it has been destroyed.
            if (TuoLuo)
            {
                GameObject.Destroy(TuoLuo);
            }
            TuoLuo = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/TuoLuos/" + DataManager.cfg_JJCTuoLuoBase[_tuoluoId].PName));
            GameObject effect = GameObject.Instantiate(Resources.Load<GameObject>("Effect/wofang_xuanzhuan"));
            effect.transform.SetParent(TuoLuo.transform);
            effect.transform.localPosition = new Vector3(0, 0.08f, 0);
            if (PlayerPrefs.GetInt(DataEvents.Data_shouhun_id + _tuoluoId) == 1)
            {
                string shou = DataManager.cfg_JJCTuoLuoBase[_tuoluoId].Shou;
                GameObject shouGO = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/juese/" + shou));
                shouGO.transform.SetParent(TuoLuo.transform);
                shouGO.transform.localPosition = Vector3.zero;
            }

            TuoLuo.transform.localPosition = Vector3.zero;
            TuoLuo.transform.localEulerAngles = new Vector3(-30, 0, 0);
            // Same placement, tilt and 2500x scale as the first branch, so a swap keeps the
            // preview framed alike.
            TuoLuo.transform.localScale = Vector3.one * 2500;

            wrapper.wrapTarget = TuoLuo;

        }
        // Only direct children are searched, and the last one named joint1 wins. If none matches,
        // joint1 still holds the destroyed old child, which OnUpdate's check treats as false.
        if (TuoLuo)
        {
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
            // Adds 5 degrees per frame, so the spin speed follows the frame rate.
            joint1.transform.localEulerAngles += new Vector3(0, 5, 0);
        }
        if (Input.GetKeyDown(KeyCode.T))
        {
            // The int overload of Random.Range excludes its maximum, so T previews ids 2 to 8.
            OnChangeModel(UnityEngine.Random.Range(2, 9));
        }
    }
    protected override void OnHide()
    {
        // The listener is removed only when Messenger's table holds this event name.
        if (Messenger.eventTable.ContainsKey(AdsEvents.Ads_Shop_TuoLuo))
            Messenger.RemoveListener(AdsEvents.Ads_Shop_TuoLuo, OnFinishAds);
    }
}
