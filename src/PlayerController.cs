/*
 * Exposes the player that most recently ran Awake as a static Instance, which other scripts read
 * in Start.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;


    void Awake()
    {
        Instance = this;
    }
}
