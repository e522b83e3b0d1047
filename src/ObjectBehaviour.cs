/*
 * Lets other code deactivate the GameObject carrying this component.
 */
using UnityEngine;

public class ObjectBehaviour : MonoBehaviour
{
    public void Disable()
    {
        // Children also become inactive, and Update calls stop on all of them.
        gameObject.SetActive(false);
    }
}
