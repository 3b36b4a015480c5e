/*
 * Marks a trap object with an index. At scene start, the object removes itself if the game logic
 * already records that trap, so traps already recorded don't come back.
 */
using UnityEngine;
public class Trap_Item : MonoBehaviour {
    public int TrapIndex;
    public Trap_Item() {}

    void Start()
    {
        if(VirtualWorldGameLogic.CheckTrap(TrapIndex))
            Destroy(this.gameObject);
    }
    void destroy() {
	    Destroy(this.gameObject);
    }

}
