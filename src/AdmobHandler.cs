/*
 * A component deriving from a generic persistent singleton base, with an empty Start method.
 */
using UnityEngine;



public class AdmobHandler : SellaBex.UnityPersistentSingleton<AdmobHandler>
{
    void Start()
    {
    }
}
