/*
 * Holds one button object; the scene assigns a child of this object.
 */
using UnityEngine;

public class SwitchObject : MonoBehaviour
{
    public GameObject homeButton;
}
