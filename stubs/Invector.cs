// Stand-in for the Invector third-person controller asset: a motor that walks its object by the on-screen
// joystick, the joystick's values, and a camera that takes the player as its target.
using UnityEngine;

namespace Invector
{
    public class vThirdPersonMotor : MonoBehaviour
    {
        const float walkSpeed = 3;
        public float extraMoveSpeed = 2;
        public InvectorJoystick joystick;

        void Update()
        {
            var way = new Vector3(joystick.xVal, 0, joystick.yVal);
            if (way.magnitude == 0) return;
            transform.position += way * ((walkSpeed + extraMoveSpeed) * Time.deltaTime);
            transform.eulerAngles = new Vector3(0, way.Heading, 0);
        }
    }
}

public class InvectorJoystick : MonoBehaviour
{
    public float xVal, yVal;
}

public class v3rdPersonCamera : MonoBehaviour
{
    public Transform target;

    public void AssignPlayer()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }
}
