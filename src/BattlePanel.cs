/*
 * Lets the player pay gold for one of four battle entries and then moves to the matching screen.
 * Each entry button reads its cost from one of rows 1 to 4 of cfg_JJCBattleBase, both for the
 * click check and for the title set on every show. A paid click stores the row number in
 * GameManager.Instance.select_ballNumber, passes it to BallManager, deducts the cost and opens
 * MatePanel. A click the player cannot afford shows a tip instead. The back button returns to
 * MainPanel.
 */
using FairyGUI;
using UnityEngine;

public class BattlePanel : BasePanel
{
    private GButton btn_1;
    private GButton btn_3;
    private GButton btn_6;
    private GButton btn_10;

    public BattlePanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }

    protected override void OnInitPannel()
    {
        contentPane.GetChild("btn_back").onClick.Add(()=>{
            ToOtherPanel(UIPanelType.MainPanel, true,false);
        });
        // The buttons are kept in fields because OnShown rewrites their titles from the same
        // config rows, so OnShown depends on these assignments having been made.
        btn_1 = contentPane.GetChild("btn_1").asButton;
        btn_3 = contentPane.GetChild("btn_3").asButton;
        btn_6 = contentPane.GetChild("btn_6").asButton;
        btn_10 = contentPane.GetChild("btn_10").asButton;

        btn_1.onClick.Add(() => {

            // Button names and row numbers differ: btn_1 uses row 1, btn_3 row 2, btn_6 row 3 and
            // btn_10 row 4. OnChangeGold(0) is compared with the cost as the current balance, so a
            // cost equal to the balance is accepted, and the negated cost is then passed to deduct
            // it.
            int _gold = DataManager.cfg_JJCBattleBase[1].Gold;
            if (_gold <= DataManager.OnChangeGold(0)) {
                DataManager.OnChangeGold(-_gold);
                GameManager.Instance.select_ballNumber = 1;
                BallManager.instance.OnBattleNumber(GameManager.Instance.select_ballNumber);
                OnMateUI();
            }
            else {
                OnSendTipBoxUI("金币不足");
            }

        });
        btn_3.onClick.Add(() => {

            int _gold = DataManager.cfg_JJCBattleBase[2].Gold;
            if (_gold <= DataManager.OnChangeGold(0)) {
                GameManager.Instance.select_ballNumber = 2;
                BallManager.instance.OnBattleNumber(GameManager.Instance.select_ballNumber);
                DataManager.OnChangeGold(-_gold);
                OnMateUI();
            }
            else {
                OnSendTipBoxUI("金币不足");
            }

        });
        btn_6.onClick.Add(() => {

            int _gold = DataManager.cfg_JJCBattleBase[3].Gold;
            if (_gold <= DataManager.OnChangeGold(0)) {
                GameManager.Instance.select_ballNumber = 3;
                BallManager.instance.OnBattleNumber(GameManager.Instance.select_ballNumber);
                DataManager.OnChangeGold(-_gold);
                OnMateUI();
            }
            else {
                OnSendTipBoxUI("金币不足");
            }

        });
        btn_10.onClick.Add(() => {

            int _gold = DataManager.cfg_JJCBattleBase[4].Gold;
            if (_gold <= DataManager.OnChangeGold(0)) {
                GameManager.Instance.select_ballNumber = 4;
                BallManager.instance.OnBattleNumber(GameManager.Instance.select_ballNumber);
                DataManager.OnChangeGold(-_gold);
                OnMateUI();
            }
            else {
                OnSendTipBoxUI("金币不足");
            }

        });


    }

    private void OnMateUI() {
        ToOtherPanel(UIPanelType.MatePanel, false, true);
    }

    protected override void OnShown()
    {
        btn_1.title = DataManager.cfg_JJCBattleBase[1].Gold.ToString();
        btn_3.title = DataManager.cfg_JJCBattleBase[2].Gold.ToString();
        btn_6.title = DataManager.cfg_JJCBattleBase[3].Gold.ToString();
        btn_10.title = DataManager.cfg_JJCBattleBase[4].Gold.ToString();
        OnScaleShow();
    }
}
