/*
 * A ball that stops once nearly still and respawns at local (0,0.1,0) after falling below y -1.
 * When it hits an object tagged "Dong", it credits a goal to the side named in FireName, vibrates,
 * plays an effect, updates the HUD and deactivates itself. When the Player or Enemy touches it, it
 * gets a horizontal impulse of 8 away from the contact point.
 */
using UnityEngine;
public class QiuBall : MonoBehaviour
{
    public string FireName;


    void Start()
    {
        
    }



    void Update()
    {   
        // A speed under 0.4, such as 0.3, is zeroed so the ball settles.
        if(Vector3.Distance(Vector3.zero,this.GetComponent<Rigidbody>().velocity)<0.4f){
            this.GetComponent<Rigidbody>().velocity=Vector3.zero;
        }
        if(this.transform.position.y<-1){
            this.transform.localPosition=new Vector3(0,0.1f,0);
        }
    }



    private void OnCollisionEnter(Collision collision) {
        if(collision.gameObject.tag=="Dong"){
            Debug.Log("dong============="+this.gameObject.name+"     "+FireName);
            DataManager.OnVibrate();
            // Any FireName other than "Enemy", including one never set, credits the player.
            if(FireName=="Enemy"){
                GameManager.Instance.enemyGetNumber++;
            }else{
                GameManager.Instance.playerGetNumber++;
            }
            var _effect=Instantiate(Resources.Load<GameObject>("Effect/jinqiu"));
            _effect.transform.position=collision.gameObject.transform.position;
            Destroy(_effect,2);
            GameFirePanel.Instace.OnChangeData(); //改变统计
            // Deactivating the ball takes it out of TuoLuoPark's target search.
            this.gameObject.SetActive(false);
        }
        if(collision.gameObject.name=="Player"||collision.gameObject.name=="Enemy"){
             // Flattening y keeps the push horizontal.
             Vector3 vector3 =  this.transform.position-collision.contacts[0].point;
             vector3.y=0;
            this.GetComponent<Rigidbody>().AddForce(vector3.normalized*8,ForceMode.Impulse);
        }
    }
}
