/*
 * When a player-tagged collider enters this trigger, onBackPerson and safePoint are shown, the
 * minimap item is hidden and this object turns itself off.
 */
using UnityEngine;

public class RescuePersonHandler : MonoBehaviour
{
    public GameObject onBackPerson;
    public GameObject safePoint;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player"){
            onBackPerson.SetActive(true);
            safePoint.SetActive(true);
            GetComponent<bl_MiniMapItem>().HideItem();
            this.gameObject.SetActive(false);
        }
    }
}
