// Stand-in for the Curvy spline asset's controller: it moves its object in a straight line to the end of
// its path over a set time, then raises its end event once.
using UnityEngine;
using UnityEngine.Events;

namespace FluffyUnderware.Curvy.Controllers
{
    public class SplineController : MonoBehaviour
    {
        public Vector3 end;
        public float duration = 5;
        public UnityEvent OnEndReached = new UnityEvent();
        Vector3 start;
        float elapsed;

        void Start()
        {
            start = transform.position;
        }

        void Update()
        {
            if (elapsed >= duration) return;
            elapsed += Time.deltaTime;
            transform.position = start + (end - start) * System.Math.Min(elapsed / duration, 1);
            if (elapsed >= duration) OnEndReached.Invoke();
        }
    }
}
