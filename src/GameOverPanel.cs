/*
 * Shows the match result and hands out rewards. OnShown works out gold and stars from the scores
 * and the selected battle config and writes them into txt_gold and txt_star. OnAdsGetReward later
 * parses those texts back as the amounts to credit. OnSetStar places the star total, including
 * this match's stars, on the cfg_JJCPlayerBase ladder and fills the progress bar. btn_get claims
 * the reward once and returns, and btn_agen claims once then restarts the same battle for its gold
 * cost. A finished rewarded ad, announced through Messenger, claims it twice.
 */
using FairyGUI;
using UnityEngine;
public class GameOverPanel : BasePanel
{
    private GLoader over_state;
    private GTextField total_star;
    private GTextField total_gold;
    private GTextField txt_star;
    private GTextField txt_gold;
    private GButton btn_ads;
    private GButton btn_agen;
    private GLoader player_level;
    private GProgressBar bar;
    private GTextField level_desc;
    public GameOverPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
    {
    }

        protected override void OnInitPannel()
        {
           contentPane.GetChild("btn_get").onClick.Add(()=>{
                OnAdsGetReward(1);
                OnBack();
           });
           // The order is claim the reward, leave park mode, return to the main UI, reset both
           // tops, set up the balls, charge the cost, then open the game UI.
           contentPane.GetChild("btn_agen").onClick.Add(()=>{
                ShowAds();
                OnAdsGetReward(1);
                if(TuoLuoPark.instance.isPack){
                    TuoLuoPark.instance.OnExitPark();
                }
                _uiManager.MainUIManager();
                PlayerController.instance.OnReset();
                EnemyController.instance.OnReset();
                BallManager.instance.OnBattleNumber(GameManager.Instance.select_ballNumber);
                // The negative amount takes away the configured Gold cost of the selected battle.
                DataManager.OnChangeGold(-DataManager.cfg_JJCBattleBase[GameManager.Instance.select_ballNumber].Gold);//打野消耗金币
                _uiManager.GameUIManager();
           });
           contentPane.GetChild("btn_ads").onClick.Add(()=>{
               AdsManager.Instance.GameShowReward(AdsEvents.Ads_over_reward);
           });
            // Registered in OnInitPannel; OnFininshAds pays double and returns.
            Messenger.AddListener(AdsEvents.Ads_over_reward,OnFininshAds);
            over_state=contentPane.GetChild("over_state").asLoader; //胜利标准
            total_star=contentPane.GetChild("total_star").asTextField; //总共星星数
            total_gold=contentPane.GetChild("total_gold").asTextField; //总共金币数
            txt_star=contentPane.GetChild("txt_star").asTextField;//获得的星星
            txt_gold=contentPane.GetChild("txt_gold").asTextField;//获得的金币
            btn_ads=contentPane.GetChild("btn_ads").asButton; //看广告领取
            btn_agen=contentPane.GetChild("btn_agen").asButton; //再次购买
            player_level=contentPane.GetChild("player_level").asLoader; //当前等级
            bar=contentPane.GetChild("bar").asProgress; //当前等级进度
            level_desc=contentPane.GetChild("level_desc").asTextField; //升级要求

        }

        private void OnFininshAds(){
            OnAdsGetReward(2);
            OnBack();
        }
        protected override void OnShown()
        {
            // Counts games for ShowAds, which resets it after two.
            GameManager.Instance.player_Number++;
            var _base=DataManager.cfg_JJCBattleBase[GameManager.Instance.select_ballNumber];
            // The values returned from a zero change are shown as the current totals.
            total_gold.text=DataManager.OnChangeGold(0)+"";
            total_star.text=DataManager.OnChangeStar(0)+"";
            // A tie counts as a win here, matching the clip choice in GameFirePanel.
            if(GameManager.Instance.playerGetNumber>=GameManager.Instance.enemyGetNumber){
                over_state.url=ResPath.Res_Common+"胜利";
                // Win: gold and stars scale with the player's goals, and n2 enabled. Loss: FailGold
                // per goal, no stars, and n2 disabled.
                contentPane.GetChild("n2").enabled=true;
                txt_gold.text=(GameManager.Instance.playerGetNumber*_base.SuccessGold)+"";
                txt_star.text=(GameManager.Instance.playerGetNumber*_base.StarNumber)+"";
                AdsManager.Instance.OnGameFinished(GameManager.Instance.select_ballNumber.ToString());
            }else{
                over_state.url=ResPath.Res_Common+"失败";
                txt_gold.text=(GameManager.Instance.playerGetNumber*_base.FailGold)+"";
                txt_star.text="0";
                contentPane.GetChild("n2").enabled=false;
                AdsManager.Instance.OnGameFailed(GameManager.Instance.select_ballNumber.ToString());
            }
            OnSetStar();
            OnScaleShow();
        }

