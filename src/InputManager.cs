/*
 * Singleton that turns a mouse or touch drag into a Direction vector during battle. While the
 * button is held, Direction is the screen offset from the press point, with screen x mapped to x,
 * screen y mapped to z, and a fixed 0.5 in y.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputManager : MonoBehaviour
{
    public static InputManager instance;
    private Vector3 startPosition;
    public Vector3 Direction;
    public bool isBattle = false;
    public static InputManager GetInstance()
    {
        return instance;
    }
    private void Awake()
    {
        instance = this;
    }
    float time_updata = 0;
    void Start()
    {
        Direction = Vector3.zero;
        time_updata = 0;
    }
    private void Update()
    {
        if (isBattle)
        {
            time_updata += Time.deltaTime;
            if (Input.GetMouseButtonDown(0))
            {
                time_updata = 0;
                startPosition = Input.mousePosition;
                // On the press frame only the start point is recorded. Direction updates from the
                // next frame.
                return;
            }
            if (Input.GetMouseButton(0))
            {
                Vector3 tmpPosition = Input.mousePosition;
                Vector3 tmp = tmpPosition - startPosition;
                // For example, pressing at (100,200) and dragging to (160,260) gives (60, 0.5,
                // 60). Direction keeps its last value after release.
                Direction = new Vector3(tmp.x, 0.5f, tmp.y);
                if (tmpPosition != startPosition && time_updata > 0.15f)
                {
                    time_updata = 0;
                }
            }
        }
    }
}
