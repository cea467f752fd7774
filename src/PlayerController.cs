/*
 * Drives the player's top. Start adds a Rigidbody and SphereCollider, locks tilt and height, and
 * builds the model saved under Data_Select_id. OnChangeTuoLuo swaps the model and optional
 * game_shou, then starts the spin after 2 s. Update spins the model, flattens any tilt, cycles
 * game_shou on a timer during battle, and drives forward in park mode. Collisions bounce off
 * walls, spawn sparks and mark balls with FireName "Player" so goals are credited to the player.
 */
using System.Collections.Generic;
using UnityEngine;
public class PlayerController : MonoBehaviour
{
public static PlayerController instance;
private Rigidbody _rigidbody;
public int selectTuoLuoId; //选中的id
public GameObject TuoLuo;
public GameObject game_shou;
/// <summary>
/// Filled by OnGetShouList with each id from 1 to 6 whose saved flag equals 1.
/// </summary>
public List<int> shou_list = new List<int>();

void Awake(){
    instance = this;
}


private float showTime;
void Start()
{
    // The components are added at runtime, so _rigidbody is fetched right after.
    this.gameObject.AddComponent<Rigidbody>();
    var sphere=this.gameObject.AddComponent<SphereCollider>();
    _rigidbody=this.GetComponent<Rigidbody>();
    sphere.center=new Vector3(0,0.4f,0);
    sphere.radius=0.4f;
    selectTuoLuoId=PlayerPrefs.GetInt(DataEvents.Data_Select_id); //拿到选中的陀螺ID
    // Freezing X/Z rotation and Y position keeps the top upright on the ground plane.
    _rigidbody.constraints=RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezePositionY;
    var _effect=Instantiate(Resources.Load<GameObject>("Effect/wofang_xuanzhuan"));
    _effect.transform.SetParent(this.transform);
    _effect.transform.localPosition=new Vector3(0,0.128f,0);
    OnChangeTuoLuo(selectTuoLuoId);
}

//展示陀螺
private bool isRotate;
private void onRotate(){
    isRotate=true;
}

void Update()
{   
    if(isRotate){
        // Spins 50 degrees per frame, so the visual spin speed follows the frame rate.
        TuoLuo.transform.localEulerAngles+=new Vector3(0,50,0);
        if(this.transform.localEulerAngles.x!=0){//当陀螺碰撞到边界的时候，会有一个向上的坐标，导致看不见了
            this.transform.localEulerAngles=new Vector3(0,this.transform.localEulerAngles.y,0);
        }
        if(InputManager.instance.isBattle){//展示特效
            // The cycle shows game_shou with a clip after 8 s, hides it after 10 s and restarts
            // the timer. It only runs while game_shou exists.
            showTime+=Time.deltaTime;
            if(showTime>8){
                if(game_shou!=null&&!game_shou.activeSelf){
                    GameManager.Instance.audioSourceManager.OnPlayClip(ResPath.audiosPath+"shouhun",80);
                    game_shou.SetActive(true);
                }

                if(showTime>10&&game_shou!=null&&game_shou.activeSelf){
                    game_shou.SetActive(false);
                    showTime=0f;
                }
            }
        }
            
    }
    // In park mode the top moves itself at 3 units per second. TuoLuoPark aims it at a ball every
    // 2 s.
    if(InputManager.instance.isBattle&&TuoLuoPark.instance.isPack){
        this.transform.position+=this.transform.forward*Time.deltaTime*3;
    }
}


private Vector3 m_preVelocity = Vector3.zero;
private void OnCollisionEnter(Collision collision) {
    if (collision.gameObject.tag == "Wall")
        {
            m_preVelocity = _rigidbody.velocity;
            // 计算反射后的速度方向
            var contact = collision.contacts[0];
            // Reflects the facing direction across the contact normal, not the velocity. In park
            // mode with nonzero x velocity it sets speed 5; otherwise it pushes with acceleration
            // 2.
            var newVelocity = Vector3.Reflect(this.transform.TransformDirection(Vector3.forward), contact.normal);
            if(m_preVelocity.normalized.x!=0&&TuoLuoPark.instance.isPack){
                this._rigidbody.velocity = newVelocity.normalized * 5.0f;
            }else{
                this._rigidbody.AddForce(newVelocity.normalized*2, ForceMode.Acceleration);
            }
        }
        if(collision.gameObject.tag=="Wall"||collision.gameObject.name=="Enemy"){
            var _effect=Instantiate(Resources.Load<GameObject>("Effect/pengzhuang_huohua"));
            _effect.transform.position=collision.contacts[0].point;
            Destroy(_effect,1);
        }
        if(collision.gameObject.tag=="Qiu"){
            // The last toucher claims the ball, so a later goal counts for the player.
            collision.gameObject.GetComponent<QiuBall>().FireName="Player";
        }
}


/// <summary>
/// Replaces the current model and its companion, saves the id, and schedules the spin to start 2 s later.
/// </summary>
public  void OnChangeTuoLuo(int _selectTuoLuoId){
    if(TuoLuo){
        Destroy(TuoLuo);
    }
    if(game_shou){
        Destroy(game_shou);
    }
    Debug.Log("_selectTuoLuoId == "+_selectTuoLuoId);
    // The prefab path comes from the selected config entry's PName.
    TuoLuo=Instantiate(Resources.Load<GameObject>("Prefabs/TuoLuos/"+DataManager.cfg_JJCTuoLuoBase[_selectTuoLuoId].PName));  //生成当前的陀螺
    TuoLuo.transform.SetParent(this.transform);
    TuoLuo.transform.localPosition=Vector3.zero;
    TuoLuo.transform.localScale=Vector3.one*2.8f;
    PlayerPrefs.SetInt(DataEvents.Data_Select_id,_selectTuoLuoId);
    selectTuoLuoId=_selectTuoLuoId;
    OnGetShouList();
    Invoke("onRotate",2);
    
}

//重置
public void OnReset(){
    if(game_shou)
        game_shou.SetActive(false);
    // Puts the top back at (-3,0,0) and hides game_shou.
    this.transform.position=new Vector3(-3,0,0);
}


//获得当前的手办
private void OnGetShouList(){
    // Restarting the timer delays the next game_shou show by a full 8 s.
    showTime=0;
    shou_list.Clear();
    for (int i = 1; i < 7; i++)
    {
        if(PlayerPrefs.GetInt(DataEvents.Data_shouhun_id+i)==1){
            shou_list.Add(i);
        }
    }
    // game_shou is built hidden, and only when the selected id's own flag is 1.
    if(PlayerPrefs.GetInt(DataEvents.Data_shouhun_id+selectTuoLuoId)==1){
        var _ShouUID= DataManager.cfg_JJCTuoLuoBase[selectTuoLuoId].Shou;
        game_shou=Instantiate(Resources.Load<GameObject>("Prefabs/juese/"+_ShouUID));
        game_shou.transform.SetParent(this.transform);
        game_shou.transform.localPosition=Vector3.zero;
        game_shou.SetActive(false);
    }
}
}
