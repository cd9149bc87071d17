/*
 * Component with empty Start and Update hooks, so it adds no behaviour to its object.
 */
using UnityEngine;

public class BlockPlaceButton : MonoBehaviour
{
    void Start()
    {
   
    }

    void Update()
    {
    }
}
