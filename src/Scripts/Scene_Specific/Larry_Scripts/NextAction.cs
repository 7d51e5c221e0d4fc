/*
 * Plain record of a world position, the object hit and a verb state.
 */
using UnityEngine;

public class NextAction
{
    public Vector3 worldPosition;
    public GameObject hitObject;
    public eVerbState verbState;    
}
