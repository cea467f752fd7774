/*
 * Plays a short matching sequence before a battle. It shows the player's icon and rank, waits 1.5
 * seconds, and reveals a random opponent icon and rank. After another 1.5 seconds it hands control
 * to GameUIManager. The opponent icon is also stored in GameManager.Instance.enemy_icon.
 */
using FairyGUI;
using UnityEngine;

public class MatePanel : BasePanel
{
    private Controller c1;
    private GLoader left_icon;
    private GLoader right_icon;
    private GTextField txt_left;
    private GTextField txt_right;
    public MatePanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {

    }

    protected override void OnInitPannel() {
        c1 = contentPane.GetController("c1");
        left_icon = contentPane.GetChild("left_icon").asLoader;
        right_icon = contentPane.GetChild("right_icon").asLoader;
        txt_left = contentPane.GetChild("txt_left").asTextField;
        txt_right = contentPane.GetChild("txt_right").asTextField;
    }

    protected override void OnShown()
    {
        c1.selectedIndex = 0;
        left_icon.url = ResPath.Res_Common+ "player" + PlayerPrefs.GetInt(DataEvents.Data_player_icon);
        int _star = DataManager.OnChangeStar(0);
        int self_id = DataManager.cfg_JJCPlayerBase.Count;
        // self_id becomes the row just below the first threshold above the player's stars. With
        // stars at or above every threshold it stays the top row.
        for (int i = 1; i <= DataManager.cfg_JJCPlayerBase.Count; i++)
        {
            if (DataManager.cfg_JJCPlayerBase[i].Number > _star) {
                self_id = i - 1;
                break;
            }
        }
        txt_left.text = DataManager.cfg_JJCPlayerBase[self_id].Level;
        // reicon draws up to 19 times from 1 to 18, since Range excludes its maximum, and returns
        // the first draw that differs from the player's icon, falling back to 1.
        int _enemy_id =  reicon();
        txt_right.text = "xxxx";

        GTween.DelayedCall(1.5f).OnComplete(() => {
            c1.selectedIndex = 1;
            right_icon.url = ResPath.Res_Common + "player" + _enemy_id;
            GameManager.Instance.enemy_icon = _enemy_id;
            // The opponent's row is self_id plus 0 to 3, capped at 57; for example self_id 56 with
            // an offset of 3 gives 59, which becomes 57.
            int random = self_id + UnityEngine.Random.Range(0, 4);
            random = random > 57 ? 57 : random;
            txt_right.text = DataManager.cfg_JJCPlayerBase[random].Level;

            GTween.DelayedCall(1.5f).OnComplete(() => {
                GameManager.Instance.currentUiManager.GameUIManager();
            });

        });
        OnScaleShow();
    }

    private int reicon() {
        for (int i = 0; i < 19; i++)
        {
            int _rand = UnityEngine.Random.Range(1,19);
            if (_rand != PlayerPrefs.GetInt(DataEvents.Data_player_icon))
            {
                return _rand;
            }
        }
        return 1;
    }
    protected override void OnUpdate()
    {
        // Pressing P switches to the game UI without waiting for the timed steps.
        if (Input.GetKeyDown(KeyCode.P))
        {

            GameManager.Instance.currentUiManager.GameUIManager();
        }
    }
}
