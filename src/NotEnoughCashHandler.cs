/*
 * Hides this message two seconds after each time it is enabled.
 */
using UnityEngine;

public class NotEnoughCashHandler : MonoBehaviour
{
    void OnEnable()
    {
        Invoke("Disabler", 2);
    }


    void Disabler()
    {
        this.gameObject.SetActive(false);
    }
}
