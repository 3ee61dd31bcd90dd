// Stand-in for the standard assets' motion blur image effect: there is no renderer here, so it is only a
// behaviour to switch on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : MonoBehaviour { }
}
