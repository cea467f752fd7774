/*
 * Runs the in-match HUD. The saved "Right_Left" flag picks which side of the screen the joystick
 * sits on, and btn_change flips it. On show the panel resets both scores and runs a 3-2-1
 * countdown before setting InputManager.isBattle. QiuBall calls OnChangeData through the static
 * Instace after each goal, and that method ends the match once the configured goal count is
 * reached. Outside park mode, OnUpdate steers the player to the joystick angle and moves it
 * forward.
 */
using FairyGUI;
using UnityEngine;
public class GameFirePanel : BasePanel
{
    /// <summary>
    /// Set in the constructor, so it points at the last GameFirePanel built; QiuBall reaches
    /// OnChangeData through it.
    /// </summary>
    public static GameFirePanel Instace;

    private GButton btn_left;
    private GButton btn_right;
    /// <summary>
    /// Created on the first OnChangeButton call and reused after that.
    /// </summary>
    private JoystickModule _joystick;
    /// <summary>
    /// True after the stick is released; OnUpdate then keeps the player drifting forward at 3 units
    /// per second.
    /// </summary>
    private bool isTouchEnd;
    /// <summary>
    /// Joystick angle plus 90, applied as an absolute yaw in RotateSpeed.
    /// </summary>
    private float degree;
    /// <summary>
    /// True while the stick is dragged; RotateSpeed only acts while it is set.
    /// </summary>
    private bool ismove;
    public GameObject player;
    private GButton btn_change;

     public GameFirePanel(string packageName, UIPanelType uiPanelType, UIManager uiManager) : base(packageName, uiPanelType, uiManager)
     {
         Instace=this;
     }
        protected override void OnInitPannel()
        {
        btn_left=contentPane.GetChild("btn_left").asButton;
        btn_right=contentPane.GetChild("btn_right").asButton;
        btn_change=contentPane.GetChild("btn_change").asButton;
        // A stored 1 becomes 0, and any other value becomes 1. The layout is then rebuilt at once.
        btn_change.onClick.Add(()=>{
            var _int=PlayerPrefs.GetInt("Right_Left");
            PlayerPrefs.SetInt("Right_Left",_int==1?0:1);
            OnChangeButton();
        });
        }

    private void __joystickMove(EventContext context)
    {
        // Hidden on the first drag; only OnShown makes it visible again.
        btn_change.visible=false;
        // For example, a reported angle of 0 becomes a yaw of 90.
        degree = (float)context.data + 90;
        ismove = true;
        isTouchEnd=false;
    }

    private void __joystickEnd()
    {
        // Stops steering but starts the forward drift in OnUpdate.
        ismove = false;
        isTouchEnd=true;
    }

    private void OnChangeButton(){
        Debug.Log("ssssssssssssssssssssssssssssssssss============"+PlayerPrefs.GetInt("Right_Left"));
        // Value 0 puts the joystick on the left (x 250/277) and anything else puts it on the right
        // (x 1760/1787). The stick sits 27 px right of its center on either side.
        if(PlayerPrefs.GetInt("Right_Left")==0){
            contentPane.GetChild("joystick_center").position=new Vector3(250,737,0);
            btn_change.icon=ResPath.Res_Common+"right_icon";
            contentPane.GetChild("joystick").position=new Vector3(277,737,0);
        }else{
            contentPane.GetChild("joystick_center").position=new Vector3(1760,737,0);
            btn_change.icon=ResPath.Res_Common+"left_icon";
            contentPane.GetChild("joystick").position=new Vector3(1787,737,0);
        }

        // The joystick module is created once, after its children are first moved, and the
        // move/end handlers are attached to it.
        if(_joystick==null){
            _joystick = new JoystickModule(contentPane);
            _joystick.onMove.Add(__joystickMove);
            _joystick.onEnd.Add(__joystickEnd);
        }
    }



