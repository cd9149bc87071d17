/*
 * Component whose Start and Update hooks are empty, adding no behaviour to its object.
 */
using UnityEngine;

public class Disconnect : MonoBehaviour
{
    void Start()
    {   
    }

    void Update()
    {
     
    }
}
