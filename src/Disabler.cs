/*
 * A component whose OnEnable callback is empty, so enabling it runs nothing.
 */
using UnityEngine;

public class Disabler : MonoBehaviour
{
    void OnEnable()
    {
        
    }
}