     protected override void OnShown()
        {
            // A missing key defaults to 0, so a first run starts with the left layout.
            if(!PlayerPrefs.HasKey("Right_Left")){
                PlayerPrefs.SetInt("Right_Left",0);
            }
            btn_change.visible=true;
            OnChangeButton();
            AdsManager.Instance.OnGameStart(GameManager.Instance.select_ballNumber.ToString());
            player=PlayerController.instance.gameObject;
            contentPane.GetChild("number").text="3";
            // Three chained 0.5 s delays show 3, 2 and 1, then clear the text. Input is only
            // enabled about 1.5 s after show.
            GTween.DelayedCall(0.5f).OnComplete(()=>{
                contentPane.GetChild("number").text="2";
                GTween.DelayedCall(0.5f).OnComplete(()=>{
                   contentPane.GetChild("number").text="1";
                    GTween.DelayedCall(0.5f).OnComplete(()=>{
                        contentPane.GetChild("number").text="";
                        InputManager.instance.isBattle=true;
                    });
                });
            } );
            // Scores are zeroed here so OnChangeData counts from zero this match.
            GameManager.Instance.playerGetNumber=0;
            GameManager.Instance.enemyGetNumber=0;
            btn_left.icon=ResPath.Res_Common+"player"+PlayerPrefs.GetInt(DataEvents.Data_player_icon);
            btn_right.icon=ResPath.Res_Common+"player"+GameManager.Instance.enemy_icon;
            btn_left.title="0";
            btn_right.title="0";
            btn_left.GetChild("number").text="0";
            btn_right.GetChild("number").text="0";
            // Park mode hides the enemy score, the n6 element and all joystick parts, and shows
            // n11. The else branch restores the normal layout.
            if(TuoLuoPark.instance.isPack){
                btn_right.visible=false;
                contentPane.GetChild("n6").visible=false;
                contentPane.GetChild("joystick_center").visible=false;
                contentPane.GetChild("joystick").visible=false;
                contentPane.GetChild("joystick_touch").visible=false;
                contentPane.GetChild("n11").visible=true;
            }
            else{
                contentPane.GetChild("joystick_center").visible=true;
                contentPane.GetChild("joystick").visible=true;
                contentPane.GetChild("joystick_touch").visible=true;
                btn_right.visible=true;
                contentPane.GetChild("n6").visible=true;
                contentPane.GetChild("n11").visible=false;
            }

        }



      // 改变数据
      public void OnChangeData(){
          // Called once per goal. It shows the goal counts and, as titles, gold equal to
          // SuccessGold times goals (SuccessGold 10 and 3 goals gives "30").
          btn_left.GetChild("number").text=GameManager.Instance.playerGetNumber+"";
            btn_right.GetChild("number").text=GameManager.Instance.enemyGetNumber+"";
            btn_left.title=DataManager.cfg_JJCBattleBase[GameManager.Instance.select_ballNumber].SuccessGold*GameManager.Instance.playerGetNumber+"";
            btn_right.title=DataManager.cfg_JJCBattleBase[GameManager.Instance.select_ballNumber].SuccessGold*GameManager.Instance.enemyGetNumber+"";
            // The match ends when the combined goals equal the selected entry's Number. A tie
            // plays the same clip as a player win.
            if(GameManager.Instance.playerGetNumber+GameManager.Instance.enemyGetNumber==DataManager.cfg_JJCBattleBase[GameManager.Instance.select_ballNumber].Number){
                InputManager.instance.isBattle=false;
                if(GameManager.Instance.playerGetNumber>=GameManager.Instance.enemyGetNumber){
                   GameManager.Instance.audioSourceManager.OnPlayClip(ResPath.audiosPath+"shengli",80);
                }else{
                    GameManager.Instance.audioSourceManager.OnPlayClip(ResPath.audiosPath+"shibai",80);
                }
                // The effect is spawned at the origin. The switch to GameOverPanel waits 1 s.
                var _effect=Instantiate(Resources.Load<GameObject>("Effect/shengli"));
                _effect.transform.localPosition=new Vector3(0,0,0);
                GTween.DelayedCall(1f).OnComplete(()=>{
                    ToOtherPanel(UIPanelType.GameOverPanel,false,true);
                });
            }
      }



      // 控制陀螺移动
        protected override void OnUpdate()
        {
            // Steering is skipped in park mode, where PlayerController moves the player itself.
            if(!TuoLuoPark.instance.isPack){
                RotateSpeed(player);
                // Drift of 3 units per second after release; while dragging, RotateSpeed moves at
                // 4.
                if(isTouchEnd){
                    player.transform.position+=player.transform.forward*Time.deltaTime*3;
                }
            }
        }


    /// <summary>
    /// Sets the rotation outright rather than turning gradually, then moves 4 units per second
    /// along the new forward.
    /// </summary>
    public void RotateSpeed(GameObject _player)
    {
        if (ismove)
        {
            //转向
            _player.transform.rotation = Quaternion.Euler(0,degree,0);
            _player.transform.position+=_player.transform.forward*Time.deltaTime*4;
        }
    }
}
