using UnityEngine;
/// <summary>
/// Keeps the camera over the player, at its own depth.
/// </summary>
public class CameraFllow : MonoBehaviour
{
    public Transform player;

    void LateUpdate()
    {
        transform.position = new Vector3(player.position.x, player.position.y, transform.position.z);
    }
}
