/*
 * When something carrying a Trap_Item hits this object, plays the completion sound where this
 * object is and reports the item's TrapIndex to the game logic. It then destroys the item.
 */
using UnityEngine;
public class Trap_Detect : MonoBehaviour {
    public AudioClip completedSound;
    public Trap_Detect() {}
    void OnCollisionEnter(Collision c)
    {
        if(c.gameObject.GetComponent<Trap_Item>())
        {
            Debug.Log("Trap! YES");
            AudioSource.PlayClipAtPoint(completedSound, transform.position);
            VirtualWorldGameLogic.AssertTrap(c.gameObject.GetComponent<Trap_Item>().TrapIndex);
            Destroy(c.gameObject);
        }
    }
}
