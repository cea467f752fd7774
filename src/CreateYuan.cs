/*
 * Spawns primitive cubes around this object on the XZ plane. Pressing Y builds a ring, and
 * CreateMosquitoCoil lays an outward spiral. Both share the radius and angle fields, so earlier
 * calls shape later ones.
 */
using UnityEngine;

public class CreateYuan : MonoBehaviour
{
    float radius = 10; // 螺线半径
    Vector3 centerPos;
    float angle = 0f;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            CreateCubeAngle30();
        }
    }


    //蚊香螺线
    public void CreateMosquitoCoil()
    {
        centerPos = this.transform.position;
        // 120 cubes placed 18 degrees apart make six full turns while the radius grows 0.2 per
        // cube, from 10 to 34 on a first call. angle is not reset, so a later spiral starts where
        // the last one stopped.
        for (int i = 0; i < 120; i++)
        {
            // Degrees are converted to radians using 3.14 as pi.
            float toMovePosX = centerPos.x + radius * Mathf.Cos(angle * 3.14f / 180);
            float toMovePosZ = centerPos.z + radius * Mathf.Sin(angle * 3.14f / 180);

            GameObject newcube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            newcube.transform.position = new Vector3(toMovePosX, centerPos.y, toMovePosZ);

            angle += 18;
            radius = radius + 0.2f;
        }
    }

    public void CreateCubeAngle30()
    {
        centerPos = this.transform.position;
        // Only angle is reset; radius keeps any growth from an earlier spiral.
        angle = 0;
        // Steps of 6 degrees from 0 to below 360 give 60 cubes, each turned to face this object
        // and parented to it.
        while (angle < 360)
        {
            float toMovePosX = centerPos.x + radius * Mathf.Cos(angle * 3.14f / 180);
            float toMovePosZ = centerPos.z + radius * Mathf.Sin(angle * 3.14f / 180);

            GameObject newcube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            newcube.transform.position = new Vector3(toMovePosX, centerPos.y, toMovePosZ);
            newcube.transform.LookAt(this.transform);
            newcube.transform.SetParent(this.transform);
            angle += 6;
        }

    }
}