        //处理游戏等级  奖杯数
        private void OnSetStar(){
            // Adds this match's stars, which are not yet credited. For example, 40 stored plus 6
            // earned gives 46.
            int _totalStar=DataManager.OnChangeStar(0)+int.Parse(txt_star.text);
            int max =0;
            int t_max=0;
            int m_max=DataManager.cfg_JJCPlayerBase.Count;
            // Assumes levels keyed 1..Count with rising Number. The first level above the total is
            // the next target, and the one before it is current. If none is above, the top level is
            // current, t_max stays 0, the bar is full and no next level is shown.
            for (int i = 1; i <= DataManager.cfg_JJCPlayerBase.Count; i++)
            {
                if(DataManager.cfg_JJCPlayerBase[i].Number>_totalStar){
                    t_max=DataManager.cfg_JJCPlayerBase[i].Number;
                    max=DataManager.cfg_JJCPlayerBase[i-1].Number;
                    m_max=i-1;
                    break;
                }
            }
           // Levels above 7 are shown as text in n23 with n22. Lower levels load an image named
           // after Level.
           if(m_max>7){
                player_level.visible=false;
                contentPane.GetChild("n22").visible=true;
                contentPane.GetChild("n23").visible=true;
                contentPane.GetChild("n23").text=DataManager.cfg_JJCPlayerBase[m_max].Level;
           }else{
                player_level.visible=true;
                contentPane.GetChild("n22").visible=false;
                contentPane.GetChild("n23").visible=false;
                Debug.Log("======"+DataManager.cfg_JJCPlayerBase[m_max].Level);
                player_level.url=ResPath.Res_Common+DataManager.cfg_JJCPlayerBase[m_max].Level;
           }
            // Worked case: level 3 needs 40 and level 4 needs 60, with a total of 46. That gives
            // m_max 3, and the bar reads (46-40)/(60-40)*100 = 30.
            bar.value=t_max==0?100:((_totalStar-max*1f)/(t_max*1f-max))*100;
           // Reads level m_max + 1, which exists below the top level.
           level_desc.text=t_max==0?"":"(距离"+DataManager.cfg_JJCPlayerBase[m_max+1].Level+"还需"+(t_max-_totalStar)+"星)";
        }


        //领取额外奖励  消耗奖励
        private void OnAdsGetReward(int _number){
            // The multiplier is 1 for the buttons and 2 after the ad. The texts must hold the
            // integers written in OnShown, or int.Parse throws.
            DataManager.OnChangeGold(int.Parse(txt_gold.text)*_number);
            DataManager.OnChangeStar(int.Parse(txt_star.text)*_number);
        }

        /// <summary>
        /// Leaves park mode, may show an interstitial, returns to the main UI, resets both tops and
        /// switches to background track 0.
        /// </summary>
        private void OnBack(){
                if(TuoLuoPark.instance.isPack){
                    TuoLuoPark.instance.OnExitPark();
                }
                ShowAds();
                _uiManager.MainUIManager();
                PlayerController.instance.OnReset();
                EnemyController.instance.OnReset();
                GameManager.Instance.audioSourceManager.ChangeBGM(0);
        }

        private void ShowAds(){
            // Triggers after more than 120 on ads_time or after two games. Both counters restart
            // at 0.
            if(GameManager.Instance.ads_time>120||GameManager.Instance.player_Number>=2){
                GameManager.Instance.ads_time=0;
                GameManager.Instance.player_Number=0;
                //显示插页面视频。
                AdsManager.Instance.UI_ShowFullscreenVideo();                
            }
        }
}
