/*
 * Drives the enemy top. Start adds a Rigidbody, a sphere collider and a spin effect, then picks a
 * random top model from the JJCTuoLuoBase config. While InputManager reports a battle it moves
 * forward at a fixed speed, and on hitting a wall it reflects its heading off the contact normal.
 * Two seconds after a model is set, Update starts spinning the model and keeps the body level.
 * Wall and player hits spawn a spark, and Qiu balls it touches get FireName "Enemy".
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyController : MonoBehaviour
{
    public static EnemyController instance;
    Rigidbody _rigidbody;
    public GameObject TuoLuo;
    void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        gameObject.AddComponent<Rigidbody>();
        SphereCollider sphere = gameObject.AddComponent<SphereCollider>();
        _rigidbody = GetComponent<Rigidbody>();
        sphere.center = new Vector3(0, 0.4f, 0);
        sphere.radius = 0.4f;
        // Freezing X and Z rotation and Y position lets physics only turn the top about Y and
        // slide it along the floor.
        _rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ| RigidbodyConstraints.FreezeRotationX| RigidbodyConstraints.FreezePositionY;
        var _effect = Instantiate(Resources.Load<GameObject>("Effect/difang_xuanzhuan"));
        _effect.transform.SetParent(transform);
        _effect.transform.localPosition = new Vector3(0, 0.128f, 0);

        // Random.Range(1, 16) yields IDs 1 to 15, and each of them must exist in
        // cfg_JJCTuoLuoBase.
        OnChangeTuoLuo(Random.Range(1, 16));
    }
    bool isRotate = false;
    void onRotate()
    {
        isRotate = true;
    }
    // Update is called once per frame
    void Update()
    {
        if(isRotate)
        {
            TuoLuo.transform.localEulerAngles += new Vector3(0, 50, 0);
            if (transform.localEulerAngles.x != 0)
            {
                transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
            }
        }
        if (InputManager.instance.isBattle)
        {
            // Moves 4 units per second along the facing; at 60 fps that is about 0.067 units per
            // frame.
            _rigidbody.MovePosition(transform.position + transform.forward.normalized * Time.deltaTime * 4f);
        }
    }
    Vector3 m_preVelocity = Vector3.zero;
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            m_preVelocity = _rigidbody.velocity;
            ContactPoint contact = collision.contacts[0];
            Vector3 direction = Vector3.Reflect(
                    transform.TransformDirection(Vector3.forward),
                    contact.normal);
            Quaternion quaternion = Quaternion.FromToRotation(Vector3.forward, direction);
            transform.rotation = quaternion;
            if (m_preVelocity.normalized.x != 0)
            {
                // The old x velocity divided by the x part of its unit vector recovers the old
                // speed, which is then applied along the new direction. For example, velocity
                // (3,0,4) gives 3 / 0.6 = 5. The check above avoids dividing by zero when motion
                // had no x part.
                _rigidbody.velocity = direction.normalized * m_preVelocity.x / m_preVelocity.normalized.x;
            }
        }
        if (collision.gameObject.tag == "Wall" || collision.gameObject.name == "Player")
        {
            var _effect = Instantiate(Resources.Load<GameObject>("Effect/pengzhuang_huohua"));
            _effect.transform.position = collision.contacts[0].point;
            Destroy(_effect, 1f);
        }
        if (collision.gameObject.tag == "Qiu")
        {
            collision.gameObject.GetComponent<QiuBall>().FireName = "Enemy";
        }
    }

    /// <summary>
    /// 更换敌人的陀螺
    /// </summary>
    public void OnChangeTuoLuo(int _selectTuoLuoId)
    {
        if (TuoLuo)
        {
            Destroy(TuoLuo);
        }
        Debug.Log("_selectTuoLuoId == " + _selectTuoLuoId);
        TuoLuo = Instantiate(Resources.Load<GameObject>("Prefabs/TuoLuos/" + DataManager.cfg_JJCTuoLuoBase[_selectTuoLuoId].PName));
        TuoLuo.transform.SetParent(transform);
        TuoLuo.transform.localPosition = Vector3.zero;
        TuoLuo.transform.localScale = Vector3.one * 2.8f;
        // onRotate is invoked by its name as a string, so renaming that method silently stops the
        // spin.
        Invoke("onRotate",2);
    }
    public void OnReset()
    {
        transform.position = new Vector3(3f, 0f, 0);
    }
}
