using UnityEngine;

/// <summary>
/// The party bus at the foot of the slope. A couch that lands on it (Couch.OnCollisionEnter2D, by its
/// name) brings up the kill screen.
/// </summary>
public class PartyBus : MonoBehaviour
{
}
