using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    public Transform waypoint_position;
    public GameObject Checkpoint_Objectives_GO;

    /// <summary>
    /// The checkpoint is reached and goes inactive.
    /// </summary>
    public void Update_Checkpoint()
    {
        Debug.Log("Checkpoint reached: " + gameObject.name);
        gameObject.SetActive(false);
    }
}
