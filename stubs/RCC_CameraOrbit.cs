// Stand-in for the car-controller asset's orbit camera (outside code): only the flag that
// GameManager raises on game over, which the camera would read to stop orbiting.
using UnityEngine;

public class RCC_CameraOrbit : MonoBehaviour
{
    public static bool Gamover;
}
